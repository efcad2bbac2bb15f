"""LANTAFEN family (multi-channel temperature and electrical scanner / DAQ, 016): stand-in for the scanner and,
on a second port, for its CPPI boards (LANTAFEN_Box3 junction box, LANTAFEN_ElectricBoard measuring board).

Scanner (SCPI over TCP, text lines, no echo unless echo=1). State: identity, clock (an offset to the host
clock), the channel configurations of each module (kept as the JSON objects the host sent), the scan list and
its sweep clock (one sweep every sweep_ms while running; a pause freezes it), the DAQ run (state, scan count,
recorded sweeps) and the DAQ files it saves, the application (ETF) result files, the sensor library (protobuf
records), the sensor password switch, CJC and zero calibration records, and the SCPI error queue.
Every reading is computed from the channel's function, its position and the sweep number.
CPPI boards (option cppi_port=N: a second TCP listener on 127.0.0.1:N with binary CPPI frames): address 0xFF
is the junction box, 0x01 the measuring board; the box's switched channel is what the board reports measuring.
Replies: README.md beside simulator.py ("LANTAFEN").
"""
import base64
import json
import math
import re
import struct
import time
from datetime import datetime, timedelta

import scpi
import wire
from scpi import split_args
from wire import crc_ccitt, guid_text, pb_bytes, pb_double, pb_fields, pb_string, pb_varint

TCP_TERMINATOR = b"\n"
SERIAL_TERMINATOR = b"\n"

CAL_CODE = "3721"
DEVICE_TYPE = "LANTAFEN.Module.Channels.DI.%s, LANTAFEN.Module.Channels"
# Unit ids (LANTAFENBase.GetUnitByID).
C, V, MA, OHM, PERCENT, NOUNIT = 1001, 1240, 1211, 1281, 1342, 32767
# Sensor types (Data.LANTAFEN.SensorType) and the electrical function a header reports for them.
THERMISTOR_SENSORS, TC_SENSORS = {1, 11, 12, 20}, {4, 6}
INSTRUMENT_TYPES = {"SensorUUT": 0, "TransmitterUUT": 1, "RS": 2}


def unquote(text):
    text = text.strip()
    if len(text) >= 2 and text[0] == '"' and text[-1] == '"':
        return text[1:-1]
    return text


def class_of(obj):
    """The class name of a JSON object, from its $type (host or device form) or its ClassName."""
    t = obj.get("$type", "")
    if t:
        return t.split(",")[0].strip().split(".")[-1]
    return obj.get("ClassName", "DIFunctionChannelConfig")


def as_device(obj):
    """A JSON object with the instrument's own $type naming, $type first."""
    out = {"$type": DEVICE_TYPE % class_of(obj)}
    out.update((k, v) for k, v in obj.items() if k != "$type")
    return out


def items_of(value):
    """A JSON list as the host sends it: a plain array, or {"$type": List, "$values": [...]}."""
    if isinstance(value, dict):
        return value.get("$values", [])
    return value


