"""APC2 family (automatic pressure controller, 011): SCPI over TCP with command echo, and its control board
(APC2_ControlBoard) speaking CPPI binary frames on a second TCP port (option board_port).

State: the controller pressure (kept in Pa, approaching the set-point exponentially in CONTROL with time
constant TAU, falling to 0 in VENT/EXHAUST, held in MEASURE), its target, slew rate and vent limit; the
pressure modules (1 controller, 2 internal high, 3 internal low, 4/5 external A/B, offline) with their range
and unit; the electrical measure (function) and source (function, target, ramp, enable); the barometric
sensor offset; the battery (capacity falls with time); the self checks; the clock (an offset to the host
clock) and its display formats; identity; the task store (folders, instruments, results; protobuf-net
messages as Base64); the data manager's breather-valve records (JSON, thumbnail); the SCPI error queue.
Replies: README.md beside simulator.py ("APC2").
"""
import base64
import json
import struct
import threading
import time
import uuid
import zlib
from datetime import datetime, timedelta

import scpi
import wire
from lag import Lag
from scpi import fmt, split_args
from wire import pb_bytes, pb_datetime, pb_double, pb_guid, pb_varint

TCP_TERMINATOR = b"\n"
SERIAL_TERMINATOR = b"\n"

# Unit ids as the Selbera.Domain unit holders number them, with their size in Pa (pressure).
PRESSURE_UNITS = {1130: ("Pa", 1.0), 1132: ("MPa", 1e6), 1133: ("kPa", 1e3), 1136: ("hPa", 100.0),
                  1137: ("bar", 1e5), 1138: ("mbar", 100.0), 1141: ("psi", 6894.757293168361)}
UNIT_BY_NAME = {name.upper(): uid for uid, (name, _) in PRESSURE_UNITS.items()}
MA, V = 1211, 1240
TAU = 0.15
STABLE_BAND = 0.0005
MODES = ("MEASURE", "CONTROL", "VENT", "EXHAUST")
BOARD_MODE = {"MEASURE": 0, "CONTROL": 1, "VENT": 2, "EXHAUST": 2}
SOURCE_RANGE = {1: (0.0, 24.0, MA), 2: (0.0, 10.0, V), 3: (0.0, 30.0, V)}
# The task store: units (id, name) and the instruments, one of each category of InstrumentCategory:
# (category, ProtoInclude tag of its DIPressureInstrument subtype (None: DIIIConverter), name, model, input range,
# output range, accuracy in % of span, folder (None: the root), options; oneway: its as-left result ran up only)
KPA, MA_UNIT, V_UNIT, PERCENT = (1133, "kPa"), (MA, "mA"), (V, "V"), (0, "%")
DECIMALS = 3
TASK_KINDS = [
    (1, 200, "Dial gauge", "YB-150", (0.0, 1600.0, KPA), (0.0, 1600.0, KPA), 1.6, 0, {"division": 20.0}),
    (1, 200, "Dial gauge (tapping)", "YB-100", (0.0, 1000.0, KPA), (0.0, 1000.0, KPA), 2.5, 0, {"division": 20.0, "tap": True}),
    (2, 202, "Digital gauge", "DG-20", (0.0, 2000.0, KPA), (0.0, 2000.0, KPA), 0.25, 0, {"oneway": True}),
    (3, 201, "Transmitter", "PT-3051", (0.0, 1000.0, KPA), (4.0, 20.0, MA_UNIT), 0.2, 1, {}),
    (4, 203, "Pressure switch", "PS-10", (0.0, 1000.0, KPA), (0.0, 1000.0, KPA), 1.0, 2, {"setpoint": 500.0, "deadband": 30.0, "repeats": 3}),
    (5, 204, "I/P converter", "IP-200", (4.0, 20.0, MA_UNIT), (20.0, 100.0, KPA), 0.5, 1, {}),
    (6, 205, "Valve opening meter", "VO-1", (20.0, 100.0, KPA), (0.0, 100.0, PERCENT), 1.0, 2, {}),
    (7, 206, "Contact gauge", "YXC-150", (0.0, 1600.0, KPA), (0.0, 1600.0, KPA), 1.6, 2, {"division": 20.0, "contacts": (400.0, 1200.0), "deadband": 40.0}),
    (8, None, "I/I converter", "II-420", (4.0, 20.0, MA_UNIT), (4.0, 20.0, MA_UNIT), 0.1, None, {}),
    (9, 207, "Transducer", "PX-10", (0.0, 1000.0, KPA), (0.0, 10.0, V_UNIT), 0.25, 1, {}),
]


# ---- protobuf-net messages (the wire helpers: wire.py) ------------------------------------------
def pb_string(field, text):
    """protobuf-net writes no field for an empty (null) string."""
    return wire.pb_string(field, text) if text else b""


