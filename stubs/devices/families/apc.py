"""APC family (pressure controller, 009): the ConST text protocol, over TCP or the serial pty.

Stand-in for the APC pressure controller. A request is "<address>:<R|W>:<CMD>[:<arg>...]" ending in "\n";
the reply "<address>:F:<CMD>:<field>[:<field>...]" (a write: "...:OK"), a device error
"<address>:E:<CMD>:<code>" (01 unknown command, 02 wrong number of parameters, 03 out of range, 04 illegal
value, 05 not possible now). OTASKFILE answers with the binary task telegram (see task_telegram).
State: the line pressure (kept in kPa) with its target, control mode (0 measure, 1 control, 2 vent) and
display unit; the modules (HPM, LPM, EPM) reading that pressure; the electrical measure item and the
source (mA, supply mode, 24 V); identity; the clock (an offset to the host clock); keyboard lock,
backlight; the stored BP tasks. In control the pressure approaches the target (time constant TAU s), in
vent it falls to 0 (gauge); it is stable within 0.05 % of the range.
Replies: README.md beside simulator.py ("APC").
"""
import base64
import ctypes
import math
import struct
import time
from datetime import datetime, timedelta

from wire import crc_ccitt

TCP_TERMINATOR = b"\n"
SERIAL_TERMINATOR = b"\n"

# Pressure unit ids (Selbera.Domain's PressureUnit holders) with their names and size in kPa.
UNITS = {
    1130: ("Pa", 1e-3), 1132: ("MPa", 1e3), 1133: ("kPa", 1.0), 1136: ("hPa", 0.1), 1137: ("bar", 100.0),
    1138: ("mbar", 0.1), 1141: ("psi", 6.894757293168361), 1145: ("kg/cm2", 98.0665),
    1146: ("inH2O", 0.24908891), 1149: ("mmH2O", 0.00980665), 1155: ("inHg", 3.386389),
    1157: ("mmHg", 0.133322387415),
}
KPA = 1133
TAU = 0.15
STABLE_BAND = 0.0005
MEASURE_ITEMS = ["MA", "V", "SW", "HPM", "LPM", "EPM", "HART"]  # MITEM codes 0..6
SOURCE_ITEMS = ["MA", "HPM", "LPM", "EPM"]  # SITEM codes 0..3
MODULES = {"HPM": (0.0, 2000.0, "G", 0.02), "LPM": (-100.0, 200.0, "G", 0.02), "EPM": (0.0, 700.0, "A", 0.05)}
BP_TASK_TYPES = range(1, 7)  # 1 digital .. 6 switch (0 = all)
MAX_CAL_POINT_COUNT = 17


class ADateTime(ctypes.Structure):
    _fields_ = [("Year", ctypes.c_uint16), ("Month", ctypes.c_uint8), ("Day", ctypes.c_uint8),
                ("Hour", ctypes.c_uint8), ("Minute", ctypes.c_uint8), ("Second", ctypes.c_uint8)]


class BPTask(ctypes.Structure):
    """The memory layout of Selbera.Comm.Data.APC.BPTask (sequential, natural alignment)."""
    _fields_ = [
        ("taskType", ctypes.c_uint8), ("fileName", ctypes.c_uint8 * 16),
        ("outputLower", ctypes.c_double), ("outputUpper", ctypes.c_double),
        ("outputUnit", ctypes.c_uint8), ("inputType", ctypes.c_uint8),
        ("inputLower", ctypes.c_double), ("inputUpper", ctypes.c_double),
        ("inputUnit", ctypes.c_uint8), ("checkedVeracityItem", ctypes.c_uint8),
        ("rangeError", ctypes.c_float * 17), ("calPointNum", ctypes.c_uint8),
        ("calPointValue", ctypes.c_double * 17), ("runTimes", ctypes.c_uint8),
        ("tempCoefficient", ctypes.c_double), ("tempUnit", ctypes.c_uint8),
        ("checkedDiagraphBit", ctypes.c_uint8), ("signal", ctypes.c_uint8), ("convertFunction", ctypes.c_uint8),
        ("isHART", ctypes.c_uint8), ("whichHARTMeasure", ctypes.c_uint8), ("hartTag", ctypes.c_uint8 * 9),
        ("switchType", ctypes.c_uint8), ("switchTripValue", ctypes.c_double), ("runDate", ctypes.c_uint8 * 22),
        ("asFoundTime", ADateTime), ("asLeftTime", ADateTime),
        ("temperature", ctypes.c_float * 2), ("humidity", ctypes.c_uint8 * 2), ("isPerformed", ctypes.c_uint8),
        ("pressureIBitNum", ctypes.c_uint8 * 2), ("couloMBitNum", ctypes.c_uint8 * 2),
        ("strockMode", ctypes.c_uint8 * 2), ("standardBit", ctypes.c_uint8 * 2),
        ("gasHeadCorrection", ctypes.c_double * 2), ("reportRunTimes", ctypes.c_uint8 * 2),
        ("reportCheckPoints", ctypes.c_uint8 * 2), ("reportUpOrDown", ctypes.c_uint8 * 2),
        ("results", ctypes.c_float * 612),
    ]


