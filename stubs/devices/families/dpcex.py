"""DPCEX family (DPC-EX calibrator, PTR-EX data logger, PGC-EX documentor; 006's iDPCEX): SCPI over the serial pty
(or TCP, the BLE stand-in's endpoint), every line ending in "\\0", no echo.

State: identity (model, serial number, firmware version, the category DIAGnostic:CATegory? reports), the pressure
module's range, the data manager's files by kind (0 data logger, 1 leak test, 2 snapshot, 3 PSV test, 4 quick-test
record, 5 ATT test; each file its record and its bytes) and the documentor's task library (header, instrument
settings, as-found and as-left results); the SCPI error queue. At power-on the instrument holds the files and
tasks that make_files/make_tasks record, their data computed from their settings; deleting removes them.
Replies: README.md beside simulator.py ("DPCEX").
"""
import json
import math
import re
import struct
import uuid

import scpi
import wire

TCP_TERMINATOR = b"\0"
SERIAL_TERMINATOR = b"\0"

KPA, MA, CELSIUS = 1133, 1211, 1001
KINDS = range(6)
DATA_LOGGER, LEAK_TEST, SNAPSHOT, PSV_TEST, QUICK_TEST, ATT_TEST = KINDS
CATEGORIES = {"Calibrator": 0, "PTR": 1, "Documentor": 2, "Standard": 3, "Stability": 4, "High": 5}
MEMORY = (("COUNt",), ("CATalog",), ("LENGth",), ("DATA",), ("DELete",), ("DELete", "ALL"))
ALL_TASKS = (0, 100)  # InstrumentCategory ALL and DPCEX: every task of the library


def singles(values):
    return struct.pack("<%df" % len(values), *values)


def trange(low, high, unit, decimals):
    return {"lRV": low, "uRV": high, "Unit": unit, "Decimals": decimals}


def args_of(text):
    """The arguments: a quoted one is a name (str), a bare one an integer (int) or, failing that, its text."""
    out = []
    for token in re.findall(r'"[^"]*"|[^,]+', text):
        token = token.strip()
        if token.startswith('"'):
            out.append(token.strip('"'))
        else:
            try:
                out.append(int(token))
            except ValueError:
                out.append(None)
    return out


