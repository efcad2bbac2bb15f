"""DPG2 family (digital pressure gauge, 006 iDPG2 on Selbera.Comm.Devices.DPG2): SCPI lines without echo, and on
the serial side also the legacy text commands of 006's scan and user calibration (`255:R:OVER`, `*idn?`,
`129:W:OCFS`, ...; requests end in "\\0" or "\\n", replies end alike). Stand-in for the gauge, not a device. dpg3
and dpg4 build on it.

State: the sensor's pressure (kPa), which swings around its base (a sine, period PERIOD s) and the sensor
temperature; the chain from it to the reading (user calibration gain and offset, the single span factor, zero,
tare); peaks, alarm, units (display, temperature, the unit key's list, custom units), rate, digits, bar graph,
backlight, keypad lock, clock (an offset), battery, and the data logger: its files of records (4-byte
little-endian singles, pressure[, temperature][, atmosphere]) in one memory of CAPACITY bytes, filled while
logging at the interval. Formats: README.md beside simulator.py ("DPG2, DPG3, DPG4").
"""
import base64
import math
import struct
import time
from datetime import datetime, timedelta

import legacy
import scpi

split_serial = legacy.split_serial

# Pressure unit ids (Selbera.Domain) and their size in kPa; temperature unit ids.
PRESSURE_UNITS = {1130: 0.001, 1133: 1.0, 1132: 1000.0, 1141: 6.894757293168361, 1137: 100.0, 1138: 0.1,
                  1155: 3.386389, 1157: 0.133322387415, 1146: 0.24908891, 1149: 0.00980665, 1145: 98.0665}
CELSIUS, FAHRENHEIT, KELVIN = 1001, 1002, 1000
CUSTOM = -1
PERIOD = 20.0
ATMOSPHERE = 101.325
CAPACITY = 16384
SENSOR_GAIN_ERROR, SENSOR_OFFSET_ERROR = 0.002, 0.3  # how the sensor reads a standard applied in user calibration (kPa)
RECORD_BYTES = {0: 4, 1: 8, 2: 8, 3: 12}


