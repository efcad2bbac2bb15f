"""Stored tasks and results and the temperature controller's data logger, shared by the temperature families
(atc.py, pcb.py; rtc and utc through pcb): part of the instrument simulator, the stand-in for the instruments.

- Store: records (protobuf bytes as the library sent them) by their Guid; the results' search (TASK:RESult:SEARch)
  filters them by the JSON condition the library sends (DIResultSearchCandition), reading the result header fields
  from the protobuf: 2 Id, 3 IsPassed, 4 ResultType, 5 Operator, 6 ExecuteDateTime, 10 TaskName, 11 DUTName,
  12 Category, 13 DUTSN (the same numbers in the ATC's and the PCB family's DIResult).
- Seeded results (option results=<n> of the families): n executed calibrations run against the block's first-order
  lag, alternately a bimetallic thermometer (process points up and down, read after a dwell of six time constants)
  and a temperature switch (its contact's action values on slow ramps); their pass/fail follows from the DUT's
  tolerance; the standard is the instrument itself (model, serial, range).
- DataLogger: the controller records its control curve each time a set-point is given ("CONTrolcurve" records:
  JSON of Guid, Name, StartTime, Operator, Note, DataFilePath, DataImagePath); the data file (tab-separated time,
  set-point, temperature) and the curve's image (PNG) are computed from the first-order lag of that run.
- Records: what atc and pcb hold and answer alike on top of these: the stores, the seeded results, the data logger,
  the application version (SYSTem:VERSion? "APPLication") and the results' search.
Replies: README.md beside simulator.py ("PCB, RTC, UTC", "ATC").
"""
import json
import math
import struct
import uuid
import zlib
from datetime import datetime, timedelta

import wire
from wire import guid_text, pb_bytes, pb_datetime, pb_double, pb_fields, pb_guid, pb_single, pb_string, pb_varint

EPOCH = datetime(1970, 1, 1)
# protobuf-net bcl.DateTime scales: days, hours, minutes, seconds, milliseconds, ticks (MINMAX 15).
SCALES = {0: timedelta(days=1), 1: timedelta(hours=1), 2: timedelta(minutes=1), 3: timedelta(seconds=1),
          4: timedelta(milliseconds=1), 5: timedelta(microseconds=0.1)}


def first(fields, number, default=None):
    values = fields.get(number)
    return values[0] if values else default


def zigzag(n):
    return (n >> 1) ^ -(n & 1)


def bcl_datetime(message):
    """The DateTime of a protobuf-net bcl.DateTime message (fields 1 value, 2 scale)."""
    f = pb_fields(message)
    value, scale = zigzag(first(f, 1, 0)), first(f, 2, 0)
    if scale == 15:
        return datetime.min if value < 0 else datetime.max
    return EPOCH + SCALES.get(scale, SCALES[0]) * value


def text(fields, number):
    return bytes(first(fields, number, b"")).decode("utf-8", "replace")


def result_header(record):
    f = pb_fields(record)
    return {"id": guid_text(first(f, 2, b"")), "passed": bool(first(f, 3, 0)), "type": first(f, 4, 0),
            "operator": text(f, 5), "executed": bcl_datetime(first(f, 6, b"")), "task": text(f, 10),
            "dut": text(f, 11), "category": first(f, 12, 0), "sn": text(f, 13)}


def json_time(value):
    """A JSON date of Json.NET ("2024-05-01T10:00:00[.fffffff]", no zone) as a datetime; None stays None."""
    if value is None:
        return None
    whole, _, fraction = value[:27].partition(".")
    return datetime.strptime(whole[:19], "%Y-%m-%dT%H:%M:%S") + timedelta(microseconds=int((fraction[:6] or "0").ljust(6, "0")))


