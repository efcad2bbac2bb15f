"""Stored tasks and results and the temperature controller's data logger, shared by the temperature families
(atc.py, pcb.py; rtc and utc through pcb): part of the instrument simulator, the stand-in for the instruments.

- Store: records (protobuf bytes as the library sent them) by their Guid; the results' search (TASK:RESult:SEARch)
  filters them by the JSON condition the library sends (DIResultSearchCandition), reading the result header fields
  from the protobuf: 2 Id, 3 IsPassed, 4 ResultType, 5 Operator, 6 ExecuteDateTime, 10 TaskName, 11 DUTName,
  12 Category, 13 DUTSN (the same numbers in the ATC's and the PCB family's DIResult).
- DataLogger: the controller records its control curve each time a set-point is given ("CONTrolcurve" records:
  JSON of Guid, Name, StartTime, Operator, Note, DataFilePath, DataImagePath); the data file (tab-separated time,
  set-point, temperature) and the curve's image (PNG) are computed from the first-order lag of that run.
Replies: README.md beside simulator.py ("PCB, RTC, UTC", "ATC").
"""
import json
import math
import struct
import uuid
import zlib
from datetime import datetime, timedelta

import wire
from wire import guid_text, pb_fields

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
        lines = ["Time(s)\tSetPoint(%s)\tTemperature(%s)" % (self.unit_name, self.unit_name)]
        lines += ["%.3f\t%.4f\t%.4f" % p for p in self.points(now)]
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
        """APPLication:DATas:... ; None when the header is not the data logger's (the caller goes on)."""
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
