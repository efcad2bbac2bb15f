"""PGC2 family (pressure gauge calibrator, host "PGC-HOST"; device class Selbera.Comm.Devices.PGC2Device): SCPI with
echo over TCP (the USB endpoint too).

State: identity, the pressure range (kept in kPa), the barometric sensor's temperature (moving slowly around 23 C),
the SCPI error queue, and the data manager: the stored files of each kind (0 data logger, 1 leak test, 3 PSV test,
4 quick test), each with its info (the header the instrument keeps, JSON), its data part (a text: the column titles,
then one line per sample) and its image part (a BMP of the pressure curve). The files are made at power-on from
simulated runs (a logged pressure, a leak test's slowly falling pressure, a relief valve opening, a transmitter's and
a switch's quick test); each info's results are computed from its samples. Deleting a file removes it.
Replies: README.md beside simulator.py ("PGC2").
"""
import json
import math
import struct
import time
import uuid
from datetime import datetime, timedelta

import legacy
import scpi
from wire import record

TCP_TERMINATOR = b"\n"
SERIAL_TERMINATOR = b"\n"
# On the serial port SCPI lines end in "\n", but 006's port scan first sends the ConST probe "255:R:OVER\0": a request
# ends at the first "\n" or "\0", and its reply ends the same way (the legacy families' framing).
split_serial = legacy.split_serial

KPA, CELSIUS = 1133, 1001
DATA_PARTS, IMAGE_PARTS = (2, 6), (4, 5)  # FileType: Data, DataLogger_File / Image, PressureImageBMP
STAMP = "%Y-%m-%dT%H:%M:%S"
ROW_STAMP = "%Y-%m-%d %H:%M:%S"