class Instrument(scpi.Instrument):
    def __init__(self, options):
        scpi.Instrument.__init__(self, options)
        self.model = options.get("model", "DPC-EX")
        self.serial = options.get("serial", "DPCEX2026120001")
        self.firmware = options.get("version", "V1.35.22")
        self.version = "%s %s" % (self.model, self.firmware)
        self.category = CATEGORIES.get(options.get("category", "Documentor"), 2)
        self.range_kpa = float(options.get("range_kpa", "2000"))
        self.files = {kind: [] for kind in KINDS}  # kind -> [(name, record, bytes)]
        self.make_files()
        self.tasks = self.make_tasks()

    # ---- the stored files ------------------------------------------------------------------
    def add(self, kind, name, record, data=b""):
        self.files[kind].append((name, record, data))

    def make_files(self):
        for n, (interval, count) in enumerate(((0.5, 40), (2.0, 25))):
            name = "LOG%04d" % (n + 1)
            channels = [("P%d" % (c + 1), "0", "%g" % self.range_kpa, str(KPA)) for c in range(2 + n)]
            values = [100.0 * (c + 1) + 5.0 * math.sin(k / 5.0 + c) for k in range(count) for c in range(len(channels))]
            self.add(DATA_LOGGER, name, {
                "UserConfig": {"RecordFileName": name, "OperatorName": "Operator %d" % (n + 1), "Date": "2026-05-0%d" % (n + 1),
                               "Time": "10:00:00", "Remarks": "logger run %d" % (n + 1)},
                "RecordConfig": {"DataRecordInterval": "%g" % interval, "TotalTime": "%g" % (interval * (count - 1)),
                                 "TotalRecordNum": str(count)},
                "ChannelConfig": {"ConfigItems": [{"ChannelName": c, "Range": {"Lrv": lo, "Urv": hi, "UnitId": u}}
                                                  for c, lo, hi, u in channels]}}, singles(values))
        for n in range(2):
            name = "LEAK%04d" % (n + 1)
            start, rate = 500.0 + 100 * n, 0.02 * (n + 1)
            samples = [start - rate * k for k in range(60)]
            self.add(LEAK_TEST, name, {
                "Name": name, "Guid": str(uuid.uuid5(uuid.NAMESPACE_OID, name)), "Sn": self.serial, "Operator": "Operator",
                "Remarks": "leak test %d" % (n + 1), "WaitTimeSeconds": "10", "TestTimeSeconds": "60", "ActualCount": str(len(samples)),
                "UnitID": str(KPA), "TUnitId": str(CELSIUS), "PType": "0", "Decimals": "3", "TDecimals": "2", "DecimalSymbolIndex": "0",
                "DateFormat": "yyyy/MM/dd", "TimeFormat": "HH:mm:ss",
                "StartP": "%.3f" % samples[0], "StartT": "23.50", "StartPTime": "2026-05-03 09:00:10",
                "EndP": "%.3f" % samples[-1], "EndT": "23.60", "EndPTime": "2026-05-03 09:01:10",
                "MinP": "%.3f" % min(samples), "MinT": "23.50", "MinPTime": "2026-05-03 09:01:10",
                "MaxP": "%.3f" % max(samples), "MaxT": "23.60", "MaxPTime": "2026-05-03 09:00:10",
                "LeakAge": "%.3f" % (samples[0] - samples[-1]), "LeakRate": "%.3f" % (rate * 60), "LeakRateUnit": "kPa/min"},
                singles(samples))
        width, height = 160, 120
        for n in range(2):
            name = "SNAP%04d" % (n + 1)
            pixels = bytearray()
            for y in range(height):
                for x in range(width):
                    r, g, b = (x * 31 // width), (y * 63 // height), (15 + 16 * n) & 31
                    pixels += struct.pack("<H", (r << 11) | (g << 5) | b)
            self.add(SNAPSHOT, name, {"Name": name, "Guid": str(uuid.uuid5(uuid.NAMESPACE_OID, name)),
                                      "Time": "2026-05-04 11:0%d:00" % n, "Width": str(width), "Height": str(height)}, bytes(pixels))
        for n in range(2):
            name = "PSV%04d" % (n + 1)
            blast = 800.0 + 50 * n
            samples = [min(blast, 20.0 * k) if 20.0 * k <= blast else blast * 0.6 for k in range(60)]
            header = [float(len(samples) - 1), 0.0, max(samples), min(samples), blast, blast / 20.0]
            self.add(PSV_TEST, name, {"RecordFileName": name, "ModuleSN": "EPM-0001", "OperatorName": "Operator",
                                      "Date": "2026-05-05", "Time": "14:0%d:00" % n, "Remarks": "valve %d" % (n + 1),
                                      "testTimeSeconds": "60", "maxPressureValue": "%.3f" % max(samples), "pressureUnit": "kPa"},
                     singles(header + samples))
        for n, (output_type, set_point) in enumerate(((0, 0.0), (4, 500.0))):
            name = "QT%04d" % (n + 1)
            if output_type == 4:
                points = [{"Input": set_point + d, "Output": set_point + d - 20.0} for d in (1.2, 0.8, 1.5)]
            else:
                points = [{"Input": p, "Output": p + 0.1 * math.sin(p)} for p in (0.0, 250.0, 500.0, 750.0, 1000.0)]
            record = {"Setting": {"TestType": "Quick test", "OutputType": output_type, "TransformMethod": 0, "PressType": 0,
                                  "InputModuleSN": "EPM-0001", "InputRange": trange(0, 1000, KPA, 3), "OutputRange": trange(0, 1000, KPA, 3),
                                  "Accuracy": 0.25, "ActionType": output_type == 4, "SetPoint": set_point},
                      "SaveInfo": {"Name": "Quick %d" % (n + 1), "Operator": "Operator", "Date": "2026-05-06",
                                   "Time": "15:0%d:00" % n, "Note": "quick test %d" % (n + 1)},
                      "DataLists": points}
            self.add(QUICK_TEST, name, {"ID": name, "Name": "Quick %d" % (n + 1), "CreateDate": "2026-05-06 15:0%d:00" % n,
                                        "UpdateDate": "2026-05-06 15:1%d:00" % n}, json.dumps(record).encode("utf-8"))
        for n in range(2):
            name = "ATT%04d" % (n + 1)
            nodes = [{"Hours": h, "Pressure": round(1.6 - 0.001 * h * (n + 1), 4), "Atm": 0.1013, "Temp": 22.0 + 0.1 * h,
                      "Leakage": None if h == 0 else round(0.001 * (n + 1), 4)} for h in range(0, 25, 6)]
            self.add(ATT_TEST, name, {"RecordFileName": name, "ModuleSN": "HPM-0001", "OperatorName": "Operator",
                                      "Date": "2026-05-07", "Time": "08:0%d:00" % n, "Remarks": "pipe %d" % (n + 1),
                                      "Volume": 2.5 + n, "ExpTime": 24.0, "NodeData": nodes})

    def find(self, kind, which):
        """The file named (str) or the which-th (int) of its kind, None when there is none."""
        entries = self.files[kind]
        if isinstance(which, int):
            return entries[which] if 0 <= which < len(entries) else None
        return next((e for e in entries if e[0] == which), None)

    # ---- the task library --------------------------------------------------------------------
    def make_tasks(self):
        points = [0.0, 25.0, 50.0, 75.0, 100.0]
        error = {"CalType": 0, "DivideType": 0,
                 "Errors": [{"FLower": 0, "FUpper": 100, "Tolerance": {"Value": 0.25, "Count": 1, "Decimals": 3, "ErrorType": 0}}]}

        def transmitter_result(cycles, offset):
            datas = []
            for c in range(cycles):
                ups = [{"Input": 10.0 * p, "Output": round(4 + 0.16 * p + offset + 0.002 * c + 0.001 * p / 25, 4)} for p in points]
                downs = [{"Input": 10.0 * p, "Output": round(4 + 0.16 * p + offset + 0.006, 4)} for p in reversed(points)]
                datas.append({"Ups": ups, "Downs": downs})
            return {"Datas": datas, "runInfo": {"loopNum": cycles, "Lists": points}, "inputDecimals": 3, "outputDecimals": 4,
                    "userMsg": {"Name": "Operator", "Date": "2026-05-08", "Time": "09:30:00", "Temperature": "21.5", "Humidity": "45"}}

        def switch_result(acts):
            return {"Datas": [{"Ups": [{"Input": a, "Output": 1}], "Downs": [{"Input": a - 20.0, "Output": 0}]} for a in acts],
                    "runInfo": {"loopNum": len(acts), "Lists": [50.0]}, "inputDecimals": 3, "outputDecimals": 0,
                    "userMsg": {"Name": "Operator", "Date": "2026-05-08", "Time": "10:30:00", "Temperature": "21.5", "Humidity": "45"}}

        def task(name, category, instrument, extra, found, left):
            header = {"Id": str(uuid.uuid5(uuid.NAMESPACE_OID, name)), "Name": name, "Sn": name + "-SN", "Category": category,
                      "createDate": "2026-05-%02d 09:00:00" % (category % 28 + 1),
                      "updateDate": "2026-05-%02d 17:00:00" % (category % 28 + 1)}
            instrument.update({"Manufacturer": "Maker", "Owner": "Plant", "Position": "Line 1", "Memo": name, "Error": error})
            data = {"TTask": header, "Instrument": instrument, "AsFoudResult": found, "AsLeftResult": left}
            data.update(extra)
            return data

        pressure = {"pressureType": 0, "Resolution": 0.001, "setPoint": 500.0, "actionType": "Up",
                    "deadZone": trange(5, 30, KPA, 3)}
        return [
            task("PT-101", 3, {"Model": "PT", "inputRange": trange(0, 1000, KPA, 3), "outputRange": trange(4, 20, MA, 4),
                               "Transformation": 0}, {"PressureInstrument": dict(pressure, setPoint=0.0)},
                 transmitter_result(2, 0.01), transmitter_result(1, 0.0)),
            task("PS-201", 4, {"Model": "PS", "inputRange": trange(0, 1000, KPA, 3), "outputRange": trange(0, 1, 0, 0),
                               "Transformation": 0}, {"PressureInstrument": pressure},
                 switch_result([501.2, 500.8, 501.5]), None),
            task("FT-301", 17, {"Model": "FT", "inputRange": trange(0, 1000, 0, 0), "outputRange": trange(0, 100, 0, 3),
                                "Transformation": 0},
                 {"FlowInstrument": {"totalFlowUnitName": "m3", "totalFlow": 50.0, "kParameter": 2.0, "Edge": "Rising",
                                     "Amplitude": 5.0, "Frequency": 10.0}},
                 {"Datas": [{"Ups": [{"Input": 10.0, "Output": 21.0}], "Downs": []}], "runInfo": {"loopNum": 1, "Lists": [100.0]},
                  "inputDecimals": 0, "outputDecimals": 3,
                  "userMsg": {"Name": "Operator", "Date": "2026-05-08", "Time": "11:30:00", "Temperature": "21.5", "Humidity": "45"}},
                 None),
        ]

    def tasks_of(self, category):
        return [t for t in self.tasks if category in ALL_TASKS or t["TTask"]["Category"] == category]

    # ---- protocol ----------------------------------------------------------------------------
    def answer(self, line):
        if line == "255:R:OVER":
            return "255:F:OVER:%s" % self.version
        return self.dispatch(line)

    def commands(self, match, query, arg):
        a = args_of(arg)
        if match("SYSTem", "VERSion") and query:
            return self.version
        if match("DIAGnostic", "CATegory") and query:
            return str(self.category)
        if match("SENSe", "PRESsure", "RANGe") and query:
            return "%g,%g,%d" % (-100.0, self.range_kpa, KPA)
        if any(match("MMEMory", *h) for h in MEMORY):
            return None if self.kind(a) is None else self.memory(match, query, a)
        if self.category == CATEGORIES["Documentor"]:
            reply = self.task_commands(match, query, a)
            if reply is not False:
                return reply
        return scpi.Instrument.commands(self, match, query, arg)

    def kind(self, a):
        """True when the first argument is a kind; else queues the error (None)."""
        if not a:
            return self.error(-109)
        return True if a[0] in KINDS else self.error(-224)

    def memory(self, match, query, a):
        """The data manager's commands; a[0] is the kind."""
        files = self.files[a[0]]
        if match("MMEMory", "COUNt") and query:
            return str(len(files))
        if match("MMEMory", "CATalog") and query:
            if len(a) < 3 or not isinstance(a[1], int) or not isinstance(a[2], int):
                return self.error(-109)
            return json.dumps([e[1] for e in files[max(0, a[1]):max(0, a[1]) + max(0, a[2])]])
        if match("MMEMory", "DELete", "ALL") and not query:
            files.clear()
            return None
        entry = self.find(a[0], a[1]) if len(a) > 1 else None
        if match("MMEMory", "LENGth") and query:
            return str(len(entry[2])) if entry else self.error(-256)
        if match("MMEMory", "DATA") and query:
            if not entry:
                return self.error(-256)
            if len(a) < 4 or not isinstance(a[2], int) or not isinstance(a[3], int) or not 0 <= a[2] <= len(entry[2]) or a[3] < 0:
                return self.error(-222)
            return wire.record(entry[2][a[2]:a[2] + a[3]])
        if match("MMEMory", "DELete") and not query:
            if not entry:
                return self.error(-256)
            files.remove(entry)
            return None
        return self.error(-113)

    def task_commands(self, match, query, a):
        """The documentor's task library; False when the header is none of its commands."""
        if match("TASK", "COUNt") and query:
            return str(len(self.tasks_of(a[0] if a else 0)))
        if match("TASK", "CATalog") and query:
            if len(a) < 3 or not all(isinstance(x, int) for x in a[:3]):
                return self.error(-109)
            return json.dumps([t["TTask"] for t in self.tasks_of(a[0])[max(0, a[1]):max(0, a[1]) + max(0, a[2])]])
        if match("TASK", "INSTrument") and query:
            task = next((t for t in self.tasks if a and t["TTask"]["Id"] == a[0]), None)
            if task is None or len(a) < 2 or a[1] not in (0, 1, 2):
                return self.error(-224 if task is not None else -256)
            results = ("AsFoudResult", "AsLeftResult")
            keep = {0: lambda k: k not in results, 1: lambda k: k == "TTask" or k in results, 2: lambda k: True}[a[1]]
            return json.dumps({k: v for k, v in task.items() if keep(k)})
        if match("TASK", "DELete") and not query:
            if len(a) < 2 or not isinstance(a[0], int):
                return self.error(-109)
            ids = [i for i in str(a[1]).split("|") if i]
            if a[0] != len(ids):
                return self.error(-222)
            if any(not any(t["TTask"]["Id"] == i for t in self.tasks) for i in ids):
                return self.error(-256)
            self.tasks = [t for t in self.tasks if t["TTask"]["Id"] not in ids]
            return None
        if match("TASK", "DELete", "CATegory") and not query:
            doomed = self.tasks_of(a[0] if a else 0)
            self.tasks = [t for t in self.tasks if t not in doomed]
            return None
        return False