def group_message(g):
    return (pb_guid(1, g["id"]) + pb_varint(2, 0) + pb_string(3, g["name"]) + pb_varint(4, g["level"])
            + pb_guid(5, g["parent"]) + pb_varint(6, g["groups"]) + pb_varint(7, g["tasks"])
            + pb_datetime(8, g["created"]) + pb_datetime(9, g["created"]))


def result_header_fields(r):
    return (pb_guid(1, r["id"]) + pb_guid(2, r["instrument"]) + pb_varint(3, 1 if r["passed"] else 0)
            + pb_varint(4, r["type"]) + pb_string(5, r["operator"]) + pb_datetime(6, r["time"]))


def unit_message(field, unit):
    return pb_bytes(field, pb_varint(1, unit[0]) + pb_string(2, unit[1]))


def range_message(field, rng):
    """DITRange: LRV, URV, unit, 3 decimals."""
    return pb_bytes(field, pb_double(2, rng[0]) + pb_double(3, rng[1]) + unit_message(4, rng[2]) + pb_varint(6, DECIMALS))


def point_message(set_value, inner):
    """DITPoint -> 500 DITResultPoint -> <inner>: protobuf-net reads a subtype's field before its base's fields."""
    return pb_bytes(500, inner) + pb_double(1, set_value) + pb_varint(2, DECIMALS)


def doubles(field, values):
    """A double[] or int[] (protobuf-net writes them unpacked, one field a value)."""
    return b"".join(pb_double(field, v) if isinstance(v, float) else pb_varint(field, v) for v in values)


def test_info(i, oneway=False):
    """DITTestInfo: the process settings (the category's subtype, repeats, stroke, set points), the contact settings."""
    kind = {1: pb_bytes(600, pb_varint(2, 1 if i["tap"] else 0)), 7: pb_bytes(600, pb_varint(2, 1 if i["tap"] else 0)),
            3: pb_bytes(601, pb_varint(1, 0) + pb_double(2, 24.0)),
            5: pb_bytes(602, pb_varint(1, 2) + pb_double(2, 24.0)), 8: pb_bytes(602, pb_varint(1, 2) + pb_double(2, 24.0)),
            9: pb_bytes(602, pb_varint(1, 2) + pb_double(2, 10.0))}.get(i["category"], b"")
    setting = (kind + pb_varint(1, i["repeats"]) + pb_varint(2, 1 if oneway else 0) + pb_varint(3, 1) + pb_varint(4, 5)
               + b"".join(pb_bytes(6, pb_double(1, v) + pb_varint(2, DECIMALS)) for v in i["points"]))
    contacts = b"".join(pb_bytes(4, pb_double(1, 1.0) + pb_double(2, c - i["deadband"]) + pb_double(3, c + i["deadband"]))
                        for c in i["contacts"])
    return pb_varint(1, 1) + pb_varint(2, 1 if i["contacts"] else 0) + pb_bytes(3, setting) + contacts


def instrument_message(i):
    """DIInstrument -> 100 DIPressureInstrument -> 2xx its category's subtype (or 101 DIIIConverter), with its input and
    output ranges, the transfer function (linear, or the switch's), the error (one segment over the input range, a
    tolerance in % of span) and the test settings."""
    sub = {1: pb_double(1, i["division"]), 7: pb_double(2, i["division"]) + b"".join(
               pb_bytes(1, pb_double(1, c) + pb_double(2, c - i["deadband"]) + pb_double(3, c + i["deadband"])) for c in i["contacts"]),
           2: pb_varint(1, DECIMALS),
           4: pb_double(1, i["setpoint"]) + pb_varint(2, DECIMALS) + pb_varint(3, 1) + pb_varint(4, 0)
              + pb_double(5, i["deadband"] / 2) + pb_double(6, i["deadband"] * 2)}.get(i["category"], b"")
    kind = pb_bytes(101, b"") if i["tag"] is None else pb_bytes(100, pb_bytes(i["tag"], sub) + pb_varint(1, 0))
    if i["category"] == 4:
        xfer = pb_bytes(101, b"") + pb_varint(1, 16)
    else:
        xfer = pb_bytes(100, range_message(1, i["input"]) + range_message(2, i["output"])) + pb_varint(1, 0)
    tolerance = pb_bytes(10, pb_double(1, i["accuracy"]) + pb_varint(2, 2)) + unit_message(1, PERCENT)
    segment = (pb_varint(1, 0) + pb_bytes(2, pb_double(1, i["input"][0]) + pb_double(3, i["input"][1]) + unit_message(5, i["input"][2]))
               + pb_bytes(3, tolerance))
    return (kind + pb_guid(1, i["id"]) + pb_string(2, i["name"]) + pb_string(3, i["sn"]) + pb_string(4, "")
            + pb_string(5, "Plant") + pb_string(6, i["location"]) + pb_string(7, i["model"]) + pb_varint(9, i["category"])
            + range_message(10, i["input"]) + range_message(11, i["output"]) + pb_bytes(12, xfer)
            + pb_bytes(13, pb_varint(1, 0) + pb_varint(2, 0) + pb_bytes(3, segment)) + pb_datetime(14, i["created"])
            + pb_datetime(15, i["created"]) + pb_bytes(16, test_info(i)) + pb_varint(17, i["results"]) + pb_guid(18, i["group"]))