def task_telegram(task):
    """Header AA 7A 54 4B, address FF, control 00, function 'TF', the data length (LE16), the task's
    memory image, its CRC-16/CCITT high byte first, trailer CC 33 C3 3C."""
    data = bytes(task)
    crc = crc_ccitt(data)
    return (bytes([0xAA, 0x7A, 0x54, 0x4B, 0xFF, 0x00]) + b"TF" + struct.pack("<H", len(data)) + data
            + bytes([crc >> 8, crc & 0xFF]) + bytes([0xCC, 0x33, 0xC3, 0x3C]))


def make_task(task_type, name, points, cycles, performed, when):
    """A BP task over 0..upper kPa with its calibration points; a performed task holds the as-found and
    as-left results (their cycle and point counts) computed from the points (as-found readings off by +0.1 % of the point, as-left by
    +0.01 %; the untapped readings 0.02 below)."""
    t = BPTask()
    t.taskType = task_type
    encoded = name.encode("latin-1")[:16]
    t.fileName[:len(encoded)] = list(encoded)
    t.outputLower, t.outputUpper, t.outputUnit = 0.0, 1000.0, 3
    t.inputLower, t.inputUpper = 4.0, 20.0
    t.calPointNum = len(points)
    for i, p in enumerate(points):
        t.calPointValue[i] = p
    t.runTimes = cycles
    # Performed: code 3, as found and as left both run, each over all cycles and points.
    t.isPerformed = 3 if performed else 0
    if performed:
        t.reportRunTimes[:] = [cycles, cycles]
        t.reportCheckPoints[:] = [len(points), len(points)]
        t.pressureIBitNum[:] = [1, 1]  # pressure readings to 5 digits (code 1) in both runs
    t.strockMode[0] = t.strockMode[1] = 0  # round trip
    t.switchType = 0
    stamp = ADateTime(when.year, when.month, when.day, when.hour, when.minute, when.second)
    t.asFoundTime = stamp
    t.asLeftTime = stamp
    if performed:
        columns = 6 * MAX_CAL_POINT_COUNT
        for table, error in ((0, 0.001), (1, 0.0001)):
            for cycle in range(cycles):
                base = table * 3 * columns + cycle * columns
                for i, p in enumerate(points):
                    reading = p * (1 + error)
                    for block, value in enumerate((reading, reading, reading - 0.02, reading - 0.02, p, p)):
                        t.results[base + block * MAX_CAL_POINT_COUNT + i] = value
    return t


def fmt(value):
    return ("%.6f" % value).rstrip("0").rstrip(".") if value == value else "NaN"


class DeviceError(Exception):
    def __init__(self, code):
        Exception.__init__(self, code)
        self.code = code


