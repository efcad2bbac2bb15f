"""DPC2 family (006 iDPC2; device classes Selbera.Comm.Devices.DPC2Device / DPC2Base): SCPI over TCP or a pty with
command echo. The family ddt (families/ddt.py) is this simulator as a DDT.

State: identity (serial, the device type text, the model code, the version naming "DPC2"); the data manager's files
by kind (0 data logger, 1 leak test, 2 snapshot, 3 PSV test), each a JSON record, a text data part (a header line,
then one line per record, computed from the file's test) and an image part (a PNG); the task store (folders,
instruments and results as protobuf-net messages of the APC2 task schema that DPC2 shares, the results with their
process points computed from each gauge's error); the SCPI error queue. Replies: README.md beside simulator.py
("DPC2 and DDT").
"""
import base64
import json
import uuid
from datetime import datetime, timedelta

import scpi
import wire
from apc2 import (KPA, PERCENT, b64_list, group_message, pb_string, point_message, range_message, result_header_fields,
                  tiny_png, unit_message)
from scpi import split_args
from wire import pb_bytes, pb_datetime, pb_double, pb_guid, pb_varint

TCP_TERMINATOR = b"\n"
SERIAL_TERMINATOR = b"\n"

ROOT = "00000000-0000-0000-0000-000000000000"
DATALOGGER, LEAK, SNAPSHOT, PSV = 0, 1, 2, 3
IMAGE_PARTS = (4, 5, 8)  # FileType Image, PressureImageBMP, Secondary; the others name the data part
START = datetime(2026, 12, 1, 9, 30, 0)


def uid(name):
    return str(uuid.uuid5(uuid.NAMESPACE_DNS, name))


def stamp(when):
    return when.strftime("%Y-%m-%dT%H:%M:%S")


# ---- data manager files ---------------------------------------------------------------------------
def text_part(header, rows, unicode):
    """The data part: UTF-8 with ',' between columns, or (DecimalSymbolIndex 44) UTF-16 with tabs and decimal commas."""
    sep = "\t" if unicode else ","
    lines = [sep.join(header)] + [sep.join([t] + [("%.3f" % v).replace(".", ",") if unicode else "%.3f" % v for v in values])
                                  for t, values in rows]
    return "\r\n".join(lines).encode("utf-16-le" if unicode else "utf-8")


def logger_file(n, unicode, count=10):
    rows = [(stamp(START + timedelta(days=n, seconds=i)), [100.0 * (n + 1) + 12.5 * i, 4.0 + 1.6 * i]) for i in range(count)]
    info = {"Guid": uid("dpc2-logger-%d" % n), "Name": "Logger %d" % (n + 1), "Operator": "Li", "StartTime": rows[0][0],
            "TriggerMode": "Manual", "IntervalMilliSeconds": "1000", "TotalSeconds": str(len(rows) - 1),
            "Samples": str(len(rows)), "ActualCount": str(len(rows)), "DecimalSymbolIndex": "44" if unicode else "46",
            "EFuncType": "mA", "DateFormat": "yyyy-MM-dd", "TimeFormat": "HH:mm:ss"}
    header = ["Time", "P1 (0-1000)kPa", "E1 (4-20) mA"]
    return {"guid": info["Guid"], "info": {"JsonLoggerInfo": info, "Channels": ["P1", "E1"]},
            "data": text_part(header, rows, unicode), "image": b""}