def condition_args(arg):
    """The JSON condition of a SEARch query and the numbers after it: '"{...}",start,count' -> (dict, [start, count])."""
    begin, end = arg.find("{"), arg.rfind("}")
    if begin < 0 or end < begin:
        raise ValueError(arg)
    condition = json.loads(arg[begin:end + 1])
    rest = [p.strip() for p in arg[end + 1:].strip().strip('"').split(",") if p.strip()]
    return condition, [int(p) for p in rest]


def contains(value, wanted):
    return not wanted or wanted.lower() in value.lower()


def result_matches(h, c):
    """A result against DIResultSearchCandition: null fields leave their condition out; the executed range is
    exclusive at its start and inclusive at its end; the categories are a list (empty: all)."""
    start, end = json_time(c.get("ExecutedStartTime")), json_time(c.get("ExecutedEndTime"))
    return (contains(h["dut"], c.get("DeviceName")) and contains(h["sn"], c.get("DeviceSN"))
            and contains(h["task"], c.get("TestName")) and contains(h["operator"], c.get("Operator"))
            and (not c.get("DeviceCategory") or h["category"] in c["DeviceCategory"])
            and (c.get("ResultType") is None or h["type"] == c["ResultType"])
            and (c.get("IsPassed") is None or h["passed"] == c["IsPassed"])
            and (start is None or h["executed"] > start) and (end is None or h["executed"] <= end))


# The unit names of the data logger's files (Selbera.Domain's TemperatureUnit ids).
UNIT_NAMES = {1000: "K", 1001: "C", 1002: "F"}


class Store:
    """Records by Guid, in the order they were added (the same Id replaces its record)."""

    def __init__(self, id_field):
        self.id_field = id_field
        self.items = []

    def add(self, record):
        guid = guid_text(first(pb_fields(record), self.id_field, b""))
        self.items = [r for r in self.items if r[0] != guid] + [(guid, record)]

    def records(self):
        return [r for _, r in self.items]

    def find(self, guid):
        guid = guid.strip().strip('"').lower()
        return next((r for g, r in self.items if g == guid), None)

    def delete(self, which):
        """"ALL" or a quoted, comma-separated list of Guids; False for anything else."""
        which = which.strip()
        if which.upper() == "ALL":
            self.items = []
            return True
        if not which.startswith('"'):
            return False
        guids = {g.strip().lower() for g in which.strip('"').split(",")}
        self.items = [r for r in self.items if r[0] not in guids]
        return True

    def search(self, condition):
        """The results that match, the latest execution first; LatestCount > 0 keeps that many."""
        found = [(result_header(r), r) for r in self.records()]
        found = [(h, r) for h, r in found if result_matches(h, condition)]
        found.sort(key=lambda hr: hr[0]["executed"], reverse=True)
        latest = condition.get("LatestCount") or -1
        return [r for _, r in (found[:latest] if latest > 0 else found)]


# ---- results to start with (option results=<n>) -------------------------------------------------------------
# Numbers of Selbera.Comm.Devices.PCB.Task.Types (the ATC's DIResult and DITask use the same).
BIMETALLIC, SWITCH = 8, 5
UP, DOWN = 0, 1
OPEN, CLOSED = 0, 1
RELATIVETOSPAN, ABSOLUTE = 0, 2
DWELL_TAUS = 6          # a process point is read after six time constants of the block
SWITCH_TAU = 4.0        # the switch's bulb lags the block by this time constant (s)
SLEW = 0.05             # the contact test's ramp, degC/s
SAMPLE = 0.5            # the reference is read every SAMPLE seconds


def pb_bool(field, value):
    return pb_varint(field, 1 if value else 0)


def celsius_unit():
    """DIUnit of degC (Selbera.Domain's unit id 1001; DIUnitType.Temperature)."""
    return (pb_varint(1, 1001) + pb_string(2, "\u00b0C") + pb_string(3, "C") + pb_string(4, "\u00b0C") + pb_varint(5, 2)
            + pb_varint(7, 1001) + pb_double(8, 1.0))


