"""Family dpca: the documenting process calibrator from firmware 2.38 on (006 iDPCA and its console DPCInstrument2).
Stand-in for the instrument, not a device: the text side is family dpc's; a task is read as two binary telegrams
(command 110, payload task number (2, big-endian) and block 0 or 1) holding the memory image of 006's
TaskCPPICalInfoStruct and TaskCPPICalDataStruct, packed from the same task state. Formats: README.md beside
simulator.py, section "Legacy serial".
"""
import ctypes

import dpc
import legacy
from legacy import DeviceError

split_serial = legacy.split_serial

# 006 ADT22XUnit ids and the app numbers (AppType in bits 24-31, the app in bits 16-23).
UNIT_KPA, UNIT_MA = 1133, 1211
APP_PRESSURE, APP_MA = 3 << 24, 4 << 16
MAX_POINTS = 11


class Date(ctypes.Structure):
    _fields_ = [("Year", ctypes.c_uint16), ("Month", ctypes.c_uint8), ("Day", ctypes.c_uint8)]


class ThermoParameter(ctypes.Structure):
    _fields_ = [("TCCJCMode", ctypes.c_uint8), ("TCCJCValue", ctypes.c_float)]


class FlowParameter(ctypes.Structure):
    _fields_ = [("PulseFreq", ctypes.c_float), ("K", ctypes.c_float), ("FlowUnit", ctypes.c_char * 13)]


class SwitchOptions(ctypes.Structure):
    _fields_ = [("TripType", ctypes.c_uint8), ("SetState", ctypes.c_uint8),
                ("DeadbandMin", ctypes.c_float), ("DeadbandMax", ctypes.c_float)]


class SpecialParameter(ctypes.Union):
    _fields_ = [("ThermoParam", ThermoParameter), ("FlowParam", FlowParameter)]


class SpecialSwitchOption(ctypes.Union):
    _fields_ = [("HartProcessVariable", ctypes.c_uint8), ("SwitchOpt", SwitchOptions)]


class CalInfo(ctypes.Structure):
    """006 TaskCPPICalInfoStruct (Task.cs), field for field."""
    _fields_ = [("Version", ctypes.c_uint32), ("Size", ctypes.c_uint16), ("IsCalibrated", ctypes.c_uint8),
                ("InstrumentType", ctypes.c_uint8), ("UUT_Id", ctypes.c_char * 13), ("UpdateDate", Date),
                ("Status", ctypes.c_uint8), ("AsCalCategory", ctypes.c_uint8), ("UUT_Name", ctypes.c_char * 13),
                ("UUT_Customer", ctypes.c_char * 13), ("Operator", ctypes.c_char * 13),
                ("Temperature", ctypes.c_float), ("Humidity", ctypes.c_float),
                ("UUT_InputAppNumber", ctypes.c_uint32), ("UUT_InputMin", ctypes.c_float),
                ("UUT_InputMax", ctypes.c_float), ("UUT_InputDataBits", ctypes.c_uint8),
                ("UUT_InputDecimals", ctypes.c_uint8), ("UUT_InputUnitId", ctypes.c_uint16),
                ("UUT_OutputAppNumber", ctypes.c_uint32), ("UUT_OutputMin", ctypes.c_float),
                ("UUT_OutputMax", ctypes.c_float), ("UUT_OutputDataBits", ctypes.c_uint8),
                ("UUT_OutputDecimals", ctypes.c_uint8), ("UUT_OutputUnitId", ctypes.c_uint16),
                ("UUT_TransFunc", ctypes.c_uint8), ("FSError", ctypes.c_float), ("RDError", ctypes.c_float),
                ("ErrorDecimals", ctypes.c_uint8), ("FSPercent", ctypes.c_float), ("CalPointMode", ctypes.c_uint8),
                ("CalPoints", ctypes.c_uint8), ("CalPointList", ctypes.c_float * MAX_POINTS),
                ("CalPointMin", ctypes.c_float), ("CalPointMax", ctypes.c_float),
                ("SpecialParam", SpecialParameter), ("SpecialOption", SpecialSwitchOption)]


class CalDateTime(ctypes.Structure):
    _fields_ = [("Year", ctypes.c_uint16), ("Month", ctypes.c_uint8), ("Day", ctypes.c_uint8), ("Week", ctypes.c_uint8),
                ("Hour", ctypes.c_uint8), ("Minute", ctypes.c_uint8), ("Second", ctypes.c_uint8)]