class Instrument:
    def __init__(self, options):
        self.options = options
        self.version = options.get("version", "APC V01.05")
        self.model = options.get("model", "APC-MP")
        self.serial = options.get("serial", "APC2026120001")
        self.module_version = options.get("module_version", "CDP V2.01")
        self.short_layout = options.get("layout", "long") == "short"
        self.unit = KPA
        self.epm_unit = KPA
        self.mode = 0
        self.target = 0.0
        self.start = 0.0
        self.moved_at = time.monotonic()
        self.measure_item = 0
        self.source_item = 0
        self.source_mA = 4.0
        self.supply_mode = 0
        self.power24 = 0
        self.keylock = 0
        self.backlight = 3
        self.clock_offset = timedelta(0)
        now = datetime(2026, 11, 2, 9, 30, 0)
        self.tasks = {k: [] for k in BP_TASK_TYPES}
        self.tasks[1].append(make_task(1, "PG-101", [0, 250, 500, 750, 1000], 2, True, now))
        self.tasks[1].append(make_task(1, "PG-102", [0, 500, 1000], 1, False, now))
        self.tasks[5].append(make_task(5, "PT-7", [0, 400, 800], 1, True, now))

    # ---- physics -------------------------------------------------------------------------
    def pressure(self):
        """The line pressure in kPa."""
        t = time.monotonic() - self.moved_at
        return self.target_now() + (self.start - self.target_now()) * math.exp(-t / TAU)

    def target_now(self):
        return self.target if self.mode == 1 else (0.0 if self.mode == 2 else self.start)

    def move(self, mode):
        self.start = self.pressure()
        self.moved_at = time.monotonic()
        self.mode = mode

    def stable(self):
        return abs(self.pressure() - self.target_now()) <= STABLE_BAND * MODULES["HPM"][1]

    def in_unit(self, kpa, unit):
        return kpa / UNITS[unit][1]

    def now(self):
        return datetime.now() + self.clock_offset

    def electrical(self):
        """(value, unit) of the electrical input: a 4-20 mA / 1-5 V transmitter on the line pressure,
        a switch closing above half the HPM range."""
        span = self.pressure() / MODULES["HPM"][1]
        item = MEASURE_ITEMS[self.measure_item]
        if item == "MA":
            return 4 + 16 * span, "mA"
        if item == "V":
            return 1 + 4 * span, "V"
        if item == "SW":
            return (1 if span > 0.5 else 0), "SW"
        return None, None

    # ---- protocol --------------------------------------------------------------------------
    def handle(self, request):
        fields = request.strip().split(":")
        if len(fields) < 3 or fields[1] not in ("R", "W"):
            return None
        address, mark, command, args = fields[0], fields[1], fields[2], fields[3:]
        try:
            reply = self.dispatch(address, mark, command, args)
        except DeviceError as e:
            return "%s:E:%s:%s" % (address, command, e.code)
        if isinstance(reply, bytes):
            return reply
        return "%s:F:%s:%s" % (address, command, reply)

    @staticmethod
    def number(text, low=None, high=None, integer=False):
        try:
            value = int(text) if integer else float(text)
        except ValueError:
            raise DeviceError("04")
        if (low is not None and value < low) or (high is not None and value > high):
            raise DeviceError("03")
        return value

    def dispatch(self, address, mark, command, args):
        read = mark == "R"

        def arg(n):
            if len(args) != n:
                raise DeviceError("02")
            return args

        if address in ("129", "130", "131"):
            module = {"129": "HPM", "130": "LPM", "131": "EPM"}[address]
            if command == "OVER" and read:
                return self.module_version
            if command in ("OTYPE", "OCODE") and read:
                return "%s-%s" % (module, self.serial)
            raise DeviceError("01")
        if address != "255":
            return None

        # identity
        if command == "OSOFTVER" and read:
            return self.version
        if command == "OHARDVER" and read:
            return self.model + " H1.0"
        if command == "OTYPE":
            if read:
                return self.model
            self.model = arg(1)[0]
            return "OK"
        if command == "ODEVSN":
            if read:
                return self.serial
            value = arg(1)[0]
            if not value or len(value) > 20:
                raise DeviceError("03")
            self.serial = value
            return "OK"
        if command == "OTEST" and read:
            return "OK"

        # pressure
        if command in ("HPMVALUE", "LPMVALUE") and read:
            return "%s:%s" % (fmt(self.in_unit(self.pressure(), self.unit)), UNITS[self.unit][0])
        if command == "EPMVALUE" and read:
            return "%s:%s" % (fmt(self.in_unit(self.pressure(), self.epm_unit)), UNITS[self.epm_unit][0])
        if command == "CPV" and read:
            return "%s:%s" % (fmt(self.in_unit(self.pressure(), self.unit)), UNITS[self.unit][0])
        if command == "OIPMUNIT":
            if read:
                return "%d:%s" % (self.unit, UNITS[self.unit][0])
            code = self.number(arg(1)[0], integer=True)
            if code not in UNITS:
                raise DeviceError("04")
            self.unit = code
            return "OK"
        if command == "CSV":
            if read:
                return "%s:%s" % (fmt(self.in_unit(self.target, self.unit)), UNITS[self.unit][0])
            value = self.number(arg(1)[0]) * UNITS[self.unit][1]
            low, high = MODULES["HPM"][0], MODULES["HPM"][1]
            if value < low or value > high:
                raise DeviceError("03")
            self.start = self.pressure()
            self.moved_at = time.monotonic()
            self.target = value
            return "OK"
        if command == "ORUNKIND" and read:
            return str(self.mode)
        if command == "CVENT" and not read:
            state = self.number(arg(1)[0], 0, 1, integer=True)
            self.move(2 if state == 1 else 0)
            return "OK"
        if command == "CSTANDBY" and not read:
            mode = self.number(arg(1)[0], 0, 1, integer=True)
            if self.mode == 2:
                raise DeviceError("05")
            self.move(mode)
            return "OK"
        if command == "CPFORMSTAT" and read:
            return "0"
        if command == "OALLCTRLDATA" and read:
            if self.short_layout:
                return ":".join([fmt(self.pressure()), fmt(self.in_unit(self.target, self.unit)),
                                 "1" if self.stable() else "0", str(self.mode), "0",
                                 "0" if self.stable() or self.mode != 1 else "1"])
            value, unit = self.electrical()
            if unit is None:
                value_text, unit_text = "---", "---"
            else:
                value_text, unit_text = (str(value) if unit == "SW" else fmt(value)), unit
            return ":".join([fmt(self.pressure()), value_text, unit_text, fmt(self.in_unit(self.target, self.unit)),
                             "1" if self.stable() else "0", str(self.mode), "0",
                             "0" if self.stable() or self.mode != 1 else "1"])
        if command in ("ORANH", "ORANL", "ORANE") and read:
            low, high, _, _ = MODULES[{"ORANH": "HPM", "ORANL": "LPM", "ORANE": "EPM"}[command]]
            return "%s:%s:kPa" % (fmt(low), fmt(high))
        if command in ("OHPMINFOR", "OLPMINFOR") and read:
            _, _, kind, accuracy = MODULES["HPM" if command == "OHPMINFOR" else "LPM"]
            return "%s:%s" % (kind, fmt(accuracy))

        # electrical measure and source
        if command == "MITEM":
            if read:
                return MEASURE_ITEMS[self.measure_item]
            self.measure_item = self.number(arg(1)[0], 0, len(MEASURE_ITEMS) - 1, integer=True)
            return "OK"
        if command == "MVAL" and read:
            value, unit = self.electrical()
            if unit == "SW":
                return str(value)
            if unit is None:
                module = MEASURE_ITEMS[self.measure_item]
                if module not in MODULES:
                    raise DeviceError("05")
                unit_id = self.epm_unit if module == "EPM" else self.unit
                return "%s:%s" % (fmt(self.in_unit(self.pressure(), unit_id)), UNITS[unit_id][0])
            return "%s:%s" % (fmt(value), unit)
        if command == "SITEM":
            if read:
                return SOURCE_ITEMS[self.source_item]
            self.source_item = self.number(arg(1)[0], 0, len(SOURCE_ITEMS) - 1, integer=True)
            return "OK"
        if command == "SMAPOWER":
            if read:
                return str(self.supply_mode)
            self.supply_mode = self.number(arg(1)[0], 0, 1, integer=True)
            return "OK"
        if command == "SMAVAL" and not read:
            self.source_mA = self.number(arg(1)[0], 0.0, 24.0)
            return "OK"
        if command == "SMAVAL" and read:
            return "%s:mA" % fmt(self.source_mA)
        if command == "O24POWER":
            if read:
                return str(self.power24)
            self.power24 = self.number(arg(1)[0], 0, 1, integer=True)
            return "OK"

        # system
        if command == "OSYSDATE":
            if read:
                return self.now().strftime("%Y-%m-%d")
            try:
                date = datetime.strptime(arg(1)[0], "%Y%m%d")
            except ValueError:
                raise DeviceError("04")
            now = self.now()
            self.clock_offset += datetime.combine(date.date(), now.time()) - now
            return "OK"
        if command == "OSYSTIME":
            if read:
                return self.now().strftime("%H:%M:%S")
            try:
                clock = datetime.strptime(arg(1)[0], "%H%M%S")
            except ValueError:
                raise DeviceError("04")
            now = self.now()
            self.clock_offset += datetime.combine(now.date(), clock.time()) - now
            return "OK"
        if command == "OKEYLOCK":
            if read:
                return str(self.keylock)
            self.keylock = self.number(arg(1)[0], 0, 1, integer=True)
            return "OK"
        if command == "OLEDBRIGHT":
            if read:
                return str(self.backlight)
            self.backlight = self.number(arg(1)[0], 0, 9, integer=True)
            return "OK"

        # BP tasks
        if command == "OTASKCOUNT" and read:
            kind = self.number(arg(1)[0], 0, 6, integer=True)
            return str(sum(len(v) for v in self.tasks.values()) if kind == 0 else len(self.tasks[kind]))
        if command == "OTASKFILE" and read:
            kind, index = (self.number(a, integer=True) for a in arg(2))
            if kind not in self.tasks or not 1 <= index <= len(self.tasks[kind]):
                raise DeviceError("03")
            return task_telegram(self.tasks[kind][index - 1])
        if command == "ODELTASK" and not read:
            kind, index = (self.number(a, integer=True) for a in arg(2))
            if kind not in self.tasks or not 1 <= index <= len(self.tasks[kind]):
                raise DeviceError("03")
            del self.tasks[kind][index - 1]
            return "OK"
        if command == "OTASKFORMAT" and not read:
            for v in self.tasks.values():
                v.clear()
            return "OK"
        raise DeviceError("01")
