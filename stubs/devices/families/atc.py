"""ATC family (dry-block temperature calibrator, 008): SCPI over TCP, command echo optional (off by default).

Stands in for the ATC instrument and, through the CPPI tunnels DIAGnostic:ElECtricity:COMMand and
DIAGnostic:CONTroller:COMMand, its electrical and controller boards.
State: the block temperature (kept in degC), which approaches the target exponentially (time constant TAU
seconds) once a target is set; the stability band; the display unit; the TC profiles of the measurement
channels; the keyboard lock; the host description (DIAGnostic:SYSTem:VPID); the WiFi network; the languages on
offer; the 24 V output of the electrical board; the sensor library, tasks and results (protobuf records kept as
sent); stored files; identity (serial number, model, versions); the clock (an offset to the host clock); and the
SCPI error queue.
Replies: README.md beside simulator.py ("ATC").
"""
import base64
import struct

import scpi
import wire
from lag import Lag
from records import UNIT_NAMES, Records
from scpi import keyword, split_args
from wire import crc_ccitt, pb_bytes, pb_fields, pb_list, pb_varint, read_varint

TCP_TERMINATOR = b"\n"
SERIAL_TERMINATOR = b"\n"

# Temperature unit ids (as Selbera.Domain's TemperatureUnit numbers them): to degC and back.
TO_C = {1000: lambda v: v - 273.15, 1001: lambda v: v, 1002: lambda v: (v - 32.0) / 1.8}
FROM_C = {1000: lambda c: c + 273.15, 1001: lambda c: c, 1002: lambda c: c * 1.8 + 32.0}
SPAN = {1000: 1.0, 1001: 1.0, 1002: 1.8}  # size of one degree of the unit in degC-steps, for differences
# Thermocouple types the channels accept, with their ranges in degC.
TC_RANGES = {"S": (-50, 1768), "R": (-50, 1768), "B": (250, 1820), "K": (-200, 1372), "N": (-200, 1300),
             "E": (-200, 1000), "J": (-210, 1200), "T": (-200, 400)}
CJC_MODES = ("FIX", "USER")
VPIDS = ("MICRosoft", "TelveRia")  # the host descriptions DIAGnostic:SYSTem:VPID takes
STATE_STOP, STATE_HEATING, STATE_COOLING, STATE_STABLE = 0, 1, 2, 3


def fmt(value):
    return repr(float(value))


def first(fields, number, default=None):
    return fields.get(number, [default])[0]


