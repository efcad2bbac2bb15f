"""PCB family (temperature calibrator with controller and electrical boards, 010): SCPI over TCP, quiet.

Stands in for the PCB instrument (device class Selbera.Comm.Devices.PCB.PCB); RTC and UTC (005, families/rtc.py,
families/utc.py) are built on it. State: identity (serial number, model, versions), the temperature controller
(unit, set-point, measured temperature approaching the set-point with time constant TAU seconds, control state),
the manual outputs of the controller (heaters, fans), the electrical channels (a transmitter on the block: 4-20 mA
over 0..660 C, across 250 ohm), stored tasks and results (their protobuf bytes), the calibration-due date, the
clock (an offset to the host clock) and the SCPI error queue. The controller and electrical boards also answer
CPPI frames tunnelled in DIAGnostic:CONTroller:COMMand / DIAGnostic:ElECtricity:COMMand ("<base64 frame>"), and
with the option board_port=<port> the air-valve sub-board answers raw CPPI frames on that TCP port.
Replies: README.md beside simulator.py ("PCB, RTC, UTC").
"""
import base64
import math
import re
import socket
import struct
import threading
import time
from datetime import datetime, timedelta

TCP_TERMINATOR = b"\n"
SERIAL_TERMINATOR = b"\n"

TAU = 0.2
STABLE_BAND = 0.05
# Temperature unit ids (as Selbera.Domain's TemperatureUnit numbers them) and their conversion from Celsius.
TEMPERATURE_UNITS = {
    1000: (lambda c: c + 273.15, lambda k: k - 273.15),
    1001: (lambda c: c, lambda c: c),
    1002: (lambda c: c * 9.0 / 5.0 + 32.0, lambda f: (f - 32.0) * 5.0 / 9.0),
}
RANGE_C = (-40.0, 660.0)
MA_ID, V_ID = 1211, 1240
ERRORS = {
    -113: "Undefined header",
    -109: "Missing parameter",
    -224: "Illegal parameter value",
    -222: "Data out of range",
    -221: "Settings conflict",
}
# Controller states (Selbera.Domain.Thermology.ControllingTemperatureState).
STOP, HEATING, COOLING, STABLE = 0, 1, 2, 3


def keyword(pattern, token):
    """SCPI keyword match: the upper-case short form or the whole word, any case."""
    short = "".join(c for c in pattern if c.isupper() or c.isdigit() or c in "*?")
    return token.upper() in (short.upper(), pattern.upper())


def fmt(value):
    return repr(float(value))


def crc_ccitt(data):
    """CRC-16/CCITT, poly 0x1021, start 0 (the CPPI frame check)."""
    crc = 0
    for b in data:
        crc ^= b << 8
        for _ in range(8):
            crc = ((crc << 1) ^ 0x1021) if crc & 0x8000 else (crc << 1)
            crc &= 0xFFFF
    return crc


def cppi_frame(address, control, instruction, payload):
    body = bytes([address, control, instruction & 0xFF, instruction >> 8, len(payload) & 0xFF, len(payload) >> 8]) + payload
    crc = crc_ccitt(body)
    return body + bytes([crc & 0xFF, crc >> 8])


def cppi_parse(frame):
    """(address, control, instruction, payload) of a frame whose length and CRC hold, else None."""
    if len(frame) < 8:
        return None
    length = frame[4] | (frame[5] << 8)
    if len(frame) < 8 + length:
        return None
    body = frame[:6 + length]
    crc = crc_ccitt(body)
    if frame[6 + length] != crc & 0xFF or frame[7 + length] != crc >> 8:
        return None
    return frame[0], frame[1], frame[2] | (frame[3] << 8), frame[6:6 + length]


# ---- protobuf (as protobuf-net writes it: double fixed64, int/bool varint, string/message length-delimited) ----
def _varint(n):
    if n < 0:
        n += 1 << 64
    out = bytearray()
    while True:
        b = n & 0x7F
        n >>= 7
        if n:
            out.append(b | 0x80)
        else:
            out.append(b)
            return bytes(out)


def pb_double(field, value):
    return _varint(field << 3 | 1) + struct.pack("<d", value)


def pb_int(field, value):
    return _varint(field << 3) + _varint(int(value))


def pb_bytes(field, data):
    return _varint(field << 3 | 2) + _varint(len(data)) + data


def pb_string(field, text):
    return pb_bytes(field, text.encode("utf-8"))


