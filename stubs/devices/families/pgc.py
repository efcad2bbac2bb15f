"""Family pgc: the pressure gauge calibrator CONST273 on the legacy serial protocol (006 iPGC). Stand-in for
the instrument, not a device: its 30 logging file slots are kept in memory and every reply is computed from
them. Formats: README.md beside simulator.py, section "Legacy serial".
"""
from datetime import datetime, timedelta

import legacy
from legacy import DeviceError

split_serial = legacy.split_serial

FILES = 30


def make_file(name, start, pressures, secondary):
    """A logging file: one record a minute from start, the pressure in kPa and a second reading whose text
    tells its kind (mA, V, a switch SW ON/OFF, or a bare temperature)."""
    return {"name": name, "start": start, "pressures": pressures, "secondary": secondary}


class Instrument(legacy.Instrument):
    def __init__(self, options):
        self.version = options.get("version", "CONST273 V1.20")
        self.model = options.get("model", "ConST273")
        self.serial = options.get("serial", "PGC2026110001")
        self.lower, self.upper = 0.0, 1000.0
        self.files = [None] * FILES
        start = datetime(2026, 11, 2, 9, 30, 0)
        self.files[0] = make_file("LOG01", start, [0.0, 250.0, 500.0], lambda p: "%.3fMA" % (4 + 16 * p / self.upper))
        self.files[1] = make_file("LOG02", start + timedelta(days=1), [100.0, 900.0], lambda p: "SW %s" % ("ON" if p > 500 else "OFF"))
        self.files[3] = make_file("LOG04", start + timedelta(days=2), [20.0], lambda p: "23.5")
        self.beep = 1

    def read_OVER(self, args):
        return self.version

    def read_OTYPE(self, args):
        return self.model

    def read_OCODE(self, args):
        return self.serial

    def read_ORAN(self, args):
        return "%g:%g:kPa" % (self.lower, self.upper)

    def slot(self, args):
        number = int(args[0])
        if not 1 <= number <= FILES:
            raise DeviceError("03")
        return number - 1

    def read_FRDO(self, args):
        """The file as lines (no echo): Name, Number, Scale, Count, then three lines a record."""
        index = self.slot(args)
        f = self.files[index]
        if f is None:
            lines = ["Name:;", "Number:%d" % (index + 1), "Scale:", "Count:0"]
        else:
            lines = ["Name:%s;" % f["name"], "Number:%d" % (index + 1), "Scale:%g~%gkPa" % (self.lower, self.upper),
                     "Count:%d" % len(f["pressures"])]
            for n, p in enumerate(f["pressures"]):
                at = f["start"] + timedelta(minutes=n)
                lines += ["%04d %s" % (n + 1, at.strftime("%y/%m/%d %H:%M:%S")), "%.2fKPA" % p, f["secondary"](p)]
        return ("\r\n".join(lines) + "\r\n").encode("latin-1")

    def write_FDELO(self, args):
        self.files[self.slot(args)] = None
        return "OK"

    def write_FDELA(self, args):
        self.files = [None] * FILES
        return "OK"

    def write_OBEEP(self, args):
        self.beep = int(args[0])
        return "OK"