def temperature_range(low, high, decimals):
    """DIRange (IOType.Temperature) in degC."""
    return (pb_varint(1, 20) + pb_double(2, 10.0 ** -decimals) + pb_varint(3, 4) + pb_varint(4, decimals) + pb_double(5, low)
            + pb_double(6, high) + pb_bytes(7, celsius_unit()))


def process_point(set_c, reference, indication, direction):
    """DIPoint > DIResultPoint (500) > DIProcessResultPoint (601), the subtype's field first as protobuf-net wants it:
    one reading, two decimals."""
    process = (pb_varint(1, 1) + pb_double(2, reference) + pb_varint(3, 2) + pb_double(4, indication) + pb_varint(5, 2)
               + pb_double(10, reference) + pb_varint(11, 2) + pb_double(12, indication) + pb_varint(13, 2))
    return (pb_bytes(500, pb_bytes(601, process) + pb_varint(2, direction)) + pb_double(1, set_c) + pb_varint(2, 1)
            + pb_guid(3, str(uuid.uuid4())) + pb_bool(4, True))


def contact_point(set_c, repeat, state, value):
    """DIPoint > DIResultPoint (500) > DIContactResultPoint (602), two decimals."""
    return (pb_bytes(500, pb_bytes(602, pb_varint(1, state) + pb_double(2, value) + pb_varint(3, 2))
                       + pb_varint(1, repeat) + pb_varint(2, UP if state == CLOSED else DOWN))
            + pb_double(1, set_c) + pb_varint(2, 1) + pb_guid(3, str(uuid.uuid4())) + pb_bool(4, True))


def run_process(points, gain, hysteresis, tau, ambient_c):
    """The block steps through the points up, then down; the reference reads it after DWELL_TAUS time constants;
    the thermometer shows the reference with its gain error, and on the way down with its hysteresis.
    Returns [(set, reference, indication, direction)]."""
    out, block = [], ambient_c
    for direction, series in ((UP, points), (DOWN, points[::-1])):
        for set_c in series:
            block = set_c + (block - set_c) * math.exp(-DWELL_TAUS)
            shown = block * (1 + gain) + (hysteresis if direction == DOWN else 0.0)
            out.append((set_c, round(block, 2), round(shown, 2), direction))
    return out


def run_contact(set_c, trip_up, trip_down, tau, repeats):
    """Slow ramps through the switch's set-point: the block follows the ramp with its lag (tau), the switch's bulb
    follows the block (SWITCH_TAU); the reference reading of the sample at which the contact closes (rising past
    trip_up) and opens (falling past trip_down) is its action value. Each repeat starts half a sample later.
    Returns [(repeat, state, action value)]."""
    out = []
    for repeat in range(repeats):
        ramp_from = set_c - 5.0 - SLEW * SAMPLE * repeat / 2
        block = bulb = ramp_from
        t = 0.0
        for state, step, trip in ((CLOSED, SLEW, trip_up), (OPEN, -SLEW, trip_down)):
            target = block
            while True:
                t += SAMPLE
                target += step * SAMPLE
                block = target + (block - target) * math.exp(-SAMPLE / tau)
                bulb = block + (bulb - block) * math.exp(-SAMPLE / SWITCH_TAU)
                if (bulb >= trip) if state == CLOSED else (bulb <= trip):
                    out.append((repeat, state, round(block, 2)))
                    break
    return out