class Instrument(scpi.Instrument, legacy.Instrument):
    OVER = "DPGV2"
    MODEL = "DPG2"
    VERSION = "DPG V2.0.3.6"  # "DPG V<major>.<minor>.<build>.<revision>", as the consoles parse it
    DPG3 = False  # the DPG3 commands (filter, pressure type, auto power-off, sub-view, override, data by address)

    def __init__(self, options):
        scpi.Instrument.__init__(self, options)
        self.over = options.get("over", self.OVER)
        self.model = options.get("model", self.MODEL)
        self.code = options.get("code", "")
        self.serial = options.get("serial", self.MODEL + "2026110001")
        self.version = options.get("version", self.VERSION)
        self.password = options.get("password", "123456")
        self.logger_enabled = options.get("logger", "1")
        self.lower, self.upper = float(options.get("lower_kpa", "-100")), float(options.get("range_kpa", "2000"))
        self.base = float(options.get("pressure_kpa", str(0.3 * self.upper)))
        self.swing = float(options.get("swing_kpa", str(0.02 * self.upper)))
        self.epoch = time.monotonic()
        self.pressure_type = 0
        self.gain, self.offset, self.factor = 1.0, 0.0, 1.0
        self.cal_points, self.calibrating, self.pcal = [], False, 0
        self.zero = 0.0
        self.tare = [0, 0.0]
        self.alarm = [0, self.lower, self.upper]
        self.peak = None
        self.unit, self.temperature_unit = 1133, CELSIUS
        self.unit_list = [1133, 1137, 1141, 1130, 1132, 1138, 1145, 1146, 1149, 1155, 1157]
        # [id, name, reference unit id, display name, coefficient text]: the gauge's custom unit slot, unnamed
        # (undefined) until a custom unit is written
        self.custom = [[str(CUSTOM), "", "1133", "", "1"]]
        self.rate = [0, 10, 1]
        self.digits, self.mimic, self.subview = 5, 0, 6
        self.backlight, self.brightness, self.backlight_time = 1, 80, 30
        self.keypad_lock = 0
        self.voltage = 2.9
        self.filter = [0, 0.5, 10, 2]
        self.power_off = [1, 900]
        self.logging, self.interval, self.logger_type, self.override = 0, 1.0, 0, 0
        self.first = 0
        self.files = self.stored_files()

    # ---- the pressure chain (kPa) --------------------------------------------------------------
    def sensor(self, at=None):
        t = (time.monotonic() if at is None else at) - self.epoch
        return self.base + self.swing * math.sin(2 * math.pi * t / PERIOD)

    def calibrated(self, at=None):
        return (self.gain * self.sensor(at) + self.offset) * self.factor

    def reading(self, at=None):
        value = self.calibrated(at) - self.zero - (self.tare[1] if self.tare[0] else 0.0)
        if at is None:
            self.peak = [min(self.peak[0], value), max(self.peak[1], value)] if self.peak else [value, value]
        return value

    def temperature(self, at=None):
        t = (time.monotonic() if at is None else at) - self.epoch
        return 23.0 + 0.5 * math.sin(2 * math.pi * t / (3 * PERIOD))

    def unit_size(self, uid):
        """The size of a pressure unit in kPa (a custom unit: its coefficient of its reference unit)."""
        if uid == CUSTOM:
            entry = next(c for c in self.custom if int(c[0]) == CUSTOM)
            return PRESSURE_UNITS[int(entry[2])] / float(entry[4])
        return PRESSURE_UNITS[uid]

    def custom_defined(self):
        return any(int(c[0]) == CUSTOM and c[1] for c in self.custom)

    def to_unit(self, kpa, uid=None):
        return kpa / self.unit_size(self.unit if uid is None else uid)

    def from_unit(self, value, uid):
        return value * self.unit_size(uid)

    def temp_in(self, celsius, uid):
        return celsius * 1.8 + 32 if uid == FAHRENHEIT else celsius + 273.15 if uid == KELVIN else celsius

    # ---- the data logger ------------------------------------------------------------------------
    def stored_files(self):
        """Two files recorded before the simulator started: pressure, and pressure with temperature."""
        start = datetime.now().replace(microsecond=0) - timedelta(days=1)
        files = []
        for kind, count in ((0, 12), (1, 8)):
            records = [self.record(kind, self.epoch - 1000 + i) for i in range(count)]
            files.append({"start": start, "interval": 1.0, "type": kind, "punit": 1133, "tunit": CELSIUS,
                          "records": records, "since": None})
            start += timedelta(hours=2)
        return files

    def record(self, kind, at, punit=1133, tunit=CELSIUS):
        values = [self.to_unit(self.reading(at), punit)]
        if kind in (1, 3):
            values.append(self.temp_in(self.temperature(at), tunit))
        if kind in (2, 3):
            values.append(self.to_unit(ATMOSPHERE, punit))
        return struct.pack("<%df" % len(values), *values)

    def used(self):
        return sum(len(r) for f in self.files for r in f["records"])

    def sync(self):
        """Adds the records the running file has taken since it was last looked at."""
        current = self.files[-1] if self.logging and self.files else None
        if current is None:
            return
        due = int((time.monotonic() - current["since"]) / current["interval"]) + 1
        used, size = self.used(), RECORD_BYTES[current["type"]]
        while len(current["records"]) < due:
            if used + size > CAPACITY:
                if not self.override or len(self.files) == 1:
                    self.logging = 0
                    return
                used -= len(self.file_bytes(self.files.pop(0)))
                self.first += 1
                continue
            at = current["since"] + len(current["records"]) * current["interval"]
            current["records"].append(self.record(current["type"], at, current["punit"], current["tunit"]))
            used += size

    def file(self, index):
        self.sync()
        return self.pick(self.files, index - self.first) if self.files else self.pick([], 0)

    def offset_of(self, index):
        return sum(len(r) for f in self.files[:index - self.first] for r in f["records"])

    def file_bytes(self, f):
        return b"".join(f["records"])

    # ---- legacy text commands (scan, user calibration) --------------------------------------
    def handle(self, request):
        fields = request.strip().split(":")
        if len(fields) >= 3 and fields[0].isdigit() and fields[1] in ("R", "W"):
            return legacy.Instrument.handle(self, request)
        return scpi.Instrument.handle(self, request)

    def read_OVER(self, args):
        return self.over

    def write_OCFS(self, args):
        """User calibration starts: readings are the sensor's, points are taken anew."""
        self.calibrating, self.cal_points = True, []
        return "OK"

    def write_OCP(self, args):
        """A point: the operator applies the standard (in the display unit); the sensor reads it with its error."""
        if not self.calibrating or args[0] not in ("Z", "M", "F"):
            raise legacy.DeviceError("02")
        self.cal_points = [p for p in self.cal_points if p[0] != args[0]]
        standard = self.from_unit(float(args[1]), self.unit)
        self.cal_points.append((args[0], standard, standard * (1 + SENSOR_GAIN_ERROR) + SENSOR_OFFSET_ERROR))
        return "OK"

    def write_OCFOK(self, args):
        """The end of user calibration; 1 saves the points as gain and offset (two points at least)."""
        if not self.calibrating:
            raise legacy.DeviceError("02")
        self.calibrating = False
        if args[0] == "1" and len(self.cal_points) >= 2:
            points = sorted(self.cal_points, key=lambda p: p[2])
            (_, s0, m0), (_, s1, m1) = points[0], points[-1]
            if m1 == m0:
                raise legacy.DeviceError("03")
            self.gain = (s1 - s0) / (m1 - m0)
            self.offset = s0 - self.gain * m0
            self.pcal = 1
        return "OK"

    def write_OFALT(self, args):
        """Back to the factory calibration."""
        self.gain, self.offset, self.pcal, self.calibrating = 1.0, 0.0, 0, False
        return "OK"

    # ---- SCPI -------------------------------------------------------------------------------
    def dispatch(self, line):
        tokens, query, arg = scpi.parse_header(line)
        match = scpi.matcher(tokens)
        args = scpi.split_args(arg) if arg else []
        for handler in (self.identity, self.pressure_commands, self.unit_commands, self.display_commands,
                        self.logger_commands):
            found, reply = handler(match, query, args)
            if found:
                return reply
        return self.commands(match, query, arg)

    def ints(self, args, count, low=None, high=None):
        """count integer arguments (each within low..high), None after queueing the error."""
        if len(args) < count:
            self.error(-109)
            return None
        values = [self.integer(a) for a in args[:count]]
        if None in values:
            self.error(-224)
            return None
        if low is not None and any(not low <= v <= high for v in values):
            self.error(-222)
            return None
        return values

    def state_arg(self, args):
        values = self.ints(args, 1, 0, 1)
        return None if values is None else values[0]

    def identity(self, match, query, args):
        if match("*IDN") and query:
            return True, ",".join([self.model, self.serial, self.version] + ([self.code] if self.code else []))
        if match("DIAGnostic", "MDATe") and query:
            return True, "2025,06,18"
        return False, None

    def pressure_commands(self, match, query, args):
        if match("MEASure") and query:
            kind = self.ints(args, 1, 0, 3)
            if kind is None:
                return True, None
            value = self.sensor() if kind[0] == 3 or self.calibrating else self.reading()
            reply = "%s,%d" % (scpi.fmt(self.to_unit(value)), self.unit)
            if kind[0] in (1, 2):
                reply += ",%s,%d" % (scpi.fmt(self.temp_in(self.temperature(), self.temperature_unit)), self.temperature_unit)
            return True, reply
        if match("SENSe", "PRESsure", "RANGe") and query:
            return True, "%s,%s,1133,%d" % (scpi.fmt(self.lower), scpi.fmt(self.upper), self.pressure_type)
        if match("SENSe", "PRESsure", "TYPE") and self.DPG3:
            if query:
                return True, str(self.pressure_type)
            value = self.ints(args, 1, 0, 1)
            if value is not None:
                self.pressure_type = value[0]
            return True, None
        if match("CALCulate", "ZERO") and not query:
            if self.pressure_type == 1:
                return True, self.error(-221)  # an absolute gauge is not zeroed
            self.zero = self.calibrated()
            return True, None
        if match("CALCulate", "PEAK"):
            if query:
                self.reading()
                return True, "%s,%s,%d" % (scpi.fmt(self.to_unit(self.peak[0])), scpi.fmt(self.to_unit(self.peak[1])), self.unit)
            return True, self.error(-113)
        if match("CALCulate", "PEAK", "CLEar") and not query:
            self.peak = None
            self.reading()
            return True, None
        if match("CALCulate", "ALARm"):
            if query:
                return True, "%d,%s,%s,%d" % (self.alarm[0], scpi.fmt(self.to_unit(self.alarm[1])), scpi.fmt(self.to_unit(self.alarm[2])), self.unit)
            return True, self.set_limits(args, 3, self.set_alarm)
        if match("CALCulate", "TARE"):
            if query:
                return True, "%d,%s,%d" % (self.tare[0], scpi.fmt(self.to_unit(self.tare[1])), self.unit)
            return True, self.set_limits(args, 2, self.set_tare)
        if match("SENSe", "RATE"):
            if query:
                return True, "%d,%d,%d" % tuple(self.rate)
            values = self.ints(args, 3)
            if values is not None:
                if not (0 <= values[0] <= 2 and values[1] > 0 and values[2] > 0):
                    return True, self.error(-222)
                self.rate = values
            return True, None
        if match("SENSe", "FILTer") and self.DPG3:
            if query:
                return True, "%d,%s,%d,%d" % (self.filter[0], scpi.fmt(self.filter[1]), self.filter[2], self.filter[3])
            coefficient = self.number(args[1]) if len(args) > 1 else None
            values = self.ints(args[:1] + args[2:], 3) if coefficient is not None else self.ints([], 1)
            if values is not None:
                if not (0 <= values[0] <= 2 and 0 < coefficient <= 1 and values[1] > 2 * values[2] >= 0):
                    return True, self.error(-222)
                self.filter = [values[0], coefficient, values[1], values[2]]
            return True, None
        if match("CALibration", "SINGle") and not query:
            factor = self.number(args[0]) if args else None
            if factor is None or not 0.5 <= factor <= 1.5:
                return True, self.error(-222)
            self.factor = factor
            return True, None
        if match("CALibration", "PCAL", "STATe") and query:
            return True, str(1 if self.pcal or self.factor != 1.0 else 0)
        return False, None

    def set_limits(self, args, count, apply):
        """"state[,value...,unit]": the values in that unit; the state alone keeps the values."""
        state = self.state_arg(args)
        if state is None:
            return None
        values = []
        if len(args) > 1:
            uid = self.integer(args[-1]) if len(args) == count + 1 else None
            numbers = [self.number(a) for a in args[1:count]]
            if uid not in PRESSURE_UNITS or None in numbers:
                return self.error(-224)
            values = [self.from_unit(n, uid) for n in numbers]
        return apply(state, values)

    def set_alarm(self, state, values):
        if values and not self.lower <= values[0] < values[1] <= self.upper:
            return self.error(-222)
        self.alarm = [state] + (values or self.alarm[1:])

    def set_tare(self, state, values):
        if values and not abs(values[0]) <= self.upper:
            return self.error(-222)
        self.tare = [state, values[0] if values else self.tare[1]]

    def unit_commands(self, match, query, args):
        if match("UNIT", "PRESsure"):
            if query:
                return True, str(self.unit)
            uid = self.integer(args[0]) if args else None
            if uid not in self.unit_list or (uid == CUSTOM and not self.custom_defined()):
                return True, self.error(-224)
            self.unit = uid
            return True, None
        if match("UNIT", "PRESsure", "SWITch") and not query:
            step = {"NEXT": 1, "PREV": -1, "PREVIOUS": -1}.get(args[0].upper() if args else "")
            if step is None:
                return True, self.error(-224)
            units = [u for u in self.unit_list if u != CUSTOM or self.custom_defined()]
            self.unit = units[(units.index(self.unit) + step) % len(units)] if self.unit in units else units[0]
            return True, None
        if match("UNIT", "PRESsure", "LIST"):
            if query:
                return True, ",".join(str(u) for u in self.unit_list)
            units = [self.integer(a) for a in args]
            if not units or any(u not in PRESSURE_UNITS and u != CUSTOM for u in units):
                return True, self.error(-224)
            self.unit_list = units
            return True, None
        if match("UNIT", "TEMPerature"):
            if query:
                return True, str(self.temperature_unit)
            uid = self.integer(args[0]) if args else None
            if uid not in (CELSIUS, FAHRENHEIT, KELVIN):
                return True, self.error(-224)
            self.temperature_unit = uid
            return True, None
        if match("UNIT", "CUSTom"):
            if query:
                return True, ",".join([str(len(self.custom))] + [f for c in self.custom for f in c])
            count = self.integer(args[0]) if args else None
            if count is None or len(args) != 1 + 5 * count:
                return True, self.error(-109)
            units = [args[1 + 5 * i:6 + 5 * i] for i in range(count)]
            if any(self.integer(u[0]) is None or self.integer(u[2]) not in PRESSURE_UNITS or not (self.number(u[4]) or 0) > 0 for u in units):
                return True, self.error(-224)
            self.custom = units
            return True, None
        return False, None

    def display_commands(self, match, query, args):
        settings = {("DISPlay", "DIGit"): ("digits", 4, 6), ("DISPlay", "MIMic"): ("mimic", 0, 3),
                    ("DISPlay", "BACKlight", "STATe"): ("backlight", 0, 1), ("SYSTem", "KLOCk"): ("keypad_lock", 0, 1)}
        if self.DPG3:
            settings[("DISPlay", "SUBView")] = ("subview", 0, 8)
        for header, (name, low, high) in settings.items():
            if match(*header):
                if query:
                    return True, str(getattr(self, name))
                value = self.ints(args, 1, low, high)
                if value is not None:
                    setattr(self, name, value[0])
                return True, None
        if match("DISPlay", "BACKlight"):
            if query:
                return True, "%d,%d" % (self.brightness, self.backlight_time)
            values = self.ints(args, 2)
            if values is not None:
                if not (0 <= values[0] <= 100 and values[1] >= 0):
                    return True, self.error(-222)
                self.brightness, self.backlight_time = values
            return True, None
        if match("SYSTem", "BATTery") and query:
            return True, "%s,%d" % (scpi.fmt(self.voltage), max(0, min(4, int((self.voltage - 2.2) / 0.2))))
        if match("SYSTem", "APOFf") and self.DPG3:
            if query:
                return True, "%d,%d" % tuple(self.power_off)
            values = self.ints(args, 2)
            if values is not None:
                if not (0 <= values[0] <= 1 and 60 <= values[1] <= 86400):
                    return True, self.error(-222)
                self.power_off = values
            return True, None
        return False, None

    def logger_commands(self, match, query, args):
        if match("LOGGing", "ENABle") and query:
            return True, self.logger_enabled
        if match("LOGGing", "STATe"):
            self.sync()
            if query:
                return True, str(self.logging)
            if self.logger_enabled != "1":
                return True, self.error(-241)  # a model without a data logger
            state = self.state_arg(args)
            if state == 1 and not self.logging:
                if self.used() + RECORD_BYTES[self.logger_type] > CAPACITY and not self.override:
                    return True, self.error(-221)  # the memory is full
                self.files.append({"start": self.now().replace(microsecond=0), "interval": self.interval,
                                   "type": self.logger_type, "punit": self.unit, "tunit": self.temperature_unit,
                                   "records": [], "since": time.monotonic()})
            if state is not None:
                self.logging = state
            return True, None
        if match("LOGGing", "INTerval"):
            if query:
                return True, scpi.fmt(self.interval)
            value = self.number(args[0]) if args else None
            if value is None or not 0.5 <= value <= 3600:
                return True, self.error(-222)
            self.interval = value
            return True, None
        if match("LOGGing", "TYPE"):
            if query:
                return True, str(self.logger_type)
            value = self.ints(args, 1, 0, 3)
            if value is not None:
                self.logger_type = value[0]
            return True, None
        if match("LOGGing", "OVERride") and self.DPG3:
            if query:
                return True, str(self.override)
            value = self.state_arg(args)
            if value is not None:
                self.override = value
            return True, None
        if match("LOGGing", "SPACe") and query:
            self.sync()
            return True, scpi.fmt(round(100.0 * self.used() / CAPACITY, 2))
        if match("LOGGing", "INFO") and query:
            self.sync()
            return True, "%d,%d,%s,%s" % (self.first, self.first + len(self.files), scpi.fmt(round(100.0 * self.used() / CAPACITY, 2)), scpi.fmt(self.interval))
        if match("LOGGing", "FILE") and query:
            return True, self.file_reply(args)
        if match("LOGGing", "FILE", "SIZE") and query:
            index = self.ints(args, 1)
            return True, None if index is None else str(len(self.file_bytes(self.file(index[0]))))
        if (match("LOGGing", "DATA") or (self.DPG3 and match("LOGGing", "DATA", "ADDRess"))) and query:
            values = self.ints(args, 3)
            if values is None:
                return True, None
            index, start, length = values
            data = self.file_bytes(self.file(index))
            if match("LOGGing", "DATA", "ADDRess"):
                start -= self.offset_of(index)
            if not 0 <= start < len(data) or length <= 0:
                return True, self.error(-222)
            return True, base64.b64encode(data[start:start + length]).decode("ascii")
        if match("LOGGing", "CLEar") and not query:
            if not args or args[0] != self.password:
                return True, self.error(-221)
            self.sync()
            self.files, self.first, self.logging = [], 0, 0
            return True, None
        return False, None

    def file_reply(self, args):
        index = self.ints(args, 1)
        if index is None:
            return None
        f = self.file(index[0])
        count = len(f["records"])
        return ",".join(str(v) for v in (
            index[0], f["start"].strftime("%Y-%m-%d"), f["start"].strftime("%H-%M-%S"), int(f["interval"] * 1000), f["type"],
            int(max(0, count - 1) * f["interval"] * 1000), count, len(self.file_bytes(f)), self.offset_of(index[0]),
            f["punit"], f["tunit"], self.digits - 2))

    # pick() raises legacy.DeviceError for a file that is not there; over SCPI that is -222
    def answer(self, line):
        try:
            return self.dispatch(line)
        except legacy.DeviceError:
            return self.error(-222)
