"""Family apc2_legacy: the APC controller with firmware 2.4 and later on the legacy serial protocol (006 iAPC2 and
its console apcInstrument2). Stand-in for the instrument, not a device: tasks and snapshots are kept in memory and
their binary records are packed from them. Formats: README.md beside simulator.py, section "Legacy serial".
"""
import struct
from datetime import datetime

import legacy
from legacy import DeviceError

split_serial = legacy.split_serial

MAX_POINTS, MAX_CYCLES = 11, 3
TYPES = 5  # 1 gauges, 2 digital gauges (indicators), 3 transmitters, 4 switches, 5 I/P converters
STATUS = {"none": 0, "notdo": 1, "asfound": 2, "asleft": 3, "asfoundasleft": 4}


def text(value, length):
    return value.encode("ascii")[:length].ljust(length, b"\0")


def make_task(name, low, high, unit, points, cycles, out=(None, None, None), error=0.001, status="asfoundasleft",
              transfer=0, tapped=False, switch=None, digits=3):
    """A task; as-found readings err by error (share of the span), as-left by a tenth; digits of its readings."""
    return {"name": name, "low": low, "high": high, "unit": unit, "points": points, "cycles": cycles, "out": out,
            "error": error, "status": status, "transfer": transfer, "tapped": tapped, "switch": switch, "digits": digits}


class Instrument(legacy.Instrument):
    def __init__(self, options):
        self.version = options.get("version", "APC V2.40")
        self.model = options.get("model", "APC-2000")
        self.serial = options.get("serial", "APC2026110002")
        self.date = datetime(2026, 11, 2, 9, 30, 0)
        self.tasks = {1: [make_task("PG-201", 0, 1000, "kPa", [0, 250, 500, 750, 1000], 2, tapped=True)],
                      2: [make_task("DG-1", 0, 600, "kPa", [0, 300, 600], 1)],
                      3: [make_task("PT-301", 0, 1000, "kPa", [0, 500, 1000], 1, out=(4, 20, "mA"), digits=5)],
                      4: [make_task("PS-1", 0, 1000, "kPa", [500], 2, switch=(500, 480))],
                      5: [make_task("IP-1", 4, 20, "mA", [4, 12, 20], 1, out=(20, 100, "kPa"), status="asfound")]}
        self.snapshots = [("SNAP1", 500.0, "kPa", 12.0, "mA"), ("SNAP2", 250.5, "kPa", 8.008, "mA")]

    # identity
    def read_OVER(self, args):
        return self.version

    def read_OSOFTVER(self, args):
        return self.version

    def read_OTYPE(self, args):
        return self.model

    def read_ODEVSN(self, args):
        return self.serial

    # snapshots, 1-based
    def read_OSNAPCOUNT(self, args):
        return str(len(self.snapshots))

    def read_OSNAPFILE(self, args):
        name, mvalue, munit, svalue, sunit = self.pick(self.snapshots, int(args[0]) - 1)
        d = self.date
        payload = (text(name, 16) + struct.pack("<HBBBBBx", d.year, d.month, d.day, d.hour, d.minute, d.second)
                   + text("HPM", 8) + struct.pack("<f", mvalue) + text(munit, 8)
                   + text("mA", 8) + struct.pack("<f", svalue) + text(sunit, 8))
        return legacy.frame(payload)

    def write_ODELSNAPFILE(self, args):
        self.snapshots.remove(self.pick(self.snapshots, int(args[0]) - 1))
        return "OK"

    def write_OSNAPFORMAT(self, args):
        self.snapshots = []
        return "OK"

    # tasks: type 1-5 (0 in OTASKCOUNT: all), index 1-based
    def of_type(self, value):
        kind = int(value)
        if kind not in self.tasks:
            raise DeviceError("03")
        return self.tasks[kind]

    def read_OTASKCOUNT(self, args):
        kind = int(args[0])
        return str(sum(len(t) for t in self.tasks.values()) if kind == 0 else len(self.of_type(kind)))

    def read_OTASKHEAD(self, args):
        task = self.pick(self.of_type(args[0]), int(args[1]) - 1)
        return legacy.frame(text(task["name"], 16) + bytes([STATUS[task["status"]], 0, 0, 0]))

    def read_OTASKFILE(self, args):
        return legacy.frame(self.record(self.pick(self.of_type(args[0]), int(args[1]) - 1)))

    def write_ODELTASK(self, args):
        tasks = self.of_type(args[0])
        tasks.remove(self.pick(tasks, int(args[1]) - 1))
        return "OK"

    def write_OTASKFORMAT(self, args):
        self.tasks = {k: [] for k in self.tasks}
        return "OK"

    # ---- the task record (006 Task2.FromBytes) ------------------------------------------------
    def record(self, t):
        low, high = t["low"], t["high"]
        out_low, out_high, out_unit = t["out"]
        setpoint, reset = t["switch"] or (0, 0)
        head = (text(t["name"], 16)
                + bytes([0, STATUS[t["status"]], int(t["tapped"]), t["transfer"], 0, 2, t["cycles"], len(t["points"])])
                # input: what the APC reads back (the UUT's output, a gauge its range); output: what it applies
                + struct.pack("<12f", low if out_low is None else out_low, high if out_low is None else out_high,
                              low, high, 0.25, 0.1, 100, 0.01, setpoint, reset, setpoint, 1.0)
                + text(out_unit or t["unit"], 8) + text(t["unit"], 8)
                + struct.pack("<11f", *(t["points"] + [0] * (MAX_POINTS - len(t["points"])))))
        found = t["status"] in ("asfound", "asfoundasleft")
        left = t["status"] in ("asleft", "asfoundasleft")
        return head + self.phase(t, t["error"], found) + self.phase(t, t["error"] / 10, left)

    def phase(self, t, error, done):
        low, high = t["low"], t["high"]
        out_low, out_high, _ = t["out"]

        def ideal(p):
            """What a perfect instrument reads at the standard p (its output for transmitters and converters)."""
            return p if out_low is None else out_low + (p - low) / (high - low) * (out_high - out_low)

        span = (high - low) if out_low is None else (out_high - out_low)
        cycles = t["cycles"] if done else 0
        d = self.date if done else None
        head = bytes([1, 1, cycles, 0, 2, t["digits"], 3, 0]) + (struct.pack("<HBBBBBx", d.year, d.month, d.day, d.hour, d.minute, d.second)
                                                      if d else bytes(8)) + struct.pack("<ff", 23.5 if done else 0, 45 if done else 0)
        readings = []
        for c in range(MAX_CYCLES):
            for i in range(MAX_POINTS):
                if c < cycles and i < len(t["points"]):
                    p = t["points"][i]
                    up, down = ideal(p) + error * span, ideal(p) - error * span
                    readings += [p, up, up - 0.02 * error * span, p, down, down + 0.02 * error * span]
                else:
                    readings += [0] * 6
        switches = b""
        for c in range(MAX_CYCLES):
            if t["switch"] and c < cycles:
                setpoint, reset = t["switch"]
                switches += struct.pack("<BBxxff", 1, 0, setpoint * (1 + error), reset * (1 - error))
            else:
                switches += bytes(12)
        return head + struct.pack("<%df" % len(readings), *readings) + switches
