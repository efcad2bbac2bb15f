"""Family dpg: the digital pressure gauge CONST211 on the legacy serial protocol (006 iDPG). Stand-in for the
instrument, not a device: the applied pressure drifts slowly around a set point and every reading is computed
from it and the gauge's state (unit, zero, tare, user span, peaks, logger). Formats: README.md beside
simulator.py, section "Legacy serial".
"""
import math
import time
from datetime import datetime, timedelta

import legacy
from legacy import DeviceError

split_serial = legacy.split_serial

# amount of each unit in one kPa (the names 006's PRESUnit knows)
UNITS = {"kPa": 1.0, "MPa": 0.001, "psi": 0.1450377, "bar": 0.01, "mbar": 10.0, "mmHg": 7.500615758,
         "inH2O": 4.01463, "kgf/cm2": 0.010197}
CUSTOM = "UC"
# the sensor's own error, which a user calibration takes out: it reads 0.2 % high plus 0.5 kPa
GAIN_ERROR, OFFSET_ERROR = 0.002, 0.5


def sensor(kpa):
    return kpa * (1 + GAIN_ERROR) + OFFSET_ERROR


class Instrument(legacy.Instrument):
    def __init__(self, options):
        self.version = options.get("version", "CONST211 V1.05")
        self.model = options.get("model", "ConST211")
        self.serial = options.get("serial", "DPG2026110001")
        self.password = options.get("password", "0000")
        self.upper = float(options.get("upper", "1000"))
        self.setpoint = float(options.get("pressure", "500"))
        self.started = time.monotonic()
        self.unit = "kPa"
        self.custom = 1.0
        self.zero = 0.0
        self.tare = 0.0
        self.factor, self.offset = 1.0, 0.0
        self.calibrating = None
        self.low = self.high = None
        self.alarm = (0.0, self.upper)
        self.settings = {"OBACKLIGHT": "0", "OBLTIME": "30", "ODIGIT": "5", "OKEYLOCK": "0", "OMIMIC": "0"}
        self.rate = (1, 1)
        self.clock_offset = timedelta(0)
        self.logging, self.interval = 0, 10
        start = datetime(2026, 11, 2, 9, 30, 0)
        self.log = [(start + timedelta(seconds=10 * n), 100.0 * n, 23.5) for n in range(6)]

    # ---- state ---------------------------------------------------------------------------
    def raw(self):
        """The sensor's reading in kPa of the applied pressure: the set point with a slow swing of 0.1 % of the range."""
        return sensor(self.setpoint + 0.001 * self.upper * math.sin((time.monotonic() - self.started) / 5.0))

    def reading(self):
        """The shown pressure in kPa: user span on the raw value, less zero and tare; peaks follow it."""
        value = self.factor * (self.raw() - self.zero) + self.offset - self.tare
        self.low = value if self.low is None else min(self.low, value)
        self.high = value if self.high is None else max(self.high, value)
        return value

    def in_unit(self, kpa, unit=None):
        unit = unit or self.unit
        return kpa * (self.custom if unit == CUSTOM else UNITS[unit])

    def to_kpa(self, value, unit):
        if unit != CUSTOM and unit not in UNITS:
            raise DeviceError("04")
        return value / (self.custom if unit == CUSTOM else UNITS[unit])

    def fmt(self, kpa, unit=None):
        return "%.4f" % self.in_unit(kpa, unit)

    # ---- identity ------------------------------------------------------------------------
    def read_OVER(self, args):
        return self.version

    def read_OTYPE(self, args):
        return self.model

    def read_OCODE(self, args):
        return self.serial

    def read_ORAN(self, args):
        return "0:%g:kPa" % self.upper

    def read_OMFD(self, args):
        return "2026-01-15"

    def read_OBAT(self, args):
        return "87"

    def read_OLOGHW(self, args):
        return "1"

    def read_OTEMP(self, args):
        return "23.5"

    # ---- readings ------------------------------------------------------------------------
    def read_OPRES(self, args):
        return "%s:%s" % (self.fmt(self.reading()), self.unit)

    def read_OPEAK(self, args):
        self.reading()
        return "%s:%s:%s" % (self.fmt(self.low), self.fmt(self.high), self.unit)

    def write_OPEAKRST(self, args):
        self.low = self.high = None
        return "OK"

    def write_OZERO(self, args):
        self.zero = self.raw()
        return "OK"

    def write_OZERORST(self, args):
        self.zero = 0.0
        return "OK"

    def read_OTARE(self, args):
        return "%s:kPa" % self.fmt(self.tare, "kPa")

    def write_OTARE(self, args):
        self.tare = self.to_kpa(float(args[0]), args[1])
        return "OK"

    def read_OALARM(self, args):
        return "%s:%s:%s" % (self.fmt(self.alarm[0]), self.fmt(self.alarm[1]), self.unit)

    def write_OALARM(self, args):
        low, high = self.to_kpa(float(args[0]), args[2]), self.to_kpa(float(args[1]), args[2])
        if low > high:
            raise DeviceError("03")
        self.alarm = (low, high)
        return "OK"

    # ---- units ---------------------------------------------------------------------------
    def read_OUNITS(self, args):
        return ",".join(UNITS)

    def write_OUNIT(self, args):
        self.to_kpa(1.0, args[0])
        self.unit = args[0]
        return "OK"

    def read_OCUSTOM(self, args):
        return "%g" % self.custom

    def write_OCUSTOM(self, args):
        factor = float(args[0])
        if factor <= 0:
            raise DeviceError("03")
        self.custom = factor
        return "OK"

    # ---- settings ------------------------------------------------------------------------
    def setting(name):
        def write(self, args):
            self.settings[name] = args[0]
            return "OK"
        return write

    write_OBACKLIGHT = setting("OBACKLIGHT")
    write_OBLTIME = setting("OBLTIME")
    write_ODIGIT = setting("ODIGIT")
    write_OKEYLOCK = setting("OKEYLOCK")
    write_OMIMIC = setting("OMIMIC")

    def read_ORATE(self, args):
        return "%d:%d" % self.rate

    def write_ORATE(self, args):
        self.rate = (int(args[0]), int(args[1]))
        return "OK"

    def read_ORTC(self, args):
        return (datetime.now() + self.clock_offset).strftime("%y%m%d%H%M%S")

    def write_ORTC(self, args):
        try:
            self.clock_offset = datetime.strptime(args[0], "%y%m%d%H%M%S") - datetime.now()
        except ValueError:
            raise DeviceError("04")
        return "OK"

    # ---- user calibration ----------------------------------------------------------------
    def read_OUSERSPAN(self, args):
        return "%g:%g" % (self.factor, self.offset)

    def write_OUSERSPAN(self, args):
        self.factor = float(args[0])
        return "OK"

    def read_OCALSTATE(self, args):
        return "1" if (self.factor, self.offset) != (1.0, 0.0) else "0"

    def write_OCFS(self, args):
        self.calibrating = {}
        return "OK"

    def write_OCP(self, args):
        """Records a standard value (kPa) against the sensor's reading of it: the operator applies the standard."""
        if self.calibrating is None or args[0] not in ("Z", "M", "F"):
            raise DeviceError("05" if self.calibrating is None else "04")
        self.calibrating[args[0]] = (float(args[1]), sensor(float(args[1])) - self.zero)
        return "OK"

    def write_OCFOK(self, args):
        """1 saves a span through the zero and full points recorded (a two-point line), 0 drops them."""
        points, self.calibrating = self.calibrating, None
        if points is None:
            raise DeviceError("05")
        if args[0] == "1" and "Z" in points and "F" in points:
            (zs, zm), (fs, fm) = points["Z"], points["F"]
            if fm == zm:
                raise DeviceError("04")
            self.factor = (fs - zs) / (fm - zm)
            self.offset = zs - self.factor * zm
        return "OK"

    def write_OFALT(self, args):
        self.factor, self.offset = 1.0, 0.0
        return "OK"

    # ---- data logger ---------------------------------------------------------------------
    def write_OLOG(self, args):
        self.logging = int(args[0])
        return "OK"

    def write_OLOGINT(self, args):
        if int(args[0]) < 1:
            raise DeviceError("03")
        self.interval = int(args[0])
        return "OK"

    def read_OLOGSTATE(self, args):
        return "%d:%d:%d%%:%d" % (self.logging, self.interval, len(self.log) * 100 // 1000, len(self.log))

    def read_OLOGCOUNT(self, args):
        return str(len(self.log))

    def read_OLOGDATA(self, args):
        at, kpa, temperature = self.pick(self.log, int(args[0]))
        return "%s:%.3f:%.1f:%d" % (at.strftime("%Y%m%d%H%M%S"), kpa, temperature, self.interval)

    def write_OLOGDEL(self, args):
        if args[0] != self.password:
            raise DeviceError("04")
        self.log = []
        return "OK"