def leak_file(n):
    start = START + timedelta(days=2 + n)
    rows = [(stamp(start + timedelta(seconds=10 * i)), [500.0 - 0.075 * 10 * i * (n + 1), 20.0 + 0.1 * i]) for i in range(7)]
    p = [r[1][0] for r in rows]
    t = [r[1][1] for r in rows]
    low, high = p.index(min(p)), p.index(max(p))
    info = {"Guid": uid("dpc2-leak-%d" % n), "Name": "Leak %d" % (n + 1), "Model": "PV-%d" % (n + 1), "Sn": "LV%04d" % (n + 1),
            "Operator": "Wang", "TestNotes": "", "WaitTimeSeconds": "30", "TestTimeSeconds": str(10 * (len(rows) - 1)),
            "UnitID": "1133", "PType": "Gauge", "Decimals": "3", "TUnitId": "1001", "TDecimals": "1",
            "StartP": "%.3f" % p[0], "StartT": "%.1f" % t[0], "StartPTime": rows[0][0],
            "EndP": "%.3f" % p[-1], "EndT": "%.1f" % t[-1], "EndPTime": rows[-1][0],
            "MinP": "%.3f" % p[low], "MinT": "%.1f" % t[low], "MinPTime": rows[low][0],
            "MaxP": "%.3f" % p[high], "MaxT": "%.1f" % t[high], "MaxPTime": rows[high][0],
            "LeakAge": "%.3f" % (p[-1] - p[0]), "LeakRate": "%.4f" % ((p[-1] - p[0]) / (10 * (len(rows) - 1))),
            "LeakRateUnit": "kPa/s", "ActualCount": str(len(rows)), "DecimalSymbolIndex": "46",
            "DateFormat": "yyyy-MM-dd", "TimeFormat": "HH:mm:ss"}
    return {"guid": info["Guid"], "info": info, "data": text_part(["Time", "Pressure (kPa)", "Temperature (C)"], rows, False),
            "image": tiny_png(96 + 32 * n)}


def snapshot_file(n):
    info = {"Guid": uid("dpc2-snapshot-%d" % n), "Name": "Snapshot %d" % (n + 1), "Time": stamp(START + timedelta(days=4, hours=n))}
    return {"guid": info["Guid"], "info": info, "data": b"", "image": tiny_png(32 + 64 * n)}


def psv_file(n):
    start = START + timedelta(days=5 + n)
    # the pressure rises 20 kPa/s until the valve opens at 300 kPa, then falls back to 250 kPa
    p = [min(20.0 * i, 300.0) if i <= 15 else 250.0 for i in range(20)]
    rows = [(stamp(start + timedelta(seconds=i)), [v]) for i, v in enumerate(p)]
    top = p.index(max(p))
    info = {"Guid": uid("dpc2-psv-%d" % n), "Name": "PSV %d" % (n + 1), "Model": "SV-%d" % (n + 1), "Sn": "SV%04d" % (n + 1),
            "Operator": "Li", "TestNotes": "", "TestTimeSeconds": str(len(rows) - 1), "UnitID": "1133", "PType": "Gauge",
            "Decimals": "3", "StartPTime": rows[0][0], "MaxP": "%.3f" % p[top], "MaxPTime": rows[top][0],
            "ActualCount": str(len(rows)), "DecimalSymbolIndex": 46}
    return {"guid": info["Guid"], "info": info, "data": text_part(["Time", "Pressure (kPa)"], rows, False), "image": b""}


# ---- task store (protobuf-net messages of Selbera.Comm.Devices.APC2.Task.Serialization) -------------------
def instrument_message(t):
    """DIInstrument -> 100 DIPressureInstrument -> 200 DIPressureDialGauge (scale division), with its ranges, the
    linear transfer function (DIXferFunction -> 100 DIStandardXferFunction) and one span error segment (DITError:
    DISegmentError with DITolerance -> 10 DISpanErrorTolerance, accuracy in % of span) and its test settings; the
    ranges are 0..urv kPa, or a task gives its own subtype message ("kind"), input unit and output range."""
    span = (0.0, t["urv"], t.get("unit", KPA))
    xfer = pb_bytes(100, range_message(1, span) + range_message(2, span)) + pb_varint(1, 0)
    tolerance = pb_bytes(10, pb_double(1, t["accuracy"])) + unit_message(1, PERCENT)
    segment = pb_varint(1, 0) + pb_bytes(2, pb_double(1, 0.0) + pb_double(3, t["urv"])) + pb_bytes(3, tolerance)
    return (t.get("kind", pb_bytes(100, pb_bytes(200, pb_double(1, t["urv"] / 100)))) + task_header_fields(t, 9)
            + range_message(10, span) + range_message(11, t.get("output", span)) + pb_bytes(12, xfer)
            + pb_bytes(13, pb_bytes(3, segment)) + pb_datetime(14, t["created"]) + pb_datetime(15, t["updated"])
            + pb_bytes(16, test_info(t)) + pb_varint(17, t["results"]) + pb_guid(18, t["group"]))