def tick_text(dt):
    return dt.strftime("%Y-%m-%d %H:%M:%S ") + "%03d" % (dt.microsecond // 1000)


class Instrument(scpi.Instrument):
    def __init__(self, options):
        scpi.Instrument.__init__(self, options)
        self.serial = options.get("serial", "LTF2026120001")
        self.model = options.get("model", "LANTAFEN-8A")
        self.version = options.get("version", "LANTAFEN V1.05")
        self.vpid = options.get("vpid", "2E19,011E")   # DIAGnostic:SYSTem:VPID?: <vid hex>,<pid hex>
        self.sweep_s = float(options.get("sweep_ms", "10")) / 1000.0
        self.modules = {}          # module index -> list of channel configs (JSON objects)
        self.scan = []             # channel names in scan order
        self.nplc = 100
        self.run_s = 0.0           # sweep clock: seconds run so far (excluding the current run)
        self.running_since = None  # monotonic time the clock last started, None when stopped or paused
        self.wall0 = datetime.now()  # host time of sweep 0
        self.pauses = []           # (sweeps done at the pause, its length in seconds)
        self.paused_at = None
        self.daq_state = 0         # DAQScanState: 0 prepare, 2 scanning, 3 paused, 4 stopped, 5 finished
        self.daq_count = 255       # 255 = continuous
        self.daq_first = 0
        self.daq_started = None
        self.daq_files = []        # dicts: Name, FileFullName, data, UpdateTime
        self.sensors = []          # dicts: id (bytes), type, name, sn, readonly, record (bytes), header (bytes)
        self.sensor_password = 0
        self.cjc = {}
        self.zero = {}
        self.app_files = {"ETF": [self.etf_record(options)]}
        self.box_channel = 0
        self.box_code = options.get("box_code", "JB3-0001")
        self.box_label = "Junction box"
        self.board_serial = options.get("board_serial", "EB2026120001")
        self.board_configs = {}
        self.board_scanning = True
        if "cppi_port" in options:
            wire.listen_cppi(int(options["cppi_port"]), self.cppi)

    # ---- readings ---------------------------------------------------------------------------
    def sweeps(self):
        run = self.run_s + (time.monotonic() - self.running_since if self.running_since is not None else 0.0)
        return int(run / self.sweep_s)

    def pause_clock(self):
        if self.running_since is not None:
            self.run_s += time.monotonic() - self.running_since
            self.running_since = None
            self.paused_at = (self.sweeps(), time.monotonic())

    def resume_clock(self):
        if self.running_since is None:
            if self.paused_at is not None:
                self.pauses.append((self.paused_at[0], time.monotonic() - self.paused_at[1]))
                self.paused_at = None
            self.running_since = time.monotonic()

    def start_clock(self):
        self.run_s, self.running_since = 0.0, time.monotonic()
        self.wall0, self.pauses, self.paused_at = datetime.now(), [], None

    def channel(self, name):
        for configs in self.modules.values():
            for c in configs:
                if c.get("Name") == name:
                    return c
        return None

    def all_names(self):
        return [c.get("Name") for m in sorted(self.modules) for c in self.modules[m]]

    def value(self, name, k):
        """(class, raw value, raw unit, temperature or None): the channel's reading at sweep k."""
        cls = class_of(self.channel(name) or {})
        i = self.all_names().index(name) if name in self.all_names() else 0
        t = 20.0 + 0.5 * i + 0.05 * math.sin(k / 7.0)
        if cls == "DIFunctionTCChannelConfig":
            return "DITemperatureReading", 0.00004 * t, V, t
        if cls in ("DIFunctionRTDChannelConfig", "DIFunctionFrontRTDChannelConfig"):
            return "DITemperatureReading", 100.0 * (1 + 0.00385 * t), OHM, t
        if cls == "DIFunctionThermistorChannelConfig":
            return "DITemperatureReading", 10000.0 * math.exp(-0.04 * (t - 25.0)), OHM, t
        if cls == "DIFunctionCurrentChannelConfig":
            return "DIReading", 12.0 + 0.1 * i + 0.01 * math.sin(k / 7.0), MA, None
        if cls == "DIFunctionResistanceChannelConfig":
            return "DIReading", 100.0 + i + 0.001 * math.sin(k / 7.0), OHM, None
        if cls == "DIFunctionSwitchChannelConfig":
            return "DIReading", float((k // 10) % 2), NOUNIT, None
        if cls == "DIFunctionTransmitterConfig":
            ma = 12.0 + 0.01 * math.sin(k / 7.0)
            return "DITransmitterReading", (ma - 4.0) / 16.0 * 100.0, PERCENT, ma
        return "DIReading", 1.0 + 0.001 * i + 0.0001 * math.sin(k / 7.0), V, None

    def sweep_time(self, k):
        """When sweep k was taken (instrument clock): sweeps follow each other sweep_s apart, pauses between."""
        paused = sum(length for done, length in self.pauses if k > done)
        return self.wall0 + self.clock_offset + timedelta(seconds=k * self.sweep_s + paused)

    def readings(self, count):
        done = self.sweeps()
        ks = list(range(max(1, done - count + 1), done + 1))
        out = []
        for name in self.scan:
            values = [self.value(name, k) for k in ks]
            if not values:
                continue
            cls, _, unit, _ = values[0]
            r = {"ChannelName": name, "Values": [round(v[1], 6) for v in values], "ValuesFiltered": [],
                 "DateTimeTicks": [{"TickTime": tick_text(self.sweep_time(k))} for k in ks],
                 "Unit": unit, "ValueDecimals": 4, "ClassName": cls, "cls": cls, "extra": [v[3] for v in values]}
            out.append(r)
        return out

    def readings_json(self, count):
        items = []
        for r in self.readings(count):
            obj = {"$type": DEVICE_TYPE % r["cls"]}
            obj.update((k, v) for k, v in r.items() if k not in ("cls", "extra"))
            if r["cls"] == "DITemperatureReading":
                obj.update(TempValues=[round(t, 4) for t in r["extra"]], TempUnit=C, TempDecimals=4)
            elif r["cls"] == "DITransmitterReading":
                obj.update(InputValues=[round(t, 5) for t in r["extra"]], InputUnit=MA, InputUnitName="mA", InputDecimals=4)
            items.append(obj)
        return json.dumps(items, ensure_ascii=False)

    def readings_pb(self, count):
        """List<DIReading> as protobuf-net writes it: field 1 per item, each a DIClassName message whose
        field 100 holds the DIReading part (its subtype, when there is one, first in field 201 / 205)."""
        out = b""
        for r in self.readings(count):
            reading = b""
            if r["cls"] == "DITemperatureReading":
                sub = b"".join(pb_double(1, t) for t in r["extra"]) + pb_varint(2, C) + pb_varint(3, 4)
                reading += pb_bytes(201, sub)
            elif r["cls"] == "DITransmitterReading":
                sub = b"".join(pb_double(1, t) for t in r["extra"]) + pb_varint(2, MA) + pb_string(3, "mA") + pb_varint(4, 4)
                reading += pb_bytes(205, sub)
            reading += pb_string(1, r["ChannelName"]) + b"".join(pb_double(2, v) for v in r["Values"])
            reading += pb_varint(5, r["Unit"]) + pb_varint(6, r["ValueDecimals"])
            out += pb_bytes(1, pb_bytes(100, reading) + pb_string(1, r["ClassName"]))
        return out

    # ---- DAQ ----------------------------------------------------------------------------------
    def update_daq(self):
        if self.daq_state in (2, 3) and self.daq_count != 255 and self.sweeps() - self.daq_first >= self.daq_count:
            self.finish_daq(5)

    def finish_daq(self, state):
        last = self.sweeps()
        if self.daq_count != 255:
            last = min(last, self.daq_first + self.daq_count)
        rows = ["Sweep,Time," + ",".join(self.scan)]
        for k in range(self.daq_first + 1, last + 1):
            rows.append("%d,%s,%s" % (k - self.daq_first, tick_text(self.sweep_time(k)),
                                      ",".join("%.6f" % self.value(n, k)[1] for n in self.scan)))
        data = ("\r\n".join(rows) + "\r\n").encode("ascii")
        stamp = self.daq_started.strftime("%Y%m%d_%H%M%S") + "_%d" % (len(self.daq_files) + 1)
        self.daq_files.append({"Name": "DAQ_" + stamp, "FileFullName": "/DAQ/DAQ_%s.csv" % stamp, "data": data,
                               "UpdateTime": self.now()})
        self.daq_state = state

    def file_item(self, f, app_type):
        return {"ClassName": "FileResultItem", "ApplicationType": app_type, "Name": f["Name"],
                "FileFullName": f["FileFullName"], "Operator": f.get("Operator", ""), "Length": len(f["data"]),
                "UpdateTime": f["UpdateTime"].strftime("%Y-%m-%dT%H:%M:%S")}

    # ---- application files --------------------------------------------------------------------
    def etf_record(self, options):
        """One space-temperature-field (ETF) result the instrument holds (PBDataSaveModel_ETF)."""
        op = options.get("etf_operator", "QA")
        data = (pb_string(1, op) + pb_string(2, options.get("etf_test", "Oven 1")) + pb_string(3, "survey")
                + pb_string(6, "9 points") + pb_varint(11, 60) + pb_double(21, 120.25))
        return {"Name": "ETF_0001", "FileFullName": "/TDATa/ETF/ETF_0001.pb", "Operator": op, "data": data,
                "UpdateTime": datetime(2026, 12, 1, 9, 30, 0)}

    # ---- sensors ------------------------------------------------------------------------------
    def add_sensor(self, sensor_type, text):
        try:
            record = base64.b64decode(text, validate=True)
            f = pb_fields(record)
        except (ValueError, IndexError, struct.error):
            return self.error(-224)
        ident = f.get(1, [b""])[0]
        stype = f.get(3, [sensor_type])[0]
        if stype != sensor_type:
            return self.error(-221)
        function = 4 if stype in THERMISTOR_SENSORS else 100 if stype in TC_SENSORS else 3
        header = pb_bytes(1, ident)
        header += pb_string(2, f[2][0].decode("utf-8")) if 2 in f else b""
        header += pb_string(3, f[20][0].decode("utf-8")) if 20 in f else b""
        header += pb_varint(4, function)
        header += pb_bytes(5, f[10][0]) if 10 in f else b""
        header += pb_varint(6, f[11][0]) if 11 in f else b""
        sensor = {"id": ident, "type": stype, "name": f[2][0].decode("utf-8") if 2 in f else "",
                  "sn": f[20][0].decode("utf-8") if 20 in f else "", "readonly": bool(f.get(30, [0])[0]),
                  "record": record, "header": header}
        self.sensors = [s for s in self.sensors if s["id"] != ident] + [sensor]
        return None

    def headers_reply(self, sensors):
        data = b"".join(pb_bytes(1, s["header"]) for s in sensors)
        return "SENSORHEADERS," + wire.record(data)

    def search(self, prefix, text):
        if INSTRUMENT_TYPES.get(prefix) != 0:
            return self.headers_reply([])
        c = pb_fields(base64.b64decode(text))
        found = self.sensors
        if not c.get(1, [0])[0]:
            types = c.get(2, [])
            if types:
                found = [s for s in found if s["type"] in types]
            words = [w.lower() for w in re.split(r"[,\s]+", c.get(4, [b""])[0].decode("utf-8")) if w]
            if words:
                found = [s for s in found if any(w in s["name"].lower() or w in s["sn"].lower() for w in words)]
            if c.get(6, [0])[0]:
                found = [s for s in found if s["readonly"] == bool(c.get(3, [0])[0])]
        return self.headers_reply(found)

    # ---- protocol -----------------------------------------------------------------------------
    def dispatch(self, line):
        header, _, arg = line.partition(" ")
        arg = arg.strip()
        h = header.upper()
        a = split_args(arg)
        self.update_daq()
        if h == "*CLS":
            self.errors.clear()
            return None
        if h == "*RST":
            self.__init__({k: v for k, v in self.options.items() if k != "cppi_port"})  # the boards stay
            return None
        if h == "*ESR?":
            return "0"
        if h == "SYSTEM:ERROR?":
            return self.next_error()
        if h == "255:R:OVER":
            return "255:F:OVER:%s%s" % (self.version, " ECHO" if self.echo else "")
        # identity
        if h == "DIAGNOSTIC:VERSION?":
            return self.version
        if h == "DIAGNOSTIC:IDN?":
            return self.serial
        if h == "DIAGNOSTIC:IDN":
            if not arg:
                return self.error(-109)
            if len(arg) > 32:
                return self.error(-222)
            self.serial = arg
            return None
        if h == "DIAGNOSTIC:MODEL?":
            return self.model
        if h == "DIAGNOSTIC:MODEL":
            return self.error(-221)  # the model is set in the factory only
        if h == "DIAGNOSTIC:SYSTEM:VPID?":
            return self.vpid
        # clock
        if h == "SYSTEM:DATE?":
            return self.date_reply()
        if h == "SYSTEM:TIME?":
            return self.time_reply()
        if h in ("SYSTEM:DATE", "SYSTEM:TIME"):
            return self.set_clock(a, scpi.DATE_FIELDS if h == "SYSTEM:DATE" else scpi.TIME_FIELDS, missing=-109, invalid=-222)
        # channel configuration
        if h == "JSON:MODULE:CONFIG":
            index, _, text = arg.partition(",")
            try:
                configs = [as_device(c) for c in items_of(json.loads(unquote(text)))]
                index = int(index)
            except ValueError:
                return self.error(-224)
            if not 0 <= index <= 4:
                return self.error(-222)
            self.modules[index] = configs
            return None
        if h == "JSON:MODULE:CONFIG?":
            try:
                index = int(arg)
            except ValueError:
                return self.error(-224)
            return json.dumps(self.modules.get(index, []), ensure_ascii=False)
        if h == "JSON:MODULE:INFORMATION?":
            return json.dumps([{"ClassName": "DIModuleInfo", "ModuleIndex": m, "Name": "Module %d" % m}
                               for m in sorted(self.modules)])
        # scanning
        if h in ("JSON:SCAN:START", "JSON:SCAN:MULT:START"):
            try:
                infos = json.loads(unquote(arg))
            except ValueError:
                return self.error(-224)
            infos = items_of(infos) if h == "JSON:SCAN:MULT:START" else [infos]
            names = [i.get("ChannelName") for i in infos]
            if not names or any(self.channel(n) is None for n in names):
                return self.error(-224)
            self.scan = names
            self.nplc = infos[0].get("NPLC", 100)
            self.start_clock()
            return None
        if h == "JSON:SCAN:START?":
            infos = [{"$type": DEVICE_TYPE % "DIScanInfo", "ChannelName": n, "NPLC": self.nplc, "ClassName": "DIScanInfo"}
                     for n in self.scan]
            return json.dumps(infos if arg == "1" else (infos[0] if infos else {}))
        if h == "SCAN:STOP":
            self.pause_clock()
            self.scan = []
            return None
        if h == "JSON:SCAN:DATA?":
            return self.readings_json(int(a[0]) if a and a[0] else 1)
        if h == "PB:MEASURE:SCAN:SDATA?":
            data = self.readings_pb(int(a[0]) if a and a[0] else 1)
            return "SDATA," + wire.record(data)
        if h == "SCAN:DATA:LAST?":
            parts = []
            for r in self.readings(1):
                field = "%s,%.6f,%d" % (r["ChannelName"], r["Values"][-1], r["Unit"])
                if arg in ("", "2"):
                    field += ",%d" % ((self.sweep_time(self.sweeps()) - datetime(1970, 1, 1)).total_seconds() * 1000)
                parts.append(field)
            return ";".join(parts)
        # DAQ
        if h == "PATTERN:DAQ:MGR?":
            return str(self.daq_state)
        if h == "PATTERN:DAQ:MGR":
            try:
                state = int(arg)
            except ValueError:
                return self.error(-224)
            if state == 2:
                if not self.scan:
                    return self.error(-221)  # nothing to scan
                if self.daq_state != 3:
                    self.daq_first, self.daq_started = self.sweeps(), self.now()
                self.resume_clock()
                self.daq_state = 2
            elif state == 3:
                if self.daq_state != 2:
                    return self.error(-221)
                self.pause_clock()
                self.daq_state = 3
            elif state == 4:
                if self.daq_state not in (2, 3):
                    return self.error(-221)
                self.finish_daq(4)
            else:
                return self.error(-224)
            return None
        if h == "PATTERN:DAQ:MGR:LIST?":
            return ",".join([str(len(self.scan))] + self.scan)
        if h == "PATTERN:DAQ:MGR:SCONFIG":
            try:
                count, nplc = int(a[0]), int(a[1])
            except (ValueError, IndexError):
                return self.error(-109)
            if not (1 <= count <= 253 or count == 255) or nplc not in (100, 1000, 4000):
                return self.error(-222)
            self.daq_count, self.nplc = count, nplc
            return None
        if h == "PATTERN:DAQ:MGR:SCONFIG?":
            return "%d,%d" % (self.daq_count, self.nplc)
        if h == "PATTERN:DAQ:COUNT?":
            return str(len(self.daq_files))
        if h == "PATTERN:DAQ:HEADER:JSON?":
            start, length = int(a[0]), int(a[1])
            return json.dumps([self.file_item(f, 999) for f in self.daq_files[start:start + length]])
        if h == "PATTERN:DAQ:DATA?":
            f = next((f for f in self.daq_files if f["FileFullName"] == a[0]), None)
            if f is None:
                return self.error(-224)
            offset, n = int(a[1]), int(a[2])
            chunk = f["data"][offset:offset + n]
            return "%s,%d" % (base64.b64encode(chunk).decode(), len(f["data"]))
        if h == "PATTERN:DAQ:DATA:DELETE":
            names = unquote(arg).split("|")
            self.daq_files = [f for f in self.daq_files if f["FileFullName"] not in names and f["Name"] not in names]
            return None
        # application files
        m = re.fullmatch(r"TDATA:COUNT:(\w+)\?", h)
        if m:
            return str(len(self.app_files.get(m.group(1), [])))
        m = re.fullmatch(r"JSON:TDINFO:(\w+)\?", h)
        if m:
            start, num = int(a[0]), int(a[1])
            files = self.app_files.get(m.group(1), [])
            return json.dumps([self.file_item(f, 11) for f in files[max(0, start - 1):max(0, start - 1) + num]])
        m = re.fullmatch(r"PB:TDATA:(\w+)\?", h)
        if m:
            f = next((f for f in self.app_files.get(m.group(1), []) if f["FileFullName"] == unquote(arg)), None)
            if f is None:
                return self.error(-224)
            return 'PBDATA,"%s","%d"' % (base64.b64encode(f["data"]).decode(), crc_ccitt(f["data"]))
        # sensor library
        if h == "SENSOR:SETSENSORINFO:ADD":
            if len(a) != 2:
                return self.error(-109)
            return self.add_sensor(int(a[0]), a[1])
        if h == "SENSOR:COUNT?":
            return str(sum(1 for s in self.sensors if s["type"] == int(arg)))
        if h == "SENSOR:CATALOG?":
            kind, offset, count = int(a[0]), int(a[1]), int(a[2])
            return self.headers_reply([s for s in self.sensors if s["type"] == kind][offset:offset + count])
        if h == "SENSOR:SEARCH?":
            try:
                return self.search(a[0], a[1])
            except (ValueError, IndexError):
                return self.error(-224)
        if h == "SENSOR:INFORMATIONS?":
            for s in self.sensors:
                if guid_text(s["id"]) == unquote(arg).lower():
                    return "SENSORINFO," + wire.record(s["record"])
            return self.error(-224)
        if h == "SENSOR:DELETE":
            ids = a[1].lower().split("|") if len(a) > 1 else []
            self.sensors = [s for s in self.sensors if guid_text(s["id"]) not in ids]
            return None
        if h == "SYSTEM:PASSWORD:ENABLE:SENSOR?":
            return str(self.sensor_password)
        if h == "SYSTEM:PASSWORD:ENABLE:SENSOR":
            if arg not in ("0", "1"):
                return self.error(-224)
            self.sensor_password = int(arg)
            return None
        # calibration
        if h == "CALIBRATION:ELECTRICITY:DATA:CJC":
            if len(a) != 8:
                return self.error(-109)
            if a[1] != CAL_CODE:
                return self.error(-221)
            try:
                date = datetime(int(a[5]), int(a[6]), int(a[7]))
                self.cjc[(a[0].upper(), a[2], int(a[3]))] = (float(a[4]), date)
            except ValueError:
                return self.error(-222)
            return None
        if h == "CALIBRATION:ELECTRICITY:DATA:CJC?":
            if len(a) != 4 or a[1] != CAL_CODE:
                return self.error(-221)
            offset, date = self.cjc.get((a[0].upper(), a[2], int(a[3])), (0.0, None))
            d = date or datetime(2000, 1, 1)
            return "%s,%s,%d,%d,%s,%d,%d,%d" % (a[3], a[2], 1 if a[0].upper() == "MANUFACTOR" else 0,
                                                1 if date else 0, repr(offset), d.year, d.month, d.day)
        if h == "CALIBRATION:ELECTRICITY:CLEAR":
            roles = {"70": ("MANUFACTOR",), "85": ("USER",), "255": ("MANUFACTOR", "USER")}
            if len(a) != 2 or a[1] not in roles:
                return self.error(-224)
            if a[0] == "5":   # CalScanFunction.Cjc: the CJC records of those roles
                for key in [k for k in self.cjc if (k[0] if k[0] == "MANUFACTOR" else "USER") in roles[a[1]]]:
                    del self.cjc[key]
            return None
        if h == "CALIBRATION:ELECTRICITY:ZEROCAL":
            if len(a) != 7:
                return self.error(-109)
            try:
                function, rng, value, unit = int(a[0]), int(a[1]), float(a[2]), int(a[3])
                date = datetime(int(a[4]), int(a[5]), int(a[6]))
            except ValueError:
                return self.error(-224)
            if not (0 <= function <= 4 and 0 <= rng <= 6):
                return self.error(-222)
            self.zero[(function, rng)] = (value, unit, date)
            return None
        if h == "CALIBRATION:ELECTRICITY:ZEROCAL?":
            value, unit, date = self.zero.get((int(a[0]), int(a[1])), (0.0, V, datetime(2000, 1, 1)))
            return "%s,%d,%s" % (repr(value), unit, date.strftime("%Y-%m-%d"))
        if h == "CALIBRATION:ELECTRICITY:CZERO":
            if len(a) != 2:
                return self.error(-109)
            try:
                self.zero.pop((int(a[0]), int(a[1])), None)
            except ValueError:
                return self.error(-224)
            return None
        return self.error(-113)

    # ---- CPPI boards ----------------------------------------------------------------------------
    def cppi(self, address, instruction, payload):
        if address == 0xFF:   # LANTAFEN_Box3, the junction box
            if instruction == 500:
                if len(payload) != 2:
                    return None
                self.box_channel = payload[0] * 100 + payload[1]
                return b""
            texts = {4: self.box_code, 6: "LANTAFEN-M3 V1.02", 8: "M3-HW V2.0", 10: self.box_label,
                     904: self.box_code, 906: "JB3 V1.00", 908: "JB3-HW V1.0"}
            if instruction in texts:
                return texts[instruction].encode("ascii")
            if instruction == 5:
                self.box_code = payload.decode("ascii")
                return b""
            if instruction == 11:
                self.box_label = payload.decode("ascii")
                return b""
            return None
        if address == 0x01:   # LANTAFEN_ElectricBoard, the measuring board
            texts = {2: "T02-LANTAFEN_ElectricBoard", 4: self.board_serial, 6: "EB V2.03", 8: "EB-HW V1.1"}
            if instruction in texts:
                return texts[instruction].encode("ascii")
            if instruction == 5:
                self.board_serial = payload.decode("ascii")
                return b""
            if instruction == 516:
                self.board_scanning = False
                return b""
            if instruction == 515:
                self.board_scanning = True
                return b"OK"
            if instruction == 550 and len(payload) >= 11:
                self.board_configs[payload[0:2]] = bytes(payload[:11])
                return b"OK"
            if instruction == 551:
                return b"".join(self.board_configs.get(payload[i:i + 2], payload[i:i + 2] + bytes(9))
                                for i in range(0, len(payload) - 1, 2))
            if instruction == 0x0205:
                k = self.sweeps()
                record = (struct.pack(">H", self.box_channel) + bytes([0, 0])
                          + struct.pack(">d", 100.0 + 0.001 * math.sin(k / 7.0)) + bytes(6))
                head = bytes(4) + bytes(2) + bytes([1, 1, 1, 1]) + bytes([1 if self.board_scanning else 0])
                ticks = struct.pack(">q", int(time.time() * 1e7))
                return head + struct.pack(">H", self.box_channel) + bytes([1]) + record + ticks
            return None
        return None