def seeded_results(count, model, serial, range_c, tau, ambient_c, now):
    """count results (protobuf DIResult), one an hour, the last an hour before now: even ones a bimetallic
    thermometer (0..100 degC, accuracy 1 % of span; its gain error grows with the index, so later ones fail), odd
    ones a temperature switch (set-point 80 degC, set-point tolerance 1 degC, dead band 0.5..2.5 degC; its trip
    points drift with the index)."""
    standard = (pb_string(1, model) + pb_string(2, serial) + pb_string(3, "(%g~%g)\u00b0C" % range_c)
                + pb_string(4, (now - timedelta(days=30)).strftime("%Y-%m-%d")) + pb_string(5, (now + timedelta(days=335)).strftime("%Y-%m-%d")))
    results = []
    for i in range(count):
        executed = now - timedelta(hours=count - i)
        k = i // 2 + 1
        if i % 2 == 0:
            category, name, low, high, accuracy = BIMETALLIC, "TI-%d" % (i + 1), 0.0, 100.0, 1.0
            rows = run_process([20.0, 50.0, 80.0], 0.004 * k, 0.3, tau, ambient_c)
            worst = max(abs(shown - ref) for _, ref, shown, _ in rows) / (high - low) * 100
            passed = worst <= accuracy
            kind = (pb_varint(1, 0) + pb_double(2, float("nan")) + pb_double(3, float("nan")) + pb_double(4, 1.0))
            errors = pb_varint(2, 0) + pb_bytes(5, pb_double(1, accuracy) + pb_varint(8, 2)) + pb_varint(6, RELATIVETOSPAN)
            data = pb_bytes(1, b"".join(pb_bytes(1, process_point(*r)) for r in rows))
            settings = pb_bytes(1, pb_varint(1, 0) + pb_varint(2, 1) + pb_varint(4, 1)) + pb_bool(4, True)
        else:
            category, name, low, high, accuracy = SWITCH, "TS-%d" % (i + 1), 0.0, 150.0, None
            set_c, tolerance, band = 80.0, 1.0, (0.5, 2.5)
            trip_up = set_c + 0.1 + 0.8 * (k - 1)
            trip_down = trip_up - 0.8
            actions = run_contact(set_c, trip_up, trip_down, tau, 3)
            closed = [v for _, s, v in actions if s == CLOSED]
            opened = [v for _, s, v in actions if s == OPEN]
            passed = (max(abs(v - set_c) for _, _, v in actions) <= tolerance
                      and all(band[0] <= c - o <= band[1] for c, o in zip(closed, opened)))
            kind = (pb_varint(1, 0) + pb_double(2, set_c) + pb_double(3, band[1]) + pb_double(4, band[0])
                    + pb_double(5, set_c - 10) + pb_double(6, set_c + 10) + pb_varint(7, 0) + pb_double(8, tolerance))
            errors = pb_varint(2, 0) + pb_bytes(5, pb_double(4, tolerance) + pb_double(5, band[0]) + pb_double(6, band[1])) + pb_varint(6, ABSOLUTE)
            data = pb_bytes(2, b"".join(pb_bytes(1, contact_point(set_c, *a)) for a in actions))
            settings = (pb_bytes(2, pb_single(1, SLEW * 60) + pb_single(2, set_c - 10) + pb_single(3, set_c + 10))
                        + pb_bool(5, True))
        result_id, task_id, dut_id = str(uuid.uuid4()), str(uuid.uuid4()), str(uuid.uuid4())
        sn = "%s-%04d" % (name.split("-")[0], i + 1)
        dut = (pb_bytes(102 if category == BIMETALLIC else 108, kind) + pb_guid(1, dut_id) + pb_string(2, name) + pb_string(3, sn) + pb_string(4, "Lab") + pb_string(5, "Telveria")
               + pb_varint(7, category) + pb_bytes(8, temperature_range(low, high, 1)) + pb_bytes(9, temperature_range(low, high, 1))
               + (pb_string(11, "%g" % accuracy) if accuracy is not None else b"") + pb_bytes(12, errors)
               + pb_datetime(13, executed - timedelta(days=1)) + pb_datetime(14, executed - timedelta(days=1))
               + pb_bool(15, True) + pb_varint(16, 0) + pb_double(17, 1.0))
        test_info = (settings + pb_string(11, "Operator") + pb_datetime(12, executed) + pb_single(13, ambient_c)
                     + pb_varint(14, 1001))
        task = (pb_guid(1, task_id) + pb_string(4, "Task %d" % (i + 1)) + pb_datetime(6, executed - timedelta(days=1))
                + pb_datetime(7, executed - timedelta(days=1)) + pb_bool(8, True) + pb_string(9, name) + pb_string(10, sn)
                + pb_string(11, dut_id) + pb_varint(12, category) + pb_bytes(20, test_info))
        results.append(pb_varint(1, 1) + pb_guid(2, result_id) + pb_bool(3, passed) + pb_string(5, "Operator")
                       + pb_datetime(6, executed) + pb_guid(7, task_id) + pb_guid(8, dut_id) + pb_guid(9, str(uuid.uuid4()))
                       + pb_string(10, "Task %d" % (i + 1)) + pb_string(11, name) + pb_varint(12, category) + pb_string(13, sn)
                       + pb_bytes(20, task) + pb_bytes(30, data) + pb_bytes(40, standard) + pb_bytes(50, dut))
    return results