def task_header_fields(t, category_field):
    return (pb_guid(1, t["id"]) + pb_string(2, t["name"]) + pb_string(3, t["sn"]) + pb_string(4, t["note"])
            + pb_string(5, t["owner"]) + pb_string(6, t["location"]) + pb_string(7, t["model"])
            + pb_varint(category_field, t["category"]))


def task_header_message(t):
    """DITTaskHeader."""
    return (task_header_fields(t, 9) + pb_datetime(10, t["created"]) + pb_datetime(11, t["updated"])
            + pb_varint(12, t["results"]) + pb_guid(13, t["group"]))


def process_point(r, i, set_value, direction, index):
    """DITPoint -> 500 DITResultPoint -> 601 DITResultProcessPoint: the standard's input and the gauge's reading
    (up and down readings of one set point share its index)."""
    reading = set_value + r["errors"][i]
    values = (pb_varint(1, 1) + pb_double(2, set_value) + pb_varint(3, 3) + pb_double(4, set_value) + pb_varint(5, 3)
              + pb_double(6, reading) + pb_varint(7, 3) + pb_double(8, reading) + pb_varint(9, 3)
              + pb_double(10, reading) + pb_varint(11, 3) + pb_double(12, reading) + pb_varint(13, 3))
    # protobuf-net reads a subtype's field before its base's fields: it decides the type to create
    return point_message(set_value, pb_bytes(601, values) + pb_varint(1, 0) + pb_varint(2, direction) + pb_varint(3, index))


def set_points(t):
    return [0.0, t["urv"] / 2, t["urv"]]


def test_info(t):
    """DITTestInfo: DITProcessTestSettings -> 600 dial gauge settings; 1 repeat up and down over the set points."""
    setting = (pb_bytes(600, pb_varint(2, 0)) + pb_varint(1, t.get("repeats", 1)) + pb_varint(2, 0) + pb_varint(3, 1)
               + b"".join(pb_bytes(6, pb_double(1, s) + pb_varint(2, 3)) for s in set_points(t)))
    return pb_varint(1, 1) + pb_bytes(3, setting)


def result_message(r, t):
    """DITResultInfo with the task's test settings and its process points (DITResultData), or the data it was given."""
    sets = set_points(t)
    path = [(s, 0, k) for k, s in enumerate(sets)] + [(s, 1, k) for k, s in reversed(list(enumerate(sets)))]
    data = r["data"] or pb_bytes(1, b"".join(pb_bytes(1, process_point(r, i, s, d, k)) for i, (s, d, k) in enumerate(path)))
    return (result_header_fields(r) + pb_double(7, r["temperature"]) + pb_varint(8, 1001) + pb_double(9, r["humidity"])
            + pb_bytes(10, test_info(t)) + pb_bytes(13, data))


def b64(message):
    return base64.b64encode(message).decode("ascii")