def nominal(i, x):
    """The output the transfer function gives for input x (linear)."""
    (il, iu, _), (ol, ou, _) = i["input"], i["output"]
    return ol + (x - il) * (ou - ol) / (iu - il)


def tolerance(i, rng):
    return i["accuracy"] * (rng[1] - rng[0]) / 100


def process_points(i, r):
    """Up over the set points then down, each repeat: the input is the set value the controller reached, the output the
    instrument's reading, off the nominal by the result's drift (a zero shift, a span error and the hysteresis of the
    way down); with tapping, the second reading is the one after the tap."""
    tol, f = tolerance(i, i["output"]), r["drift"]
    span_in = i["input"][1] - i["input"][0]
    path = [(k, 0) for k in range(len(i["points"]))] + ([] if r["oneway"] else [(k, 1) for k in reversed(range(len(i["points"])))])
    found = []
    for repeat in range(i["repeats"]):
        for k, down in path:
            x = i["points"][k]
            frac = (x - i["input"][0]) / span_in
            out = round(nominal(i, x) + f * tol * (0.5 * frac - 0.2 + (0.4 if down else 0.0)), DECIMALS)
            tapped = round(out - f * tol * 0.3, DECIMALS) if i["tap"] else out
            found.append((x, out, tapped, repeat, down, k))
    return found


def contact_points(i, r, setpoint, repeats):
    """One contact's switching: each repeat it closes on the way up near the set point (off by the drift) and opens
    again a dead band lower on the way down."""
    tol, f = tolerance(i, i["input"]), r["drift"]
    points = []
    for repeat in range(repeats):
        trip = round(setpoint + f * tol * (0.6 + 0.1 * repeat), DECIMALS)
        reset = round(trip - i["deadband"] * (1 + 0.02 * repeat), DECIMALS)
        points += [(1, trip, repeat, 0), (0, reset, repeat, 1)]
    return points


def result_passed(i, r):
    if i["category"] == 4:
        return all(abs(v - i["setpoint"]) <= tolerance(i, i["input"])
                   for status, v, _, _ in contact_points(i, r, i["setpoint"], i["repeats"]) if status == 1)
    return all(abs(out - nominal(i, x)) <= tolerance(i, i["output"]) and abs(tapped - nominal(i, x)) <= tolerance(i, i["output"])
               for x, out, tapped, _, _, _ in process_points(i, r))


def standard(model, sn, module, rng, accuracy):
    return (pb_string(1, model) + pb_string(2, sn) + pb_string(3, "V1.02") + pb_string(4, module) + pb_string(5, sn + "-M")
            + pb_string(6, rng) + pb_string(7, accuracy) + pb_string(8, "V1.00"))


def result_message(r, i, device):
    """DITResultInfo: the header, the conditions, the test settings, the standards (this calibrator's pressure module, its
    electrical module for a current or voltage side) and the result data: the process points, and for a switch or a
    contact gauge one contact point list a contact."""
    pressure = standard(device.model, device.serial, "Internal pressure module", "(-100~%g)kPa" % (device.range_pa / 1e3), "0.02%FS")
    electric = standard(device.model, device.serial, "Electrical module", "(0~24)mA, (0~30)V", "0.01%RD")
    sides = [pressure if rng[2] == KPA else electric for rng in (i["input"], i["output"])]
    data = b""
    if i["category"] != 4:
        points = b""
        for x, out, tapped, repeat, down, k in process_points(i, r):
            values = (pb_varint(1, 1) + pb_double(2, x) + pb_varint(3, DECIMALS) + doubles(4, [x]) + doubles(5, [DECIMALS])
                      + pb_double(6, out) + pb_varint(7, DECIMALS) + doubles(8, [out]) + doubles(9, [DECIMALS])
                      + pb_double(10, tapped) + pb_varint(11, DECIMALS) + doubles(12, [tapped]) + doubles(13, [DECIMALS]))
            points += pb_bytes(1, point_message(x, pb_bytes(601, values) + pb_varint(1, repeat) + pb_varint(2, down) + pb_varint(3, k)))
        data += pb_bytes(1, points)
    setpoints = [i["setpoint"]] if i["category"] == 4 else list(i["contacts"])
    for n, setpoint in enumerate(setpoints):
        points = b"".join(pb_bytes(1, point_message(setpoint, pb_bytes(602, pb_varint(1, status) + pb_double(2, value) + pb_varint(3, DECIMALS))
                                                    + pb_varint(1, repeat) + pb_varint(2, down) + pb_varint(3, n)))
                          for status, value, repeat, down in contact_points(i, r, setpoint, i["repeats"]))
        data += pb_bytes(2, points)
    return (result_header_fields(r) + pb_double(7, r["temperature"]) + pb_varint(8, 1001) + pb_double(9, r["humidity"])
            + pb_bytes(10, test_info(i, r["oneway"])) + pb_bytes(11, sides[0]) + pb_bytes(12, sides[1]) + pb_bytes(13, data))