class Instrument:
    MODEL = "PCB-660"
    FAMILY = "PCB"

    def __init__(self, options):
        self.options = options
        self.echo = options.get("echo", "0") == "1"
        self.serial = options.get("serial", self.FAMILY + "2026120001")
        self.model = options.get("model", self.MODEL)
        self.version = options.get("version", "%s V1.02" % self.MODEL)
        self.firmware = options.get("firmware", "%s V1.02" % self.MODEL)
        self.unit = 1001
        self.setpoint_c = None
        self.start_c = self.target_c = float(options.get("ambient_c", "23.0"))
        self.moved_at = time.monotonic()
        self.manual = [0.0] * 6
        self.cooling_mode = 0
        self.tasks = []
        self.results = []
        self.cal_due = None
        self.clock_offset = timedelta(0)
        self.errors = []
        self.board_valves = {}
        self.board_fans = {}
        self.board_leds = {}
        if options.get("board_port") and not getattr(self, "board_started", False):
            self.board_started = True
            self.start_board(int(options["board_port"]))

    # ---- physics -------------------------------------------------------------------------
    def temperature_c(self):
        t = time.monotonic() - self.moved_at
        return self.target_c + (self.start_c - self.target_c) * math.exp(-t / TAU)

    def state(self):
        if self.setpoint_c is None:
            return STOP
        now = self.temperature_c()
        if abs(now - self.setpoint_c) <= STABLE_BAND:
            return STABLE
        return HEATING if self.setpoint_c > now else COOLING

    def heating_power(self):
        """Percent of heater power: proportional to the distance to the set-point while heating."""
        if self.state() != HEATING:
            return 0.0
        return min(100.0, round(abs(self.setpoint_c - self.temperature_c()) * 10.0, 3))

    def fan_power(self):
        return 100.0 if self.state() == COOLING else self.manual[4] * 100.0

    def transmitter_ma(self):
        low, high = RANGE_C
        return 4.0 + 16.0 * (self.temperature_c() - low) / (high - low)

    def to_unit(self, celsius, unit=None):
        return TEMPERATURE_UNITS[unit or self.unit][0](celsius)

    def now(self):
        return datetime.now() + self.clock_offset

    # ---- protocol --------------------------------------------------------------------------
    def error(self, code):
        self.errors.append(code)
        return None

    def handle(self, request):
        reply = self.dispatch(request.strip())
        if not self.echo:
            return reply
        return request if reply is None else request + "\n" + reply

    def tokens(self, line):
        header, _, arg = line.partition(" ")
        tokens = header.lstrip(":").split(":")
        query = header.endswith("?")
        if query:
            tokens[-1] = tokens[-1][:-1]
        return tokens, query, arg.strip()

    def dispatch(self, line):
        tokens, query, arg = self.tokens(line)

        def match(*pattern):
            if len(pattern) != len(tokens):
                return None
            numbers = []
            for p, t in zip(pattern, tokens):
                m = re.fullmatch(r"([A-Za-z*]+)(\d*)", t)
                if not m:
                    return None
                word, num = m.groups()
                if p.endswith("#"):
                    if not keyword(p[:-1], word):
                        return None
                    numbers.append(int(num or "1"))
                elif num or not keyword(p, word):
                    return None
            return numbers or [None]

        return self.commands(match, query, arg)

    def commands(self, match, query, arg):
        if match("*CLS"):
            self.errors.clear()
            return None
        if match("*RST"):
            self.__init__(self.options)
            return None
        if match("SYSTem", "ERRor") and query:
            code = self.errors.pop(0) if self.errors else 0
            return '%d,"%s"' % (code, ERRORS.get(code, "No error"))
        if match("DIAGnostic", "VERSion") and query:
            return self.version
        if match("SYSTem", "VERSion") and query:
            part = arg.strip('"').upper()
            if part.startswith("CONT") or part.startswith("ELEC") or part.startswith("HARD"):
                return self.firmware
            return self.error(-224)
        if match("DIAGnostic", "IDN"):
            if query:
                return self.serial
            if not arg:
                return self.error(-109)
            self.serial = arg.strip('"')
            return None
        if match("DIAGnostic", "MODel"):
            if query:
                return self.model
            return self.error(-221)  # the model is set on the instrument only
        if match("UNIT", "TEMPerature"):
            if query:
                return str(self.unit)
            unit = self.integer(arg)
            if unit not in TEMPERATURE_UNITS:
                return self.error(-224)
            self.unit = unit
            return None
        if match("SOURce", "TEMPerature", "TARGet"):
            if query:
                c = self.setpoint_c if self.setpoint_c is not None else self.target_c
                return "%s,%d" % (fmt(self.to_unit(c)), self.unit)
            fields = arg.split(",")
            unit = self.integer(fields[1]) if len(fields) > 1 else self.unit
            value = self.number(fields[0])
            if value is None or unit not in TEMPERATURE_UNITS:
                return self.error(-224)
            celsius = TEMPERATURE_UNITS[unit][1](value)
            if not (RANGE_C[0] <= celsius <= RANGE_C[1]):
                return self.error(-222)
            self.setpoint_c = celsius
            self.start_c = self.temperature_c()
            self.target_c = celsius
            self.moved_at = time.monotonic()
            return None
        if match("SOURce", "TEMPerature", "STATus") and query:
            return str(self.state())
        if match("MEASure", "SCALar", "CONTrol") and query:
            return self.control_reply()
        if match("MEASure", "SCALar", "CH") and query:
            ma = self.transmitter_ma()
            return "%d,%s,%d,%s" % (MA_ID, fmt(round(ma, 6)), V_ID, fmt(round(ma * 0.25, 6)))
        if match("SENSe", "CONTrol", "STATus", "MANual"):
            values = [self.number(v) for v in arg.split(",")]
            if not values or None in values or any(v < 0 for v in values):
                return self.error(-224)
            self.manual = (values + [0.0] * 6)[:6]
            return None
        if match("SOURce", "TEMPerature", "OPTions", "COOLing"):
            if query:
                return str(self.cooling_mode)
            mode = self.integer(arg)
            if mode not in (0, 1, 2):
                return self.error(-224)
            self.cooling_mode = mode
            return None
        n = match("DIAGnostic", "CONTroller", "RUNinfo")
        if n and query:
            return self.runinfo(self.integer(arg))
        if match("Data", "Live") and query:
            return base64.b64encode(self.live_data()).decode("ascii")
        if match("DIAGnostic", "CONTroller", "COMMand") or match("DIAGnostic", "ELECtricity", "COMMand"):
            return self.tunnel(arg)
        if match("TASK", "ADD", "TEST"):
            return self.store(self.tasks, arg)
        if match("TASK", "ADD", "RESult"):
            return self.store(self.results, arg)
        if match("TASK", "TEST", "CATalog") and query:
            return self.catalog(self.tasks, arg)
        if match("TASK", "RESult", "CATalog") and query:
            return self.catalog(self.results, arg)
        if match("TASK", "RESult", "COUNt") and query:
            return str(len(self.results))
        if match("TASK", "DELete"):
            kind, _, which = arg.partition(",")
            records = self.tasks if keyword("TASK", kind) else self.results if keyword("RESult", kind) else None
            if records is None or which.strip().upper() != "ALL":
                return self.error(-224)
            del records[:]
            return None
        if match("DIAGnostic", "CalDueDate"):
            if query:
                return "?" if self.cal_due is None else "%d,%d,%d" % (self.cal_due.year, self.cal_due.month, self.cal_due.day)
            fields = [self.integer(v) for v in arg.split(",")]
            if fields == [0]:
                self.cal_due = None
                return None
            try:
                self.cal_due = datetime(fields[1], fields[2], fields[3]) if len(fields) == 4 and fields[0] == 1 else None
            except (TypeError, ValueError):
                self.cal_due = None
            if self.cal_due is None:
                return self.error(-224)
            return None
        if match("SYSTem", "DATE"):
            d = self.now()
            if query:
                return "%04d,%02d,%02d" % (d.year, d.month, d.day)
            return self.set_clock(d, arg, ("year", "month", "day"))
        if match("SYSTem", "TIME"):
            d = self.now()
            if query:
                return "%02d,%02d,%02d" % (d.hour, d.minute, d.second)
            return self.set_clock(d, arg, ("hour", "minute", "second"))
        if match("SYSTem", "RTC") and not query:
            when = self.parse_datetime(arg.strip('"'))
            if when is None:
                return self.error(-224)
            self.clock_offset = when - datetime.now()
            return None
        return self.error(-113)

    # ---- replies -------------------------------------------------------------------------
    def control_reply(self):
        """unit id, measured, deviation from the set-point, state, heater %, fan %, stable, arrived."""
        now = self.temperature_c()
        target = self.setpoint_c if self.setpoint_c is not None else now
        state = self.state()
        return "%d,%s,%s,%d,%s,%s,%d,%d" % (
            self.unit, fmt(round(self.to_unit(now), 4)), fmt(round(self.to_unit(now) - self.to_unit(target), 4)),
            state, fmt(self.heating_power()), fmt(self.fan_power()), state == STABLE, state == STABLE)

    def runinfo(self, page):
        """DIAGnostic:CONTroller:RUNinfo? 0|2: the run line (20 fields); 3: the same with the rails (22 fields)."""
        now = self.temperature_c()
        ext, internal, propeller, blower, fan, compressor = self.manual
        run = [
            fmt(round(time.monotonic() - self.moved_at, 3)),               # 0 tick counter
            "AUTO" if self.setpoint_c is not None else "MANUAL",           # 1 control mode
            "INT",                                                         # 2 measure configuration
            fmt(round(now, 4)),                                            # 3 Tint2 / revised temperature
            fmt(round(now, 4)),                                            # 4 Tint1
            fmt(round(now - (self.setpoint_c if self.setpoint_c is not None else now), 4)),  # 5 Tex / difference
            "0.0", "0.0",                                                  # 6, 7 DTex, DTex2
            fmt(round(now, 4)),                                            # 8 Tair
            "101.325",                                                     # 9 atmosphere
            fmt(ext), fmt(internal),                                       # 10, 11 lower / upper heater power
            fmt(propeller), fmt(blower),                                   # 12, 13 fan output / fan open
            fmt(fan),                                                      # 14 fan speed
            fmt(compressor),                                               # 15
            "0",                                                           # 16 error code
            fmt(round(now, 4)),                                            # 17 Tint0
            "220.0", "1.5",                                                # 18, 19 mains voltage, current
        ]
        if page == 3:
            rails = [fmt(38.5), fmt(12.02), fmt(5.85), fmt(5.01), fmt(24.03)]
            return ",".join(run[:16] + rails + ["0"])
        return ",".join(run)

    def live_data(self):
        """LiveData (PCB.Data.PB): version, device id, the controller and channel 1 (the transmitter in mA)."""
        now = self.temperature_c()
        state = self.state()
        controller = (pb_double(1, self.to_unit(self.setpoint_c if self.setpoint_c is not None else now))
                      + pb_int(2, self.unit) + pb_int(3, state != STOP) + pb_int(4, state == STABLE)
                      + pb_int(5, 1) + pb_double(6, round(self.to_unit(now), 4)) + pb_int(7, 3)
                      + pb_double(12, self.heating_power()) + pb_double(15, self.to_unit(RANGE_C[0]))
                      + pb_double(16, self.to_unit(RANGE_C[1])))
        value = pb_double(1, round(self.transmitter_ma(), 6)) + pb_int(2, MA_ID) + pb_int(3, 4)
        channel = pb_int(1, 1) + pb_string(2, "CH1") + pb_bytes(3, pb_bytes(1, value))
        return (pb_string(1, self.firmware) + pb_string(2, self.serial) + pb_bytes(3, controller)
                + pb_bytes(4, channel) + pb_int(6, 1))

    def store(self, records, arg):
        try:
            records.append(base64.b64decode(arg.strip().strip('"'), validate=True))
        except ValueError:
            return self.error(-224)
        return None

    def catalog(self, records, arg):
        """The records from index start, at most count: a protobuf list (field 1 each) in Base64, in quotes."""
        fields = [self.integer(v) for v in arg.split(",")]
        if len(fields) != 2 or None in fields:
            return self.error(-109)
        start, count = fields
        chosen = records[start:start + count]
        return '"%s"' % base64.b64encode(b"".join(pb_bytes(1, r) for r in chosen)).decode("ascii")

    def tunnel(self, arg):
        """A CPPI frame for a board, Base64 in quotes: the board's reply frame in Base64."""
        try:
            frame = base64.b64decode(arg.strip().strip('"'), validate=True)
        except ValueError:
            return self.error(-224)
        parsed = cppi_parse(frame)
        if parsed is None:
            return self.error(-224)
        address, control, instruction, payload = parsed
        block = self.board_reply(instruction, payload)
        if block is None:
            return self.error(-224)
        return base64.b64encode(cppi_frame(address, (control - 1) & 0xFF, instruction, block)).decode("ascii")

    def board_reply(self, instruction, payload):
        """The payload a tunnelled board instruction answers (None: unknown)."""
        if instruction == 0x0006:  # firmware version
            return self.firmware.encode("ascii")
        return None

    # ---- the air-valve sub-board (raw CPPI on board_port) ------------------------------------
    def start_board(self, port):
        server = socket.socket()
        server.setsockopt(socket.SOL_SOCKET, socket.SO_REUSEADDR, 1)
        server.bind(("127.0.0.1", port))
        server.listen(4)
        threading.Thread(target=self.serve_board, args=(server,), daemon=True).start()

    def serve_board(self, server):
        while True:
            conn, _ = server.accept()
            threading.Thread(target=self.board_connection, args=(conn,), daemon=True).start()

    def board_connection(self, conn):
        buffer = b""
        while True:
            chunk = conn.recv(4096)
            if not chunk:
                return
            buffer += chunk
            while len(buffer) >= 8:
                length = buffer[4] | (buffer[5] << 8)
                if len(buffer) < 8 + length:
                    break
                frame, buffer = buffer[:8 + length], buffer[8 + length:]
                parsed = cppi_parse(frame)
                if parsed is None:
                    continue
                address, control, instruction, payload = parsed
                block = self.air_valve(instruction, payload)
                if block is not None:
                    conn.sendall(cppi_frame(address, (control - 1) & 0xFF, instruction, block))

    def air_valve(self, instruction, payload):
        """The air-valve board (address 0xFF). Locations 1-6, 7 = all. 0x01F4 valve opening and 0x01F8 fan
        PWM (location, float32 big-endian 0..1, repeated); 0x01F5 reset (location); 0x01F7 LED (location,
        0|1); 0x01F6 running data: closed-switch mask, open-switch mask (bit n-1 = location n; a valve is
        open at opening 1, closed at 0), fan speed float32 big-endian (3000 rpm at PWM 1); 0x0190 control
        state: 1 while any valve is open. Set instructions answer an empty payload."""
        def locations(code):
            return range(1, 7) if code == 7 else [code] if 1 <= code <= 6 else []
        if instruction in (0x01F4, 0x01F8):
            table = self.board_valves if instruction == 0x01F4 else self.board_fans
            for i in range(0, len(payload) - 4, 5):
                value = struct.unpack(">f", payload[i + 1:i + 5])[0]
                if not 0.0 <= value <= 1.0:
                    return None
                for location in locations(payload[i]):
                    table[location] = value
            return b""
        if instruction == 0x01F5 and payload:
            for location in locations(payload[0]):
                self.board_valves[location] = 0.0
                self.board_fans[location] = 0.0
            return b""
        if instruction == 0x01F7 and len(payload) >= 2:
            for location in locations(payload[0]):
                self.board_leds[location] = payload[1] == 1
            return b""
        if instruction == 0x01F6:
            closed = sum(1 << (n - 1) for n in range(1, 7) if self.board_valves.get(n, 0.0) == 0.0)
            opened = sum(1 << (n - 1) for n in range(1, 7) if self.board_valves.get(n, 0.0) >= 1.0)
            speed = 3000.0 * max([0.0] + list(self.board_fans.values()))
            return bytes([closed, opened]) + struct.pack(">f", speed)
        if instruction == 0x0190:
            return bytes([1 if any(v > 0 for v in self.board_valves.values()) else 0])
        return None

    # ---- helpers -------------------------------------------------------------------------
    def number(self, text):
        try:
            return float(text)
        except (TypeError, ValueError):
            return None

    def integer(self, text):
        try:
            return int(str(text).strip())
        except (TypeError, ValueError):
            return None

    def set_clock(self, now, arg, fields):
        """SYSTem:DATE y,m,d / SYSTem:TIME h,m,s: replaces those fields of the instrument's clock."""
        try:
            values = [int(v) for v in arg.split(",")]
            when = now.replace(**dict(zip(fields, values))) if len(values) == 3 else None
        except ValueError:
            when = None
        if when is None:
            return self.error(-224)
        self.clock_offset = when - datetime.now()
        return None

    @staticmethod
    def parse_datetime(text):
        """.NET DateTime.ToString() of the invariant or en-US culture (M/d/yyyy h:mm:ss [AM|PM]) or ISO text."""
        for pattern in ("%m/%d/%Y %H:%M:%S", "%m/%d/%Y %I:%M:%S %p", "%Y-%m-%d %H:%M:%S", "%Y/%m/%d %H:%M:%S"):
            try:
                return datetime.strptime(text, pattern)
            except ValueError:
                pass
        return None