# ---- the data logger ----------------------------------------------------------------------------------
APP = "CONTROLCURVE"
SAMPLES = 50


class Curve:
    def __init__(self, number, start, from_c, to_c, tau, unit_name, convert):
        self.guid = str(uuid.uuid4())
        self.number = number
        self.start = start
        self.from_c, self.to_c, self.tau = from_c, to_c, tau
        self.unit_name, self.convert = unit_name, convert

    def info(self):
        return {"Guid": self.guid, "Name": "Curve %d" % self.number, "StartTime": self.start.strftime("%Y-%m-%dT%H:%M:%S"),
                "Operator": "", "Note": "%s -> %s %s" % (round(self.convert(self.from_c), 3), round(self.convert(self.to_c), 3), self.unit_name),
                "DataFilePath": "/curve/%s.txt" % self.guid, "DataImagePath": "/curve/%s.png" % self.guid}

    def points(self, now):
        """(seconds, set-point, temperature) from the start over five time constants (up to now while it runs)."""
        span = min(5 * self.tau, max((now - self.start).total_seconds(), 0.0))
        out = []
        for i in range(SAMPLES + 1):
            t = span * i / SAMPLES
            c = self.to_c + (self.from_c - self.to_c) * math.exp(-t / self.tau)
            out.append((t, self.convert(self.to_c), self.convert(c)))
        return out

    def data_file(self, now):
        lines = ["Time(s)\tSetPoint(%s)\tTemperature(%s)\t" % (self.unit_name, self.unit_name)]
        lines += ["%.3f\t%.4f\t%.4f\t" % p for p in self.points(now)]
        return ("\r\n".join(lines) + "\r\n").encode("utf-8")

    def image(self, now):
        points = self.points(now)
        return png_plot([p[2] for p in points], [p[1] for p in points])


class DataLogger:
    """The controller's curves: one a set-point change, from the block temperature of that moment."""

    def __init__(self):
        self.curves = []
        self.counter = 0

    def record(self, start, from_c, to_c, tau, unit_name="C", convert=lambda c: c):
        self.counter += 1
        self.curves.append(Curve(self.counter, start, from_c, to_c, tau, unit_name, convert))

    def file(self, path, now):
        for c in self.curves:
            info = c.info()
            if path == info["DataFilePath"]:
                return c.data_file(now)
            if path == info["DataImagePath"]:
                return c.image(now)
        return None

    def commands(self, instrument, match, query, arg, now):
        """APPLication:DATas:... ; False when the header is not the data logger's (the caller goes on)."""
        if match("APPLication", "DATas", "COUNt") and query:
            return str(len(self.curves)) if arg.strip().upper() == APP else instrument.error(-224)
        if match("APPLication", "DATas", "DATa") and query:
            app, _, index = arg.partition(",")
            i = instrument.integer(index)
            if app.strip().upper() != APP or i is None or not 0 <= i < len(self.curves):
                return instrument.error(-222)
            return json.dumps(self.curves[i].info())
        if match("APPLication", "DATas", "DELete") and not query:
            app, _, guid = arg.partition(",")
            guid = guid.strip().strip('"').lower()
            if app.strip().upper() != APP or not any(c.guid == guid for c in self.curves):
                return instrument.error(-224)
            self.curves = [c for c in self.curves if c.guid != guid]
            return None
        if match("APPLication", "DATas", "DIAGnosis", "RESult", "LENGth") and query:
            data = self.file(arg.strip().strip('"'), now)
            return instrument.error(-256) if data is None else str(len(data))
        if match("APPLication", "DATas", "DIAGnosis", "RESult", "DATa") and query:
            path, _, rest = arg.rpartition('"')
            numbers = [instrument.integer(v) for v in rest.split(",") if v.strip()]
            data = self.file(path.strip().strip('"'), now)
            if data is None:
                return instrument.error(-256)
            if len(numbers) != 2 or None in numbers:
                return instrument.error(-109)
            return wire.record(data[numbers[0]:numbers[0] + numbers[1]])
        return False