class HartInfo(ctypes.Structure):
    _fields_ = [("DeviceId", ctypes.c_uint32), ("Tag", ctypes.c_char * 9)]


class CalDataSpecialParameter(ctypes.Union):
    _fields_ = [("HartInfo", HartInfo)]


class CalData(ctypes.Structure):
    """006 CalDataStruct (TaskCPPICalDataStruct.cs): 11 rising then 11 falling points, inputs and outputs."""
    _fields_ = [("UpdateDateTime", CalDateTime), ("InputPointList", ctypes.c_float * (2 * MAX_POINTS)),
                ("OutputPointList", ctypes.c_float * (2 * MAX_POINTS)), ("PMSn", ctypes.c_char * 20),
                ("SpecialParam", CalDataSpecialParameter)]


class CalDataPair(ctypes.Structure):
    """006 TaskCPPICalDataStruct: as found, as left."""
    _fields_ = [("AsFoundData", CalData), ("AsLeftData", CalData)]


# The sizes 006's sizeof gives under Mono (x86-64) for the two structs it copies the replies into.
assert ctypes.sizeof(CalInfo) == 220 and ctypes.sizeof(CalDataPair) == 440


def text(value):
    return value.encode("latin-1")


class Instrument(dpc.Instrument):
    def __init__(self, options):
        options = dict(options)
        options.setdefault("version", "DPC V2.40")
        options.setdefault("model", "DPC-200")
        options.setdefault("serial", "DPC2026110002")
        dpc.Instrument.__init__(self, options)

    def telegram(self, command, payload):
        if command != 110 or len(payload) != 3 or payload[2] not in (0, 1):
            raise DeviceError("02")
        task = self.pick(self.tasks, (payload[0] << 8) | payload[1])
        block = self.cal_info(task) if payload[2] == 0 else self.cal_data(task)
        return bytes(bytearray(block))

    @staticmethod
    def date(task):
        year, month, day = (int(p) for p in task["date"].split("/"))
        return year, month, day

    def cal_info(self, task):
        info = CalInfo(Version=1, Size=ctypes.sizeof(CalInfo), InstrumentType=0x41, AsCalCategory=2,
                       UUT_Id=text(task["ident"]), UUT_Name=text(task["name"]), UUT_Customer=b"Plant",
                       Operator=b"Operator", Temperature=23.5, Humidity=45.0,
                       UUT_InputAppNumber=APP_PRESSURE, UUT_InputMin=0, UUT_InputMax=1000, UUT_InputDataBits=5,
                       UUT_InputDecimals=2, UUT_InputUnitId=UNIT_KPA,
                       UUT_OutputAppNumber=APP_MA, UUT_OutputMin=4, UUT_OutputMax=20, UUT_OutputDataBits=5,
                       UUT_OutputDecimals=3, UUT_OutputUnitId=UNIT_MA,
                       FSError=0.25, ErrorDecimals=2, FSPercent=100, CalPointMode=0, CalPoints=len(task["points"]),
                       CalPointMin=min(task["points"]), CalPointMax=max(task["points"]))
        info.IsCalibrated = 0x11 if task["calibrated"] else 0
        info.UpdateDate.Year, info.UpdateDate.Month, info.UpdateDate.Day = self.date(task)
        for i, point in enumerate(task["points"][:MAX_POINTS]):
            info.CalPointList[i] = point
        return info

    def cal_data(self, task):
        pair = CalDataPair()
        if task["calibrated"]:
            for data, error in ((pair.AsFoundData, task["error"]), (pair.AsLeftData, task["error"] / 10)):
                self.fill(data, task, error)
        return pair

    def fill(self, data, task, error):
        """Rising readings err by +error mA, falling ones by -error; slot 11 + i holds point i on the way down."""
        stamp = data.UpdateDateTime
        stamp.Year, stamp.Month, stamp.Day = self.date(task)
        stamp.Hour = 10
        data.PMSn = text(self.serial)
        points = task["points"][:MAX_POINTS]
        for i, point in enumerate(points):
            ideal = 4 + 16 * point / 1000.0
            data.InputPointList[i] = point
            data.OutputPointList[i] = ideal + error
            data.InputPointList[MAX_POINTS + i] = point
            data.OutputPointList[MAX_POINTS + i] = ideal - error