def guid(text):
    """A Guid as the device reads it, in any of .NET's formats ("D", "N", braces); "" if none."""
    try:
        return str(uuid.UUID(text.strip().strip("{}()")))
    except ValueError:
        return ""


def b64_list(messages):
    """A root List<T> is repeated field 1; an empty list is the empty string "" (an empty line is no reply)."""
    return base64.b64encode(b"".join(pb_bytes(1, m) for m in messages)).decode("ascii") or '""'



def tiny_png(shade):
    raw = b"\x00" + bytes([shade, shade, shade])
    chunk = lambda kind, data: struct.pack(">I", len(data)) + kind + data + struct.pack(">I", zlib.crc32(kind + data) & 0xFFFFFFFF)
    return (b"\x89PNG\r\n\x1a\n" + chunk(b"IHDR", struct.pack(">IIBBBBB", 1, 1, 8, 2, 0, 0, 0))
            + chunk(b"IDAT", zlib.compress(raw)) + chunk(b"IEND", b""))


class Instrument(scpi.Instrument):
    ECHO = "1"

    def __init__(self, options):
        scpi.Instrument.__init__(self, options)
        self.serial = options.get("serial", "APC2026120001")
        self.model = options.get("model", "APC2-2000")
        self.model_types = {}   # DIAGnostic:MODel0 / MODel1: the primary and secondary device type
        self.version = options.get("version", "APC2 V1.02")
        self.range_pa = float(options.get("range_kpa", "2000")) * 1e3
        self.atmos_pa = 101325.0
        self.mode = "MEASURE"
        self.setpoint_pa = 0.0
        self.lag = Lag(0.0, TAU)  # the controller pressure
        self.slew = 10.0
        self.vent_pa = 0.0
        # module n: [online, lower Pa, upper Pa, unit id]
        self.modules = {1: [True, -100e3, self.range_pa, 1133], 2: [True, -100e3, self.range_pa, 1133],
                        3: [True, -100e3, 200e3, 1133], 4: [False, 0.0, 0.0, 1133], 5: [False, 0.0, 0.0, 1133]}
        self.measure_function, self.measure_param = 1, 0
        self.measure_ma = 12.0
        self.source_function, self.source_param = 1, 1
        self.source_target = 4.0
        self.source_enable = 0
        self.ramp = [4.0, 20.0, MA, 10, 10, 2, 2, 1]
        self.baro_offset, self.baro_date = 0.0, (2026, 1, 1)
        self.powered_at = time.monotonic()
        self.checks = {}
        self.date_format, self.date_separator, self.time_24h, self.utc = 3, 1, 1, 8
        self.wlan_dhcp = 0
        self.found_runs = int(options.get("found_runs", "1"))
        self.points = int(options.get("points", "5"))
        self.tasks_init()
        port = int(options.get("board_port", "0"))
        if port:
            wire.listen_cppi(port, self.board_frame)
        self.lock = threading.Lock()

    def tasks_init(self):
        now = datetime(2026, 12, 1, 9, 30, 0)
        root = "00000000-0000-0000-0000-000000000000"
        self.folders = [{"id": str(uuid.uuid5(uuid.NAMESPACE_DNS, "apc2-folder-%d" % n)), "name": name, "level": 1,
                         "parent": root, "groups": 0, "tasks": 1, "created": now + timedelta(hours=n)}
                        for n, name in enumerate(("Line A", "Line B", "Workshop"))]
        self.instruments = []
        for n, (category, tag, name, model, rin, rout, accuracy, folder, opts) in enumerate(TASK_KINDS):
            self.instruments.append({
                "id": str(uuid.uuid5(uuid.NAMESPACE_DNS, "apc2-instrument-%d" % n)), "name": name, "model": model,
                "sn": "%s-%04d" % (model, n + 1), "category": category, "tag": tag, "input": rin, "output": rout,
                "accuracy": accuracy, "created": now, "results": 0, "location": "Bench %d" % (n % 3 + 1),
                "group": root if folder is None else self.folders[folder]["id"], "tap": opts.get("tap", False), "oneway": opts.get("oneway", False),
                "division": opts.get("division", 0.0), "setpoint": opts.get("setpoint", 0.0), "deadband": opts.get("deadband", 0.0),
                "contacts": opts.get("contacts", ()), "repeats": opts.get("repeats", 1),
                "points": [round(rin[0] + (rin[1] - rin[0]) * k / (self.points - 1), DECIMALS) for k in range(self.points)]})
        for f in self.folders:
            f["tasks"] = len([i for i in self.instruments if i["group"] == f["id"]])
        # each instrument: as found (drifted, out of tolerance), then as left (adjusted), then found_runs - 1 more as found
        self.results = []
        for n, inst in enumerate(self.instruments):
            for run, (kind, drift) in enumerate([(0, 1.6), (1, 0.4)] + [(0, 1.6)] * (self.found_runs - 1)):
                inst["results"] += 1
                r = {"id": str(uuid.uuid5(uuid.NAMESPACE_DNS, "apc2-result-%d-%d" % (n, run))), "instrument": inst["id"],
                     "type": kind, "operator": ("Li", "Wang")[kind], "drift": drift, "oneway": kind == 1 and inst["oneway"],
                     "time": now + timedelta(days=n, hours=run), "temperature": 20.0 + kind, "humidity": 45.0 + n}
                r["passed"] = result_passed(inst, r)
                self.results.append(r)
        self.breather = []
        for n in range(2):
            ins = [round(1.0 + 0.01 * k + 0.1 * n, 3) for k in range(5)]
            outs = [round(-1.0 - 0.01 * k - 0.1 * n, 3) for k in range(5)]
            self.breather.append({
                "Guid": str(uuid.uuid5(uuid.NAMESPACE_DNS, "apc2-breather-%d" % n)), "Model": "BV-%d" % (n + 1),
                "Name": "Valve %d" % (n + 1), "Sn": "BV%04d" % (n + 1), "Ope": "Li", "TestNotes": "", "type": "PV",
                "StartTime": (now + timedelta(days=n)).strftime("%Y-%m-%d %H:%M:%S"), "ValveType": 2, "UnitName": "(kPa)",
                "InPointArray": {"values": ins}, "OutPointArray": {"values": outs},
                "AverageIn": round(sum(ins) / len(ins), 4), "AverageOut": round(sum(outs) / len(outs), 4),
                "TargetIn": 1.0, "TargetOut": -1.0,
                "ErrorIn": round(sum(ins) / len(ins) - 1.0, 4), "ErrorOut": round(sum(outs) / len(outs) + 1.0, 4),
                "ToleranceIn": 0.5, "ToleranceOut": 0.5, "_thumb": tiny_png(64 + 64 * n)})

    # ---- physics -------------------------------------------------------------------------
    def pressure(self):
        return self.lag.value()

    def set_mode(self, mode):
        self.mode = mode
        if mode == "CONTROL":
            self.lag.move_to(self.setpoint_pa)
        elif mode in ("VENT", "EXHAUST"):
            self.lag.move_to(0.0)
        else:
            self.lag.hold()

    def stable(self):
        return abs(self.pressure() - self.lag.target) <= STABLE_BAND * self.range_pa

    def unit(self):
        return self.modules[1][3]

    def factor(self):
        return PRESSURE_UNITS[self.unit()][1]

    def battery_capacity(self):
        return max(0.0, 86.0 - (time.monotonic() - self.powered_at) / 3600.0)

    # ---- protocol --------------------------------------------------------------------------
    def answer(self, line):
        replies = [self.dispatch(part.strip()) for part in line.split(";")] if "?" in line else [self.dispatch(line)]
        replies = [r for r in replies if r is not None]
        return ";".join(replies) if replies else None

    def dispatch(self, line):
        header, _, arg = line.partition(" ")
        arg = arg.strip()
        h = header.upper().lstrip(":")
        query = h.endswith("?")
        h = h.rstrip("?")
        args = split_args(arg) if arg else []

        if h == "*CLS":
            self.errors.clear()
            return None
        if h == "SYST:ERR" or h == "SYSTEM:ERROR":
            return self.next_error()
        # identity
        if h == "DIAGNOSTIC:VERSION" and query:
            return self.version
        if h == "DIAGNOSTIC:MODEL" and query:
            return self.model
        if h in ("DIAGNOSTIC:MODEL0", "DIAGNOSTIC:MODEL1"):
            if query:
                return self.model_types.get(h[-1], "")
            self.model_types[h[-1]] = args[0] if args else ""
            return None
        if h == "DIAGNOSTIC:IDN":
            if query:
                return self.serial
            if not arg or len(arg) > 20 or not arg.isalnum():
                return self.error(-224)
            self.serial = arg
            return None
        # pressure controller
        if h == "PRESSURE1" and query:
            return "%s,%d" % (fmt(self.pressure() / self.factor()), self.unit())
        if h == "PRESSURE:TARGET":
            if query:
                return "%s,%d" % (fmt(self.setpoint_pa / self.factor()), self.unit())
            value = self.number(args[0]) if args else None
            if value is None:
                return self.error(-109)
            unit = self.unit()
            if len(args) > 1 and args[1].isdigit():
                unit = int(args[1])
                if unit not in PRESSURE_UNITS:
                    return self.error(-224)
            pa = value * PRESSURE_UNITS[unit][1]
            if not (self.modules[1][1] <= pa <= self.modules[1][2]):
                return self.error(-222)
            self.setpoint_pa = pa
            if self.mode == "CONTROL":
                self.lag.move_to(pa)
            return None
        if h.startswith("PRESSURE:MODULE") and h.endswith(":STABLE") and query:
            return "1" if self.stable() else "0"
        if h == "PRESSURE:MODE":
            if query:
                return self.mode
            if arg.upper() not in MODES:
                return self.error(-224)
            self.set_mode(arg.upper())
            return None
        if h == "PRESSURE:SLEWRATE":
            if query:
                return "%s,%d" % (fmt(self.slew), self.unit())
            value = self.number(arg)
            if value is None or value <= 0:
                return self.error(-222)
            self.slew = value
            return None
        if h == "PRESSURE:PVENT":
            if query:
                return "%s,%d" % (fmt(self.vent_pa / self.factor()), self.unit())
            value = self.number(arg)
            if value is None or not 0 <= value * self.factor() <= self.range_pa:
                return self.error(-222)
            self.vent_pa = value * self.factor()
            return None
        # pressure modules
        if h.startswith("PRESSURE:MODULE"):
            rest = h[len("PRESSURE:MODULE"):]
            n_text, _, what = rest.partition(":")
            n = int(n_text) if n_text.isdigit() else 1
            if what == "ONLINE" and query:
                if n == 0:
                    return ",".join("1" if self.modules[k][0] else "0" for k in sorted(self.modules))
                return "1" if n in self.modules and self.modules[n][0] else "0"
            if n not in self.modules:
                return self.error(-224)
            module = self.modules[n]
            if not module[0]:
                return self.error(-241)
            if what == "UNIT":
                if query:
                    return str(module[3])
                unit = int(arg) if arg.isdigit() else UNIT_BY_NAME.get(arg.upper())
                if unit not in PRESSURE_UNITS:
                    return self.error(-224)
                module[3] = unit
                return None
            if what == "RANGE" and query:
                name, factor = PRESSURE_UNITS[module[3]]
                return "%s(gauge), %s, %s" % (name, fmt(module[1] / factor), fmt(module[2] / factor))
            if what == "PTYPE" and query:
                return "g"
            return self.error(-113)
        # electrical measure and source
        if h == "ELECTRICITY:MEASURE" and query:
            if self.measure_function == 4:
                return "4,%d" % (1 if self.pressure() > 100e3 else 0)
            return "%d,%s,%d" % (self.measure_function, fmt(self.measure_ma), MA if self.measure_function == 1 else V)
        if h == "ELECTRICITY:MEASURE:SWITCH:ACTIONS" and query:
            return "100.0 1133"
        if h == "ELECTRICITY:MEASURE:FUNCTION":
            if query:
                return "%d" % self.measure_function if self.measure_function not in (1, 4) else "%d,%d" % (self.measure_function, self.measure_param)
            code = int(args[0]) if args and args[0].isdigit() else 0
            if not 1 <= code <= 6:
                return self.error(-224)
            self.measure_function = code
            self.measure_param = int(args[1]) if len(args) > 1 and args[1].isdigit() else 0
            return None
        if h == "ELECTRICITY:SOURCE:FUNCTION":
            if query:
                return "%d,%d" % (self.source_function, self.source_param) if self.source_function == 1 else str(self.source_function)
            code = int(args[0]) if args and args[0].isdigit() else 0
            if code not in SOURCE_RANGE:
                return self.error(-224)
            self.source_function = code
            self.source_param = int(args[1]) if len(args) > 1 and args[1].isdigit() else 0
            low, high, _ = SOURCE_RANGE[code]
            self.source_target = min(max(self.source_target, low), high)
            return None
        if h == "ELECTRICITY:SOURCE:TARGET":
            low, high, unit = SOURCE_RANGE[self.source_function]
            if query:
                return "%s,%d" % (fmt(self.source_target), unit)
            value = self.number(arg)
            if value is None or not low <= value <= high:
                return self.error(-222)
            self.source_target = value
            return None
        if h == "ELECTRICITY:SOURCE:SLOPE":
            if query:
                return ",".join(fmt(v) if i < 2 else str(v) for i, v in enumerate(self.ramp))
            if len(args) != 8:
                return self.error(-109)
            try:
                down, up = float(args[0]), float(args[1])
                rest = [int(a) for a in args[2:]]
            except ValueError:
                return self.error(-224)
            low, high, _ = SOURCE_RANGE[self.source_function]
            if not (low <= down < up <= high) or min(rest[1:]) < 0:
                return self.error(-222)
            self.ramp = [down, up] + rest
            return None
        if h == "ELECTRICITY:SOURCE:ENABLE":
            if query:
                return str(self.source_enable)
            if arg not in ("0", "1", "2"):
                return self.error(-224)
            self.source_enable = int(arg)
            return None
        # calibration: barometric sensor
        if h == "CALIBRATION:BAROSENSOR:OFFSET":
            if query:
                return "%s,%d,%d,%d" % (fmt(self.baro_offset), *self.baro_date)
            if len(args) != 4:
                return self.error(-109)
            value = self.number(args[0])
            try:
                date = datetime(int(args[1]), int(args[2]), int(args[3]))
            except ValueError:
                return self.error(-224)
            if value is None or abs(value) > 5000:
                return self.error(-222)
            self.baro_offset, self.baro_date = value, (date.year, date.month, date.day)
            return None
        if h == "CALIBRATION:BAROSENSOR:PRESETOFFSET":
            self.baro_offset, self.baro_date = 0.0, (2026, 1, 1)
            return None
        if h == "CALIBRATION:BAROSENSOR:RAW" and query:
            return "%s,%d" % (fmt(self.atmos_pa / 1e3 - self.baro_offset / 1e3), 1133)
        # diagnostics
        if h == "DIAGNOSTIC:BATTERY:VOLTAGE" and query:
            cap = self.battery_capacity()
            volts = 6.4 + 2.0 * cap / 100.0
            return "2,%d,%s,%s,%s" % (1 if cap > 20 else 0, fmt(round(volts, 3)), fmt(0.35), fmt(round(cap, 2)))
        if h == "DIAGNOSTIC:CONTROLLER:TEST":
            if len(args) != 2 or not args[0].isdigit() or args[1] not in ("0", "1", "3", "4"):
                return self.error(-224)
            kind = int(args[0])
            if kind > 3:
                return self.error(-224)
            if args[1] == "1":
                self.checks[kind] = time.monotonic()
                return None
            if args[1] == "0":
                self.checks.pop(kind, None)
                return None
            started = self.checks.get(kind)
            state = 0 if started is None else (1 if time.monotonic() - started < 0.2 else 2)
            if args[1] == "3":
                return str(state)
            return "0" if state == 2 or started is None else "1"
        # system
        if h == "SYSTEM:DATE":
            if query:
                return self.now().strftime("%Y-%m-%d")
            return self.set_clock(args, scpi.DATE_FIELDS)
        if h == "SYSTEM:TIME":
            if query:
                return self.now().strftime("%H:%M:%S")
            return self.set_clock(args, scpi.TIME_FIELDS)
        if h == "SYSTEM:DATE:FORMAT":
            if query:
                return str(self.date_format)
            if arg not in ("1", "2", "3"):
                return self.error(-224)
            self.date_format = int(arg)
            return None
        if h == "SYSTEM:DATE:SEPARATOR":
            if query:
                return str(self.date_separator)
            if arg not in ("1", "2"):
                return self.error(-224)
            self.date_separator = int(arg)
            return None
        if h == "SYSTEM:TIME:FORMAT":
            if query:
                return "%d,%d" % (self.time_24h, self.utc)
            try:
                fmt24, utc = (int(a) for a in args)
            except ValueError:
                return self.error(-224)
            if fmt24 not in (0, 1) or not -12 <= utc <= 14:
                return self.error(-222)
            self.time_24h, self.utc = fmt24, utc
            return None
        if h == "SYSTEM:WLAN:DHCP":
            if query:
                return str(self.wlan_dhcp)
            if arg not in ("0", "1"):
                return self.error(-224)
            self.wlan_dhcp = int(arg)
            return None
        # tasks
        if h == "TASK:FOLDER:COUNT" and query:
            return str(len(self.folders))
        if h == "TASK:FOLDER:CATALOG" and query:
            offset, count = (int(args[0]), int(args[1])) if len(args) >= 2 else (0, len(self.folders))
            parent = guid(args[2]) if len(args) > 2 else "00000000-0000-0000-0000-000000000000"
            folders = [f for f in self.folders if f["parent"] == parent]
            return b64_list(group_message(f) for f in folders[offset:offset + count])
        if h == "TASK:RESULT:COUNT" and query:
            return str(len(self.results))
        if h == "TASK:QUERY:RESULT" and query:
            if len(args) < 3:
                return self.error(-109)
            cond = args[0].split(",") if args[0] else []
            found = self.results
            for key, value in zip(cond[0::2], cond[1::2]):
                if key == "4":
                    continue  # the total the caller pages through (006's QueryType.TotalCount): no filter
                field = {"0": "id", "1": "instrument", "2": "operator"}.get(key)
                if field is None:
                    return self.error(-224)
                found = [r for r in found if str(r[field]).lower() == value.lower()]
            index, count = int(args[1]), min(int(args[2]), 10)
            return b64_list(result_header_fields(r) for r in found[index:index + count])
        if h == "TASK:RESULT" and query:
            found = [r for r in self.results if r["id"] == guid(arg)]
            if not found:
                return self.error(-224)
            inst = next(i for i in self.instruments if i["id"] == found[0]["instrument"])
            return base64.b64encode(result_message(found[0], inst, self)).decode("ascii")
        if h == "TASK:INSTRUMENT" and query:
            found = [i for i in self.instruments if i["id"] == guid(arg)]
            if not found:
                return self.error(-224)
            return base64.b64encode(instrument_message(found[0])).decode("ascii")
        if h == "TASK:DELETE":
            if len(args) != 2 or args[0].upper() not in ("TASK", "RESULT"):
                return self.error(-224)
            if args[0].upper() == "RESULT":
                before = len(self.results)
                for r in [r for r in self.results if r["id"] == guid(args[1])]:
                    self.results.remove(r)
                    for inst in self.instruments:
                        if inst["id"] == r["instrument"]:
                            inst["results"] -= 1
                return str(before - len(self.results))
            before = len(self.instruments)
            self.instruments = [i for i in self.instruments if i["id"] != guid(args[1])]
            self.results = [r for r in self.results if r["instrument"] != guid(args[1])]
            return str(before - len(self.instruments))
        # data manager (breather valve records)
        if h.startswith("DATAMANAGER:"):
            what = h[len("DATAMANAGER:"):]
            if not args or args[0].upper() != "BREATHERVALVEDATA":
                return self.error(-224)
            if what == "COUNT" and query:
                return str(len(self.breather))
            if what == "INFO" and query:
                start = int(args[1]) if len(args) > 1 else 0
                count = int(args[2]) if len(args) > 2 else len(self.breather)
                if not 0 <= start < len(self.breather):
                    return self.error(-222)
                records = [{k: v for k, v in b.items() if not k.startswith("_")} for b in self.breather[start:start + count]]
                return json.dumps(records[0] if count == 1 else records)
            # DEL <type>,<guid>; LENGth? / DATa? <type>,<content>,<guid>[,<start>,<length>]
            key = args[1] if what == "DEL" and len(args) > 1 else args[2] if len(args) > 2 else ""
            record = next((b for b in self.breather if b["Guid"] == guid(key)), None)
            if record is None:
                return self.error(-224)
            if what == "DEL" and not query:
                self.breather.remove(record)
                return None
            if what == "LENGTH" and query:
                return str(len(record["_thumb"]))
            if what == "DATA" and query and len(args) == 5:
                start, length = int(args[3]), int(args[4])
                return base64.b64encode(record["_thumb"][start:start + length]).decode("ascii")
            return self.error(-113)
        return self.error(-113)

    # ---- control board (CPPI) --------------------------------------------------------------
    def board_frame(self, address, instruction, payload):
        with self.lock:
            return self.board(instruction, payload)

    def board(self, instruction, data):
        """Payload of the reply to one board instruction (floats big-endian), None for an unknown one."""
        if instruction == 0x01F4 and data:  # set control mode
            mode = {0: "MEASURE", 1: "CONTROL", 2: "VENT"}.get(data[0])
            if mode is None:
                return b"\x01"
            self.set_mode(mode)
            return b"\x00"
        if instruction == 0x01F5:
            return bytes([BOARD_MODE[self.mode]])
        if instruction == 0x01F6 and len(data) == 4:  # set target, kPa
            pa = struct.unpack(">f", data)[0] * 1e3
            if not self.modules[1][1] <= pa <= self.modules[1][2]:
                return b"\x01"
            self.setpoint_pa = pa
            if self.mode == "CONTROL":
                self.lag.move_to(pa)
            return b"\x00"
        if instruction == 0x01F7:
            return struct.pack(">f", self.setpoint_pa / 1e3)
        if instruction == 0x0205 and data:  # control data
            p = self.pressure() / 1e3
            f = lambda v: struct.pack(">f", v)
            block = (bytes([0, BOARD_MODE[self.mode], 0]) + f(p) + bytes([0]) + f(p) + f(self.setpoint_pa / 1e3)
                     + f(p) + f(0.0) + f(0.0) + f(0.0) + f(self.atmos_pa / 1e3) + bytes([0, 1]) + f(50.0)
                     + bytes([1 if self.mode == "CONTROL" else 0, 0]) + bytes([0, 0]) + f(0.0) + bytes(6))
            if data[0] == 2:  # power rails
                block += f(24.0) + f(12.0) + f(7.0) + f(7.0) + f(7.0) + f(3.3) + f(-3.3)
            elif data[0] == 3:  # temperatures (C): pump, BMP280, MCU, AD
                block += f(35.0) + f(30.0) + f(40.0) + f(45.0)
            # the mode's extra data: integral and two controller terms (CONTROL), vent flag (VENT)
            block += f(0.5) + f(1.0) + f(2.0) if self.mode == "CONTROL" else bytes([1]) + bytes(11)
            return block
        return None