class Instrument(scpi.Instrument, Records):
    def __init__(self, options):
        scpi.Instrument.__init__(self, dict(options))
        self.serial = options.get("serial", "ATC2026120001")
        self.model = options.get("model", "ATC-650B")
        self.version = options.get("version", "ATC-650B V2.03")
        self.eb_version = options.get("eb_version", "ATC-EB V1.02")
        self.cb_version = options.get("cb_version", "ATC-CB V1.05")
        self.min_c = float(options.get("min_c", "-30"))
        self.max_c = float(options.get("max_c", "660"))
        self.ambient_c = float(options.get("ambient_c", "23"))
        self.block = Lag(self.ambient_c, float(options.get("tau", "0.3")))
        self.controlling = False
        self.stability_c = 0.05
        self.unit = 1001
        self.channels = {}
        self.power24 = 0
        self.keyboard = 1  # SYSTem:KLOCk as ATCBase sends it: 1 the keys open, 0 locked
        self.vpid = options.get("vpid", "MICRosoft")  # DIAGnostic:SYSTem:VPID?: the description last chosen
        self.ssid = ""  # the WiFi network of the last SYSTem:COMMunicate:SOCKet:WLAN:CONNect
        self.languages = "zh-CN,en-US"  # the languages the instrument offers (DIAGnostic:LANGuage:CONFig?)
        self.sensors = []
        self.init_records(options, (self.min_c, self.max_c), self.block.tau, self.ambient_c)
        self.files = {}

    # ---- physics -------------------------------------------------------------------------
    def block_c(self):
        return self.block.value()

    def move_to(self, target_c):
        start = self.block_c()
        self.block.move_to(target_c)
        self.controlling = True
        unit = self.unit
        self.logger.record(self.now(), start, target_c, self.block.tau, UNIT_NAMES[unit], FROM_C[unit])

    def state(self):
        if not self.controlling:
            return STATE_STOP
        t = self.block_c()
        if abs(t - self.block.target) <= self.stability_c:
            return STATE_STABLE
        return STATE_HEATING if t < self.block.target else STATE_COOLING

    def show(self, celsius):
        return FROM_C[self.unit](celsius)

    # ---- protocol --------------------------------------------------------------------------
    def dispatch(self, line):
        if line == "255:R:OVER":
            # The ConST probe of ATCBase.Initialize: only an echoing instrument answers it.
            return "255:F:OVER:ECHO" if self.echo else None
        return scpi.Instrument.dispatch(self, line)

    def commands(self, match, query, arg):
        if not query and (match("DIAGnostic", "MODel") or match("SYSTem", "DATE") or match("SYSTem", "TIME")):
            return self.error(-113)  # the ATC takes no model, date or time setting
        if match("UNIT", "TEMPerature"):
            if query:
                return str(self.unit)
            unit = self.integer(arg)
            if unit not in TO_C:
                return self.error(-224)
            self.unit = unit
            return None
        if match("SYSTem", "KLOCk"):
            if query:
                return str(self.keyboard)
            if self.integer(arg) not in (0, 1):
                return self.error(-224)
            self.keyboard = self.integer(arg)
            return None
        if match("DIAGnostic", "SYSTem", "VPID"):
            if query:
                return self.vpid
            chosen = [v for v in VPIDS if keyword(v, arg.strip())]
            if not chosen:
                return self.error(-224)
            self.vpid = chosen[0]
            return None
        if match("SYSTem", "COMMunicate", "SOCKet", "WLAN", "CONNect") and not query:
            args = split_args(arg)
            if len(args) != 3 or not args[0]:
                return self.error(-224)
            self.ssid = args[0]
            return None
        if match("SYSTem", "COMMunicate", "SOCKet", "WLAN", "SSID") and query:
            return self.ssid
        if match("DIAGnostic", "LANGuage", "CONFig") and query:
            return self.languages
        if match("SOURce", "TEMPerature", "TARGet"):
            if query:
                return "%s,%d" % (fmt(self.show(self.block.target)), self.unit)
            return self.set_target(arg.split(",")[:2])
        if match("SOURce", "TEMPerature", "STATus", "CONTrol") and not query:
            return self.set_target(arg.split(",")[:2])
        if match("SOURce", "TEMPerature", "STATus") and query:
            return str(self.state())
        if match("SOURce", "TEMPerature", "STABility"):
            if query:
                return "%s,%d" % (fmt(self.stability_c * SPAN[self.unit]), self.unit)
            value, unit = self.value_and_unit(arg)
            if value is None:
                return None
            if not 0 < value / SPAN[unit] <= 10:
                return self.error(-222)
            self.stability_c = value / SPAN[unit]
            return None
        if match("MEASure", "SCALar", "CONTrol") and query:
            # unit,measured,deviation,state,heating power %,fan power %,stable,arrived
            t = self.block_c()
            state = self.state()
            heating = 0.0 if state in (STATE_STOP, STATE_COOLING) else min(100.0, abs(self.block.target - t) * 10)
            fan = 100.0 if state == STATE_COOLING else 20.0
            return "%d,%s,%s,%d,%s,%s,%d,%d" % (self.unit, fmt(self.show(t)), fmt((t - self.block.target) * SPAN[self.unit]),
                                                state, fmt(heating), fmt(fan), state == STATE_STABLE, state == STATE_STABLE)
        n = match("SENSe", "ELECtricity", "TCCHannel#")
        if n:
            return self.tc_channel(n[0], query, arg)
        if match("MEASure", "SCALar", "CH") and query:
            return self.channel_values(arg.strip().upper())
        if match("SENSor", "SETSensorinfo", "ADD") and not query:
            return self.add_sensor(arg)
        if match("SENSor", "SEARch") and query:
            return self.search_sensors(arg)
        if match("TASK", "ADD", "TEST") and not query:
            return self.add_record(self.tasks, arg)
        if match("TASK", "ADD", "RESult") and not query:
            return self.add_record(self.results, arg)
        if match("TASK", "TEST", "COUNt") and query:
            return str(len(self.tasks.items))
        if match("TASK", "RESult", "COUNt") and query:
            return str(len(self.results.items))
        if match("TASK", "TEST", "CATalog") and query:
            return self.catalog(self.tasks.records(), arg)
        if match("TASK", "RESult", "CATalog") and query:
            return self.catalog(self.results.records(), arg)
        if match("TASK", "TEST", "INFo") and query:
            return self.record(self.tasks, arg)
        if match("TASK", "RESult", "INFo") and query:
            return self.record(self.results, arg)
        if match("TASK", "DELete") and not query:
            return self.delete(arg)
        reply = self.record_commands(match, query, arg)
        if reply is not False:
            return reply
        if match("MMEMory", "FILE") and not query:
            return self.write_file(arg)
        if match("MMEMory", "DATA") and query:
            name = arg.strip().strip('"')
            if name not in self.files:
                return self.error(-256)
            data = self.files[name]
            return wire.record(data)
        if match("DIAGnostic", "ELECtricity", "COMMand") and not query:
            return self.cppi(arg, "electrical")
        if match("DIAGnostic", "CONTroller", "COMMand") and not query:
            return self.cppi(arg, "controller")
        return scpi.Instrument.commands(self, match, query, arg)

    # ---- temperature control ---------------------------------------------------------------
    def value_and_unit(self, arg):
        parts = arg.split(",")
        try:
            value = float(parts[0])
            unit = int(parts[1]) if len(parts) > 1 else self.unit
        except (ValueError, IndexError):
            return self.error(-224), None
        if unit not in TO_C:
            return self.error(-224), None
        return value, unit

    def set_target(self, parts):
        value, unit = self.value_and_unit(",".join(parts))
        if value is None:
            return None
        celsius = TO_C[unit](value)
        if not self.min_c <= celsius <= self.max_c:
            return self.error(-222)
        self.move_to(celsius)
        return None

    # ---- measurement channels --------------------------------------------------------------
    def tc_channel(self, channel, query, arg):
        if channel not in (1, 2):
            return self.error(-224)
        if query:
            profile = self.channels.get(channel)
            if profile is None:
                return self.error(-224)
            lower, upper = TC_RANGES[profile["sensor"]]
            return "TC,%d,%s,%s,%s,%s,%s" % (self.unit, fmt(self.show(lower)), fmt(self.show(upper)),
                                            profile["sensor"], profile["cjc"], fmt(profile["cjc_value"]))
        parts = [p.strip() for p in arg.split(",")]
        if len(parts) < 3:
            return self.error(-109)
        sensor, cjc = parts[0].strip('"'), parts[1].upper()
        try:
            cjc_value = float(parts[2])
        except ValueError:
            return self.error(-224)
        if sensor not in TC_RANGES or cjc not in CJC_MODES:
            return self.error(-224)
        self.channels[channel] = {"sensor": sensor, "cjc": cjc, "cjc_value": cjc_value}
        return None

    def channel_reading(self, channel, item):
        """PV: the temperature the channel's sensor reads in the block (display unit); SV: its signal
        (a thermocouple's mV against the cold junction, else a Pt100's ohm); TV: the cold-junction
        temperature; FV: 0."""
        t = self.block_c()
        profile = self.channels.get(channel)
        cjc = profile["cjc_value"] if profile and profile["cjc"] == "FIX" else self.ambient_c
        if item == "PV":
            return self.show(t)
        if item == "SV":
            return 0.0407 * (t - cjc) if profile else 100.0 * (1 + 0.00385 * t)
        if item == "TV":
            return self.show(cjc)
        return 0.0

    def channel_values(self, item):
        if item not in ("PV", "SV", "TV", "FV"):
            return self.error(-224)
        return "%s,%s" % (fmt(self.channel_reading(1, item)), fmt(self.channel_reading(2, item)))

    # ---- sensor library, tasks and results (protobuf records) -----------------------------
    def add_sensor(self, arg):
        kind, _, data = arg.partition(",")
        try:
            record = base64.b64decode(data.strip().strip('"'), validate=True)
            fields = pb_fields(record)
        except (ValueError, IndexError):
            return self.error(-224)
        self.sensors.append(fields)
        return None

    def search_sensors(self, arg):
        try:
            condition = pb_fields(base64.b64decode(arg.strip().strip('"'), validate=True))
        except (ValueError, IndexError):
            return self.error(-224)
        search_all = first(condition, 1, 0) == 1
        types = []
        for value in condition.get(2, []):
            # repeated enums come packed (bytes) or one by one (int)
            if isinstance(value, int):
                types.append(value)
            else:
                i = 0
                while i < len(value):
                    v, i = read_varint(value, i)
                    types.append(v)
        headers = []
        for s in self.sensors:
            kind = first(s, 3, 0)
            if not search_all and types and kind not in types:
                continue
            # SensorHeader: 1 Id, 2 Name, 3 SN, 4 Type, 5 IsReadOnly, 6 CalibrateDate, 7 IndateDays
            header = b""
            if 1 in s:
                header += pb_bytes(1, s[1][0])
            if 2 in s:
                header += pb_bytes(2, s[2][0])
            if 20 in s:
                header += pb_bytes(3, s[20][0])
            header += pb_varint(4, kind)
            if 30 in s:
                header += pb_varint(5, s[30][0])
            if 10 in s:
                header += pb_bytes(6, s[10][0])
            if 11 in s:
                header += pb_varint(7, s[11][0])
            headers.append(header)
        return wire.record(pb_list(headers))

    def add_record(self, store, arg):
        try:
            store.add(base64.b64decode(arg.strip().strip('"'), validate=True))
        except (ValueError, IndexError):
            return self.error(-224)
        return None

    def catalog(self, records, arg):
        try:
            start, count = [int(p) for p in arg.split(",")[-2:]]
        except ValueError:
            return self.error(-224)
        return wire.record(pb_list(records[start:start + count]))

    def found_catalog(self, found, numbers):
        if len(numbers) != 2:
            return self.error(-109)
        return wire.record(pb_list(found[numbers[0]:numbers[0] + numbers[1]]))

    def record(self, store, arg):
        record = store.find(arg)
        return self.error(-224) if record is None else wire.record(record)

    def delete(self, arg):
        kind, _, which = arg.partition(",")
        store = {"TASK": self.tasks, "RESULT": self.results}.get(kind.strip().upper())
        if store is None or not store.delete(which):
            return self.error(-224)
        return None

    # ---- files ------------------------------------------------------------------------------
    def write_file(self, arg):
        parts = arg.split(",")
        if len(parts) != 3:
            return self.error(-109)
        name, data, crc = (p.strip().strip('"') for p in parts)
        try:
            content = base64.b64decode(data, validate=True)
            expected = int(crc)
        except ValueError:
            return self.error(-224)
        if crc_ccitt(content) != expected:
            return self.error(-224)
        self.files[name] = content
        return None

    # ---- CPPI boards behind the tunnels -----------------------------------------------------
    def cppi(self, arg, board):
        return self.tunnel(arg, lambda instruction, payload: self.board_reply(board, instruction, payload))

    def board_reply(self, board, instruction, payload):
        if instruction == 6:
            return (self.eb_version if board == "electrical" else self.cb_version).encode("ascii")
        if board != "electrical":
            return None
        if instruction == 0x0392:  # 914: 24 V output on (1) or off (0)
            if len(payload) != 1 or payload[0] > 1:
                return None
            self.power24 = payload[0]
            return b""
        if instruction == 0x0393:  # 915: 24 V output state
            return bytes([self.power24])
        if instruction == 0x022B:  # 555: the measurement and supply status block
            return self.status_block()
        return None

    def status_block(self):
        """1 state byte, then big-endian singles: ChA final/original (1, 5), ChB final/original (9, 13),
        cold ends 1 and 2 final/original (17-29), external reference final/original (33, 37), its sampling
        time (int, 41), the alarm word (45), the 24 V rail (49), the board temperature (53), the 24 V
        loops of ChA and ChB (57, 61), +2.5/-2.5 V (65, 69), +5/-5 V (73, 77) and 6 V (81)."""
        t = self.block_c()
        rail = 24.0 if self.power24 else 0.0
        ohm = 100.0 * (1 + 0.00385 * t)
        singles = [t, ohm, t, ohm, self.ambient_c, 0.0, self.ambient_c, 0.0, t, ohm]
        block = bytes([0]) + b"".join(struct.pack(">f", v) for v in singles)
        block += struct.pack(">i", 1000) + struct.pack(">I", 0)
        block += b"".join(struct.pack(">f", v) for v in (rail, 35.0, rail, rail, 2.5, -2.5, 5.0, -5.0, 6.0))
        return block