def chart_bmp(values, width=160, height=80):
    """A 24-bit BMP: white, with the values drawn as a blue curve from left to right."""
    low, high = min(values), max(values)
    span = (high - low) or 1.0
    pixels = [[(255, 255, 255)] * width for _ in range(height)]
    for x in range(width):
        v = values[min(len(values) - 1, x * len(values) // width)]
        y = int((v - low) / span * (height - 1))
        pixels[y][x] = (255, 0, 0)  # BGR: blue
    row = width * 3 + (-width * 3) % 4
    body = b"".join(bytes(c for px in line for c in px).ljust(row, b"\0") for line in pixels)  # bottom-up rows
    header = struct.pack("<2sIHHI", b"BM", 54 + len(body), 0, 0, 54)
    info = struct.pack("<IiiHHIIiiII", 40, width, height, 1, 24, 0, len(body), 2835, 2835, 0, 0)
    return header + info + body


def text(rows, dot=True):
    """The data part: lines ending "\r\n"; ',' between fields in UTF-8, else tabs, decimal commas, UTF-16."""
    if dot:
        return "".join(",".join(r) + "\r\n" for r in rows).encode("utf-8")
    return "".join("\t".join(f.replace(".", ",") for f in r) + "\r\n" for r in rows).encode("utf-16-le")


def fmt(value, digits):
    return "%.*f" % (digits, value)


class Instrument(scpi.Instrument):
    ECHO = "1"
    FIRMWARE_PARTS = ("APPL",)

    def __init__(self, options):
        scpi.Instrument.__init__(self, options)
        self.serial = options.get("serial", "PGC2026120001")
        self.model = options.get("model", "PGC2")
        self.version = options.get("version", "PGC-HOST V1.05")
        self.firmware = options.get("firmware", self.version)
        self.range_kpa = float(options.get("range_kpa", "700"))
        self.files = {0: [], 1: [], 3: [], 4: []}
        start = datetime.now().replace(microsecond=0) - timedelta(days=1)
        self.add_logger("LOG-001", start, True)
        self.add_logger("LOG-002", start + timedelta(hours=1), False)
        self.add_leak(start + timedelta(hours=2))
        self.add_psv(start + timedelta(hours=3))
        self.add_quick("PT-101", "3", start + timedelta(hours=4))
        self.add_quick("PS-201", "4", start + timedelta(hours=5))

    # ---- stored files --------------------------------------------------------------------------
    def store(self, kind, info, rows, dot, curve):
        key = "ID" if kind == 4 else "Guid"
        info[key] = str(uuid.uuid4())
        self.files[kind].append({"guid": info[key], "info": info, "data": text(rows, dot), "image": chart_bmp(curve)})

    def add_logger(self, name, start, full):
        """20 samples a second apart of a pressure near 100 kPa; the first file also logs the transmitter's mA
        and the atmosphere, the second is written with decimal commas."""
        titles = ["Time", "(0~%g)kPa" % self.range_kpa, "Temperature \u00b0C"] + (["(4~20)mA", "ATM"] if full else [])
        rows, pressures = [titles], []
        for i in range(20):
            p = 100.0 + 0.8 * math.sin(i / 3.0)
            pressures.append(p)
            row = [(start + timedelta(seconds=i)).strftime(ROW_STAMP), fmt(p, 4), fmt(23.0 + 0.01 * i, 2)]
            if full:
                row += [fmt(4 + 16 * p / self.range_kpa, 4), fmt(101.325 - 0.001 * i, 3) + "kPa"]
            rows.append(row)
        info = {"Name": name, "Operator": "Admin", "StartTime": start.strftime(STAMP), "TriggerMode": "0",
                "IntervalMilliSeconds": "1000", "TotalSeconds": "20", "Samples": "20", "ActualCount": "20",
                "DecimalSymbolIndex": "46" if full else "44", "EFuncType": "1" if full else "0",
                "DateFormat": "yyyy-MM-dd", "TimeFormat": "HH:mm:ss"}
        self.store(0, info, rows, full, pressures)

    def add_leak(self, start):
        """30 s wait, then 60 s of test, a sample each 5 s: 500 kPa falling by a leak (time constant 2000 s)."""
        rows = [["Time", "(0~%g)kPa" % self.range_kpa, "Temperature \u00b0C"]]
        samples = []
        for i in range(13):
            t = start + timedelta(seconds=30 + 5 * i)
            samples.append((t, 500.0 * math.exp(-5 * i / 2000.0) + 0.002 * math.sin(i), 23.2 - 0.01 * i))
            rows.append([t.strftime(ROW_STAMP), fmt(samples[-1][1], 4), fmt(samples[-1][2], 2)])
        info = {"Name": "LEAK-001", "Operator": "Admin", "WaitTimeSeconds": "30", "TestTimeSeconds": "60",
                "UnitID": str(KPA), "PType": "0", "Decimals": "4", "TUnitId": str(CELSIUS), "TDecimals": "2",
                "ActualCount": str(len(samples)), "DecimalSymbolIndex": "46",
                "DateFormat": "yyyy-MM-dd", "TimeFormat": "HH:mm:ss"}
        for key, (t, p, temp) in (("Start", samples[0]), ("End", samples[-1]),
                                  ("Min", min(samples, key=lambda s: s[1])), ("Max", max(samples, key=lambda s: s[1]))):
            info[key + "P"], info[key + "T"], info[key + "PTime"] = fmt(p, 4), fmt(temp, 2), t.strftime(STAMP)
        self.store(1, info, rows, True, [s[1] for s in samples])

    def add_psv(self, start):
        """A relief valve set at 350 kPa: the pressure rises 20 kPa/s until it opens, falls to 300 kPa, reseats."""
        rows, pressures = [["Time", "(0~%g)kPa" % self.range_kpa]], []
        p, opened = 0.0, False
        for i in range(30):
            if not opened:
                p = min(350.0, 20.0 * i)
                opened = p >= 350.0
            else:
                p = max(300.0, p - 10.0)
            pressures.append(p)
            rows.append([(start + timedelta(seconds=i)).strftime(ROW_STAMP), fmt(p, 3)])
        peak = pressures.index(max(pressures))
        info = {"Name": "PSV-001", "Operator": "Admin", "TestTimeSeconds": 30, "UnitID": KPA, "PType": 0,
                "Decimals": 3, "ActualCount": 30, "DecimalSymbolIndex": "46", "StartPTime": start.strftime(STAMP),
                "MaxP": max(pressures), "MaxPTime": (start + timedelta(seconds=peak)).strftime(STAMP),
                "DateFormat": "yyyy-MM-dd", "TimeFormat": "HH:mm:ss"}
        self.store(3, info, rows, True, pressures)

    def add_quick(self, name, category, when):
        """A transmitter (3): 5 points over the range, output 4-20 mA off by a little, error in % of span; a
        switch (4) set at 300 kPa: 3 trips, with its set-point and repeatability deviation."""
        rows = [["Name", "SN", "Operator", "ExecuteDateTime", "Temperature", "Humidity"],
                [name, name + "-SN", "Admin", when.strftime(STAMP), "23.5\u00b0C", "45%RH"]]
        if category == "3":
            points = []
            for i in range(5):
                p = self.range_kpa * i / 4
                out = 4 + 16 * p / self.range_kpa + 0.002 * (i - 2)
                points.append([fmt(p, 3), fmt(out, 4), fmt((out - 4 - 16 * p / self.range_kpa) / 16 * 100, 3)])
            rows += [["Category", "Tolerance", "MaxError"],
                     [category, "0.25%", fmt(max(abs(float(r[2])) for r in points), 3) + "%"],
                     ["Input(kPa)", "Output(mA)", "Error(%)"]] + points
        else:
            trips = [300.4, 300.9, 300.1]
            points = [[fmt(t, 3), fmt(t - 20, 3), fmt((t - 300) / 300 * 100, 3)] for t in trips]
            rows += [["Category", "Tolerance", "SetpointDeviation", "RepeatabilityDeviation"],
                     [category, "0.5%", fmt(sum(trips) / 3 - 300, 3) + "kPa", fmt(max(trips) - min(trips), 3) + "kPa"],
                     ["Trip(kPa)", "Reset(kPa)", "Error(%)"]] + points
        info = {"Name": name, "SN": name + "-SN", "Category": category, "Operator": "Admin",
                "ExecuteDateTime": when.strftime(STAMP)}
        self.store(4, info, rows, True, [float(r[0]) for r in points])

    def find(self, kind, guid):
        for f in self.files.get(kind, []):
            if f["guid"] == guid:
                return f
        return None

    def part(self, kind, part, guid):
        """The bytes of a file's part, or an error code."""
        f = self.find(kind, guid)
        if f is None:
            return -256
        if part in DATA_PARTS:
            return f["data"]
        if part in IMAGE_PARTS:
            return f["image"]
        return -224

    # ---- protocol ------------------------------------------------------------------------------
    def reset(self):
        """*RST: the identity and the stored files stay."""
        self.errors.clear()

    def handle(self, request):
        """The port scan's probe "<address>:R:OVER" is answered "<address>:F:OVER:<version>" (iPGC2 by "PGC-HOST")."""
        fields = request.strip().split(":")
        if len(fields) == 3 and fields[1:] == ["R", "OVER"]:
            return "%s:F:OVER:%s" % (fields[0], self.version)
        return scpi.Instrument.handle(self, request)

    def commands(self, match, query, arg):
        args = scpi.split_args(arg)
        if match("SENSe", "PRESsure", "RANGe") and query:
            return "%s,%s,%d" % (scpi.fmt(0.0), scpi.fmt(self.range_kpa), KPA)
        n = match("SENSe", "PRESsure#", "RANGe")
        if n and query:
            return "%s,%s" % (scpi.fmt(0.0), scpi.fmt(self.range_kpa)) if n[0] == 1 else self.error(-241)
        if match("DIAGnostic", "BARosensor", "TEMPerature") and query:
            return "%s,%d" % (scpi.fmt(round(23.0 + 0.4 * math.sin(time.time() / 60.0), 2)), CELSIUS)
        if match("DATAmanager", "FILE", "COUNt") and query:
            kind = self.integer(arg)
            return str(len(self.files[kind])) if kind in self.files else self.error(-224)
        if match("DATAmanager", "FILE", "INFO") and query:
            if len(args) != 3 or self.integer(args[0]) not in self.files:
                return self.error(-109 if len(args) != 3 else -224)
            kind, first, count = (self.integer(a) for a in args)
            infos = [f["info"] for f in self.files[kind][first:first + count]]
            return record(json.dumps(infos).encode("utf-8"))
        if match("DATAmanager", "FILE", "LENGth") and query:
            if len(args) != 3:
                return self.error(-109)
            data = self.part(self.integer(args[0]), self.integer(args[1]), args[2])
            return str(len(data)) if isinstance(data, bytes) else self.error(data)
        if match("DATAmanager", "FILE", "DATA") and query:
            if len(args) != 5:
                return self.error(-109)
            data = self.part(self.integer(args[0]), self.integer(args[1]), args[2])
            start, length = self.integer(args[3]), self.integer(args[4])
            if not isinstance(data, bytes):
                return self.error(data)
            if start is None or length is None or not (0 <= start < len(data)) or length <= 0:
                return self.error(-222)
            return record(data[start:start + length])
        if match("DATAmanager", "FILE", "DELete") and not query:
            if len(args) != 2:
                return self.error(-109)
            f = self.find(self.integer(args[0]), args[1])
            if f is None:
                return self.error(-256)
            self.files[self.integer(args[0])].remove(f)
            return None
        return scpi.Instrument.commands(self, match, query, arg)