class Instrument(scpi.Instrument):
    ECHO = "1"
    KINDS = (DATALOGGER, LEAK, SNAPSHOT, PSV)
    TASKS = True

    def __init__(self, options):
        scpi.Instrument.__init__(self, options)
        self.serial = options.get("serial", "DPC2026120001")
        self.model = options.get("model", "ConST326")
        self.model_id = int(options.get("model_id", "0"))
        self.version = options.get("version", "DPC2 V1.02")
        samples = int(options.get("logger_samples", "10"))
        self.more_tasks = options.get("more_tasks", "0") == "1"
        makers = {DATALOGGER: lambda: [logger_file(0, False, samples), logger_file(1, True)], LEAK: lambda: [leak_file(0), leak_file(1)],
                  SNAPSHOT: lambda: [snapshot_file(0), snapshot_file(1)], PSV: lambda: [psv_file(0)]}
        self.files = {kind: makers[kind]() for kind in self.KINDS}
        self.tasks_init()

    def tasks_init(self):
        f = [uid("dpc2-folder-%d" % n) for n in range(3)]
        self.folders = [{"id": f[0], "name": "Line A", "level": 1, "parent": ROOT},
                        {"id": f[1], "name": "Line B", "level": 1, "parent": ROOT},
                        {"id": f[2], "name": "Line A bench", "level": 2, "parent": f[0]}]
        self.instruments = [{"id": uid("dpc2-task-%d" % n), "name": "Gauge %d" % (n + 1), "sn": "PG%04d" % (n + 1), "note": "",
                             "owner": "Plant", "location": "Hall %d" % (n + 1), "model": "PG-100", "category": 1,
                             "urv": 1000.0 * (n + 1), "accuracy": 1.0, "created": START + timedelta(hours=n),
                             "updated": START + timedelta(days=1, hours=n), "results": 0, "group": f[(0, 2, 1)[n]]}
                            for n in range(3)]
        self.results = []
        for n, t in enumerate((0, 0, 1)):
            inst = self.instruments[t]
            self.add_result(inst["id"], n, [0.4 * (n + 1) * k - 1.0 for k in range(6)])
        if self.more_tasks:
            self.add_more_tasks()

    def add_more_tasks(self):
        """In Line B: a limit switch (DILimitSwitch, category 13: set point 500 kPa, action High, dead band 5..10 kPa)
        tripping at 502, 503, 504 and resetting at 494, 495, 496 kPa; a volume totalizer (DIFlowIntegrator, category
        32: K 10 pulse/L) counting 501, 998, 201 pulses for 50, 100, 20 L. 3 repeats, one result each."""
        base = dict(self.instruments[2], results=0, repeats=3, urv=1000.0)
        limit = dict(base, id=uid("dpc2-task-limit"), name="Limit 1", sn="LS0001", model="LS-10", category=13,
                     kind=pb_bytes(102, pb_double(1, 500.0) + pb_varint(2, 1) + pb_double(3, 5.0) + pb_double(4, 10.0)))
        totalizer = dict(base, id=uid("dpc2-task-totalizer"), name="Totalizer 1", sn="FT0001", model="FT-10", category=32,
                         urv=100.0, unit=(0, "L"), output=(0.0, 1000.0, (0, "pulse")), kind=pb_bytes(103, pb_double(1, 10.0) + pb_double(2, 1000.0)))
        self.instruments += [limit, totalizer]
        contacts = b"".join(pb_bytes(1, point_message(500.0, pb_bytes(602, pb_varint(1, status) + pb_double(2, value + k) + pb_varint(3, 3))
                                                      + pb_varint(1, k))) for k in range(3) for status, value in ((1, 502.0), (0, 494.0)))
        self.add_result(limit["id"], 3, [], pb_bytes(2, contacts))
        counts = b"".join(pb_bytes(1, point_message(x, pb_bytes(601, pb_varint(1, 1) + pb_double(2, x) + pb_varint(3, 3) + pb_double(6, y)
                                                                + pb_varint(7, 0)) + pb_varint(1, k)))
                          for k, (x, y) in enumerate(((50.0, 501.0), (100.0, 998.0), (20.0, 201.0))))
        self.add_result(totalizer["id"], 4, [], pb_bytes(1, counts))

    def add_result(self, instrument, n, errors, data=b""):
        for inst in self.instruments:
            if inst["id"] == instrument:
                inst["results"] += 1
        self.results.append({"id": uid("dpc2-result-%d-%s" % (n, instrument)), "instrument": instrument, "passed": True,
                             "type": n % 2, "operator": ("Li", "Wang")[n % 2], "time": START + timedelta(days=2, hours=n),
                             "temperature": 21.0, "humidity": 45.0, "errors": errors, "data": data})

    # ---- folders: the counts a DITGroup carries follow the store -------------------------------------
    def group(self, g):
        g = dict(g, created=START, groups=len([c for c in self.folders if c["parent"] == g["id"]]),
                 tasks=len([t for t in self.instruments if t["group"] == g["id"]]))
        return group_message(g)

    def instrument(self, arg):
        return next((t for t in self.instruments if t["id"] == arg.lower()), None)

    def folder_ids(self, folder):
        ids = [folder]
        for g in self.folders:
            if g["parent"] in ids and g["id"] not in ids:
                ids += self.folder_ids(g["id"])
        return ids

    def delete(self, what, ids):
        if what == "TASK":
            self.instruments = [t for t in self.instruments if t["id"] not in ids]
            ids = [r["id"] for r in self.results if r["instrument"] in ids]
        for r in [r for r in self.results if r["id"] in ids]:
            self.results.remove(r)
            for t in self.instruments:
                if t["id"] == r["instrument"]:
                    t["results"] -= 1

    def query(self, items, cond, keys):
        fields = split_args(cond)
        for key, value in zip(fields[0::2], fields[1::2]):
            if key not in keys:
                return None
            items = [i for i in items if str(i[keys[key]]).lower() == value.lower()]
        return items

    def commands(self, match, query, arg):
        args = split_args(arg) if arg else []
        if match("DIAGnostic", "MODel", "ID") and query and self.TASKS:
            return str(self.model_id)
        if match("DATamanager", "COUNt") and query:
            return str(len(self.kind(args)))
        if match("DATamanager", "INFo") and query:
            files = self.kind(args)
            start, count = (int(args[1]), int(args[2])) if len(args) > 2 else (0, len(files))
            return json.dumps([f["info"] for f in files[start:start + count]])
        if match("DATamanager", "DELete", "ALL"):
            self.kind(args)[:] = []
            return None
        if match("DATamanager", "LENGth") and query or match("DATamanager", "DATa") and query or match("DATamanager", "DELete"):
            files = self.kind(args)
            guid = args[-1] if match("DATamanager", "DELete") else args[2] if len(args) > 2 else ""
            found = [f for f in files if f["guid"] == guid.lower()]
            if not found:
                return self.error(-256)
            if match("DATamanager", "DELete"):
                files.remove(found[0])
                return None
            part = found[0]["image"] if int(args[1]) in IMAGE_PARTS else found[0]["data"]
            if match("DATamanager", "LENGth"):
                return str(len(part))
            start, length = int(args[3]), int(args[4])
            return b64(part[start:start + length])
        reply = self.task_commands(match, query, arg, args) if self.TASKS else False
        if reply is not False:
            return reply
        return scpi.Instrument.commands(self, match, query, arg)

    def kind(self, args):
        kind = int(args[0]) if args and args[0].isdigit() else -1
        return self.files.get(kind, [])

    def task_commands(self, match, query, arg, args):
        """The task store's commands; False for a header it does not know."""
        if match("TASK", "FOLDER", "COUNt") and query:
            return str(len(self.folders))
        if match("TASK", "FOLDER", "CATalog") and query:
            offset, count = int(args[0]), int(args[1])
            folders = [g for g in self.folders if len(args) < 3 or g["parent"] == args[2].lower()]
            return b64_list(self.group(g) for g in folders[offset:offset + count])
        if match("TASK", "FOLDER", "ADD"):
            if len(args) < 2 or args[1].lower() not in [ROOT] + [g["id"] for g in self.folders]:
                return self.error(-224)
            level = 1 + next((g["level"] for g in self.folders if g["id"] == args[1].lower()), 0)
            self.folders.append({"id": str(uuid.uuid4()), "name": args[0], "level": level, "parent": args[1].lower()})
            return None
        if match("TASK", "FOLDER", "EXISt") and query:
            return "1" if any(g["id"] == arg.lower() for g in self.folders) else "0"
        if match("TASK", "FOLDER", "DELEte") or match("TASK", "FOLDER", "UPDate"):
            found = [g for g in self.folders if args and g["id"] == args[0].lower()]
            if not found:
                return self.error(-224)
            if match("TASK", "FOLDER", "UPDate"):
                found[0]["name"] = args[1] if len(args) > 1 else ""
                return None
            gone = self.folder_ids(found[0]["id"])
            self.folders = [g for g in self.folders if g["id"] not in gone]
            self.delete("TASK", [t["id"] for t in self.instruments if t["group"] in gone])
            return None
        if match("TASK", "FOLDER", "INSTrument", "CATalog") and query:
            tasks = [t for t in self.instruments if t["group"] == args[0].lower()]
            return b64_list(task_header_message(t) for t in tasks[int(args[1]):int(args[1]) + int(args[2])])
        if match("TASK", "COUNt") and query:
            return str(len(self.instruments))
        if match("TASK", "CATalog") and query:
            return b64_list(task_header_message(t) for t in self.instruments[int(args[0]):int(args[0]) + int(args[1])])
        if match("TASK", "INSTrument", "HEADer") and query:
            return b64_list(task_header_message(t) for t in self.instruments if t["id"] in [a.lower() for a in args])
        if match("TASK", "INSTrument") and query:
            t = self.instrument(arg)
            return b64(instrument_message(t)) if t else self.error(-224)
        if match("TASK", "INSTrument", "RESult", "COUNt") and query:
            return str(len([r for r in self.results if r["instrument"] == arg.lower()]))
        if match("TASK", "INSTrument", "RESult", "CATalog") and query:
            found = [r for r in self.results if r["instrument"] == args[0].lower()]
            return b64_list(result_header_fields(r) for r in found[int(args[1]):int(args[1]) + int(args[2])])
        if match("TASK", "INSTrument", "RESult", "CLEar"):
            if not self.instrument(arg):
                return self.error(-224)
            self.delete("RESULT", [r["id"] for r in self.results if r["instrument"] == arg.lower()])
            return None
        if match("TASK", "RESult", "COUNt") and query:
            return str(len(self.results))
        if match("TASK", "RESult", "HEADer") and query:
            return b64_list(result_header_fields(r) for r in self.results if r["id"] in [a.lower() for a in args])
        if match("TASK", "RESult") and query:
            r = next((r for r in self.results if r["id"] == arg.lower()), None)
            t = r and self.instrument(r["instrument"])
            return b64(result_message(r, t)) if t else self.error(-224)
        if match("TASK", "DELete") or match("TASK", "DELete", "ALL"):
            what = args[0].upper() if args else ""
            if what not in ("TASK", "RESULT"):
                return self.error(-224)
            store = self.instruments if what == "TASK" else self.results
            ids = [i["id"] for i in store] if match("TASK", "DELete", "ALL") else [a.lower() for a in args[1:]]
            if not ids and not match("TASK", "DELete", "ALL") or any(i not in [s["id"] for s in store] for i in ids):
                return self.error(-224)
            self.delete(what, ids)
            return None
        if match("TASK", "ADD", "INSTrument"):
            return self.add_instrument(arg)
        if match("TASK", "ADD", "RESult"):
            try:
                wire.pb_fields(base64.b64decode(arg))
            except (ValueError, IndexError):
                return self.error(-224)
            self.add_result(ROOT, len(self.results), [0.0] * 6)
            return None
        if match("TASK", "Query", "INSTrument", "COUNt") and query or match("TASK", "Query", "INSTrument") and query:
            found = self.query(self.instruments, args[0] if args else "", {"0": "id", "5": "group"})
            if found is None:
                return self.error(-224)
            if match("TASK", "Query", "INSTrument", "COUNt"):
                return str(len(found))
            return b64_list(task_header_message(t) for t in found[int(args[1]):int(args[1]) + int(args[2])])
        if match("TASK", "Query", "Result", "COUNt") and query or match("TASK", "Query", "Result") and query:
            found = self.query(self.results, args[0] if args else "", {"0": "id", "1": "instrument", "2": "operator"})
            if found is None:
                return self.error(-224)
            if match("TASK", "Query", "Result", "COUNt"):
                return str(len(found))
            return b64_list(result_header_fields(r) for r in found[int(args[1]):int(args[1]) + int(args[2])])
        return False

    def add_instrument(self, arg):
        """TASK:ADD:INSTrument <Base64 DIInstrument>: its id (1), name (2), serial (3), model (7), category (9) and
        folder (18) go into the store."""
        try:
            f = wire.pb_fields(base64.b64decode(arg))
            text = lambda n: bytes(f[n][0]).decode("utf-8") if n in f else ""
            t = {"id": wire.guid_text(f[1][0]) if 1 in f else str(uuid.uuid4()), "name": text(2), "sn": text(3), "note": "",
                 "owner": "", "location": "", "model": text(7), "category": f.get(9, [0])[0], "urv": 1000.0, "accuracy": 1.0,
                 "created": datetime.now().replace(microsecond=0), "results": 0,
                 "group": wire.guid_text(f[18][0]) if 18 in f else ROOT}
        except (ValueError, IndexError):
            return self.error(-224)
        t["updated"] = t["created"]
        self.instruments.append(t)
        return None
