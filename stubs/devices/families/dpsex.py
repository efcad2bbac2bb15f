"""DPSEX family (DPS-EX / CDP pressure module on its own serial port; device class Selbera.Comm.Data.CDP.DPSEX, the
DPSEXBase of 006's iDPSEX): the ConST text protocol, requests and replies ending in "\0".

A read "<address>:R:<CMD>[:<arg>]" is answered "<address>:F:<CMD>:<field>[:<field>...]", a write
"<address>:W:<CMD>:<arg>" with "<address>:F:<CMD>:OK", a refusal with "<address>:E:<CMD>:<code>" (01 unknown
command, 02 wrong number of parameters, 03 out of range, 04 illegal value, 05 not possible now).
State: the measured pressure (kept in kPa), moving slowly near zero; the module's temperature, moving around
22.5 C; the zero offset (W:OZERO:1 takes the present pressure as zero, only within 2 % of the span; W:OZERO:0 drops
it); the display unit and resolution; the range; identity. Replies: README.md beside simulator.py ("DPSEX").
"""
import math
import time

from apc import KPA, UNITS  # the pressure unit ids with their names and size in kPa

SERIAL_TERMINATOR = b"\0"
TCP_TERMINATOR = b"\n"


def fmt(value):
    return ("%.6f" % value).rstrip("0").rstrip(".")


class DeviceError(Exception):
    pass


class Instrument:
    def __init__(self, options):
        self.serial = options.get("serial", "DPS2026120007")
        self.model = options.get("model", "CDP-EX")
        self.version = options.get("version", "DPS-EX V1.02")
        self.lower = float(options.get("lower_kpa", "-100"))
        self.upper = float(options.get("upper_kpa", "1000"))
        self.ranges = int(options.get("ranges", "1"))
        self.unit = KPA
        self.digits = 5
        self.zero = 0.0
        self.start = time.monotonic()

    # ---- physics --------------------------------------------------------------------------------
    def raw_kpa(self):
        """The measured pressure: 0.12 kPa of drift and a slow swing of 0.05 kPa."""
        return 0.12 + 0.05 * math.sin((time.monotonic() - self.start) / 3.0)

    def temperature(self):
        return 22.5 + 0.3 * math.sin((time.monotonic() - self.start) / 30.0)

    def shown(self, kpa):
        name, factor = UNITS[self.unit]
        return fmt(kpa / factor), name

    def range(self, number=None):
        """<lower>, <upper>, <unit> in the display unit; range n of the module's ranges reaches n/ranges of the span."""
        upper = self.upper * (number or self.ranges) / self.ranges
        return [self.shown(self.lower)[0]] + list(self.shown(upper))

    # ---- protocol -------------------------------------------------------------------------------
    def handle(self, request):
        fields = request.strip().split(":")
        if len(fields) < 3 or fields[1] not in ("R", "W"):
            return None
        address, mark, command, args = fields[0], fields[1], fields[2], fields[3:]
        try:
            values = self.read(command, args) if mark == "R" else self.write(command, args)
        except DeviceError as e:
            return "%s:E:%s:%s" % (address, command, e.args[0])
        return ":".join([address, "F", command] + list(values))

    def read(self, command, args):
        if command == "ORANGEINFO":
            if len(args) != 1:
                raise DeviceError("02")
            if not args[0].isdigit() or not 1 <= int(args[0]) <= self.ranges:
                raise DeviceError("03")
            return self.range(int(args[0])) + ["0", "0.05"]
        if args:
            raise DeviceError("02")
        if command == "OVER":
            return [self.version]
        if command == "OTYPE":
            return [self.model]
        if command == "ODEVSN":
            return [self.serial]
        if command == "OPRES":
            return list(self.shown(self.raw_kpa() - self.zero))
        if command == "OTEMP":
            return ["%.2f" % self.temperature(), "C"]
        if command == "OUNIT":
            return [str(self.unit), UNITS[self.unit][0]]
        if command == "ORANGE":
            return self.range()
        if command == "OPTYPE":
            return ["0"]
        if command == "ORANGENUM":
            return [str(self.ranges)]
        if command == "ODIGIT":
            return [str(self.digits)]
        if command == "PCALSTATE":
            return ["1"]
        if command == "OPRODATE":
            return ["2025-06-18"]
        raise DeviceError("01")

    def write(self, command, args):
        if command not in ("OUNIT", "ODIGIT", "OZERO"):
            raise DeviceError("01")
        if len(args) != 1:
            raise DeviceError("02")
        arg = args[0]
        if command == "OUNIT":
            if not arg.isdigit() or int(arg) not in UNITS:
                raise DeviceError("04")
            self.unit = int(arg)
        elif command == "ODIGIT":
            if arg not in ("4", "5"):
                raise DeviceError("03")
            self.digits = int(arg)
        elif arg == "1":
            raw = self.raw_kpa()
            if abs(raw) > 0.02 * (self.upper - self.lower):
                raise DeviceError("05")
            self.zero = raw
        elif arg == "0":
            self.zero = 0.0
        else:
            raise DeviceError("04")
        return ["OK"]