class Records:
    """Mixin of the SCPI temperature families (atc.py, pcb.py): the stored tasks and results (the seeded ones first),
    the data logger and the application version, set up by init_records; record_commands answers the commands they
    share (False for another header); the family gives found_catalog(records, numbers), the reply to
    TASK:RESult:SEARch:CATalog?."""

    def init_records(self, options, range_c, tau, ambient_c):
        self.tasks = Store(1)
        self.results = Store(2)
        self.logger = DataLogger()
        for record in seeded_results(int(options.get("results", "0")), self.model, self.serial, range_c, tau, ambient_c, self.now()):
            self.results.add(record)
        self.app_version = options.get("app_version", "1.0.0.18")

    def record_commands(self, match, query, arg):
        if match("TASK", "RESult", "SEARch", "COUNt") and query:
            return self.search(arg, counting=True)
        if match("TASK", "RESult", "SEARch", "CATalog") and query:
            return self.search(arg, counting=False)
        if match("SYSTem", "VERSion") and query and arg.strip('"').upper().startswith("APPL"):
            return "APPLication:V" + self.app_version
        return self.logger.commands(self, match, query, arg, self.now())

    def search(self, arg, counting):
        """TASK:RESult:SEARch:COUNt? "<json>" / :CATalog? "<json>",<start>,<count>: the results the condition keeps."""
        try:
            condition, numbers = condition_args(arg)
        except ValueError:
            return self.error(-224)
        found = self.results.search(condition)
        return str(len(found)) if counting else self.found_catalog(found, numbers)


def png_plot(values, reference, width=320, height=200):
    """A PNG of the curve: values in blue, the reference (set-point) in red, on white with a grey frame."""
    pixels = [[(255, 255, 255)] * width for _ in range(height)]
    low, high = min(values + reference), max(values + reference)
    if high - low < 1e-9:
        high = low + 1.0
    for x in range(width):
        pixels[0][x] = pixels[height - 1][x] = (160, 160, 160)
    for y in range(height):
        pixels[y][0] = pixels[y][width - 1] = (160, 160, 160)

    def plot(series, colour):
        xy = [(5 + (width - 11) * i // max(len(series) - 1, 1), height - 6 - int((height - 11) * (v - low) / (high - low)))
              for i, v in enumerate(series)]
        for (x0, y0), (x1, y1) in zip(xy, xy[1:] or xy):
            for x in range(x0, x1 + 1):
                y = y0 + (y1 - y0) * (x - x0) // max(x1 - x0, 1)
                pixels[y][x] = colour
    plot(reference, (220, 40, 40))
    plot(values, (30, 80, 220))
    raw = b"".join(b"\x00" + bytes(c for p in row for c in p) for row in pixels)

    def chunk(kind, data):
        return struct.pack(">I", len(data)) + kind + data + struct.pack(">I", zlib.crc32(kind + data) & 0xFFFFFFFF)
    return (b"\x89PNG\r\n\x1a\n" + chunk(b"IHDR", struct.pack(">IIBBBBB", width, height, 8, 2, 0, 0, 0))
            + chunk(b"IDAT", zlib.compress(raw)) + chunk(b"IEND", b""))
