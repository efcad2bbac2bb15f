"""PCB family (temperature calibrator with controller and electrical boards, 010): SCPI over TCP, quiet.

Stands in for the PCB instrument (device class Selbera.Comm.Devices.PCB.PCB); RTC and UTC (005, families/rtc.py,
families/utc.py) are built on it. State: identity (serial number, model, versions), the temperature controller
(unit, set-point, measured temperature approaching the set-point with time constant TAU seconds, control state),
the manual outputs of the controller (heaters, fans), its options (SOURce:TEMPerature:OPTions), the electrical
channels (a transmitter on the block: 4-20 mA over 0..660 C, across 250 ohm), stored tasks and results (their
protobuf bytes), the trace log files (TRACe:STARt begins one, named by the clock; the simulator writes nothing
into them), the calibration-due date, the standard event status enable register (*ESE), the clock (an offset
to the host clock) and the SCPI error queue.
The controller and electrical boards also answer CPPI frames tunnelled in DIAGnostic:CONTroller:COMMand /
DIAGnostic:ElECtricity:COMMand ("<base64 frame>"), and with the option board_port=<port> the air-valve sub-board
answers raw CPPI frames on that TCP port.
Replies: README.md beside simulator.py ("PCB, RTC, UTC").
"""
import base64
import struct
import time
import uuid
from datetime import datetime, timedelta

import scpi
import wire
from lag import Lag
from records import UNIT_NAMES, Records, contact_point, run_contact, temperature_range
from scpi import keyword
from wire import pb_bytes, pb_datetime, pb_double, pb_guid, pb_string, pb_varint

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
# Controller states (Selbera.Domain.Thermology.ControllingTemperatureState).
STOP, HEATING, COOLING, STABLE = 0, 1, 2, 3
LOG_CAPACITY_KB = 90


def fmt(value):
    return repr(float(value))


def double_contact_switch(tau, now):
    """Option double_switch=1: one executed double-contact switch TD-1 (DIIstrumentDoubleContactSwitch, tag 112,
    category 13), an hour ago: its first contact normally open at 80 C, its second normally closed at 100 C (each
    tolerance 1 C, dead band 0.5..2.5 C, fields 1-8 and 9-16), their action values on the seeded switches' ramps."""
    kind, contacts = b"", b""
    for first, switch_type, set_c in ((0, 0, 80.0), (8, 1, 100.0)):
        kind += (pb_varint(first + 1, switch_type) + pb_double(first + 2, set_c) + pb_double(first + 3, 2.5) + pb_double(first + 4, 0.5)
                 + pb_double(first + 5, set_c - 10) + pb_double(first + 6, set_c + 10) + pb_varint(first + 7, 0) + pb_double(first + 8, 1.0))
        actions = run_contact(set_c, set_c + 0.1, set_c - 0.7, tau, 3)
        contacts += pb_bytes(2, b"".join(pb_bytes(1, contact_point(set_c, *a)) for a in actions))
    span = temperature_range(0.0, 150.0, 1)
    dut_id = str(uuid.uuid4())
    dut = (pb_bytes(112, kind) + pb_guid(1, dut_id) + pb_string(2, "TD-1") + pb_string(3, "TD-0001") + pb_string(4, "Lab")
           + pb_string(5, "Telveria") + pb_varint(7, 13) + pb_bytes(8, span) + pb_bytes(9, span))
    return (pb_varint(1, 1) + pb_guid(2, str(uuid.uuid4())) + pb_varint(3, 1) + pb_string(5, "Operator")
            + pb_datetime(6, now - timedelta(hours=1)) + pb_guid(8, dut_id) + pb_string(11, "TD-1") + pb_varint(12, 13)
            + pb_string(13, "TD-0001") + pb_bytes(30, contacts) + pb_bytes(50, dut))


class Instrument(scpi.Instrument, Records):
    MODEL = "PCB-660"
    FAMILY = "PCB"
    FIRMWARE_PARTS = ("CONT", "ELEC", "HARD")

    def __init__(self, options):
        scpi.Instrument.__init__(self, options)
        self.serial = options.get("serial", self.FAMILY + "2026120001")
        self.model = options.get("model", self.MODEL)
        self.version = options.get("version", "%s V1.02" % self.MODEL)
        self.firmware = options.get("firmware", "%s V1.02" % self.MODEL)
        self.unit = 1001
        self.setpoint_c = None
        self.lag = Lag(float(options.get("ambient_c", "23.0")), TAU)  # the block temperature
        self.manual = [0.0] * 6
        self.cooling_mode = 0
        # SOURce:TEMPerature:OPTions: unit id, then stability, its duration (s), deviation, slew type (0 percent,
        # 1 value), slew, limit on, lower, upper, control method, air valve.
        self.options = [1001, repr(STABLE_BAND), "60", "0.1", "1", "10.0", "0", "0", "0", "0", "0"]
        self.init_records(options, RANGE_C, TAU, float(options.get("ambient_c", "23.0")))
        if options.get("double_switch") == "1":
            self.results.add(double_contact_switch(TAU, self.now()))
        self.logs = []  # the trace log files' names, the oldest first
        self.logging = False
        self.cal_due = None
        self.event_enable = 0  # *ESE, the standard event status enable register
        self.board_valves = {}
        self.board_fans = {}
        self.board_leds = {}
        if options.get("board_port") and not getattr(self, "board_started", False):
            self.board_started = True
            wire.listen_cppi(int(options["board_port"]), lambda address, instruction, payload: self.air_valve(instruction, payload))

    # ---- physics -------------------------------------------------------------------------
    def temperature_c(self):
        return self.lag.value()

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

    # ---- protocol --------------------------------------------------------------------------
    def commands(self, match, query, arg):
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
                c = self.setpoint_c if self.setpoint_c is not None else self.lag.target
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
            start = self.temperature_c()
            self.lag.move_to(celsius)
            self.logger.record(self.now(), start, celsius, TAU, UNIT_NAMES[self.unit], TEMPERATURE_UNITS[self.unit][0])
            return None
        if match("SOURce", "TEMPerature", "STATus") and query:
            return str(self.state())
        if match("MEASure", "SCALar", "CONTrol") and query:
            return self.control_reply()
        if match("MEASure", "SCALar", "CH") and query:
            ma = self.transmitter_ma()
            return "%d,%s,%d,%s" % (MA_ID, fmt(round(ma, 6)), V_ID, fmt(round(ma * 0.25, 6)))
        if match("SENSe", "ELECtricity", "CHINfo#") and query:
            return "RTD,1281,0.0,400.0,PT100,FOUR"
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
        if match("SOURce", "TEMPerature", "OPTions"):
            if query:
                return ",".join([UNIT_NAMES[self.options[0]]] + self.options[1:])
            fields = arg.split(",")
            if len(fields) != 11 or self.integer(fields[0]) not in TEMPERATURE_UNITS:
                return self.error(-224)
            self.options = [self.integer(fields[0])] + fields[1:]
            return None
        n = match("DIAGnostic", "CONTroller", "RUNinfo")
        if n and query:
            return self.runinfo(self.integer(arg))
        if match("Data", "Live") and query:
            return base64.b64encode(self.live_data()).decode("ascii")
        if match("DIAGnostic", "CONTroller", "COMMand") or match("DIAGnostic", "ELECtricity", "COMMand"):
            return self.tunnel(arg, self.board_reply)
        if match("TASK", "ADD", "TEST"):
            return self.store(self.tasks, arg)
        if match("TASK", "ADD", "RESult"):
            return self.store(self.results, arg)
        if match("TASK", "TEST", "CATalog") and query:
            return self.catalog(self.tasks.records(), arg)
        if match("TASK", "RESult", "CATalog") and query:
            return self.catalog(self.results.records(), arg)
        if match("TASK", "RESult", "COUNt") and query:
            return str(len(self.results.items))
        if match("TASK", "RESult", "INFo") and query:
            record = self.results.find(arg)
            return self.error(-224) if record is None else '"%s"' % base64.b64encode(record).decode("ascii")
        if match("TASK", "DELete"):
            kind, _, which = arg.partition(",")
            records = self.tasks if keyword("TASK", kind) else self.results if keyword("RESult", kind) else None
            if records is None or not records.delete(which):
                return self.error(-224)
            return None
        reply = self.record_commands(match, query, arg)
        if reply is not False:
            return reply
        if match("*ESE"):
            if query:
                return str(self.event_enable)
            value = self.integer(arg)
            if value is None:
                return self.error(-224)
            if not 0 <= value <= 255:
                return self.error(-222)
            self.event_enable = value
            return None
        if match("TRACe", "STARt") and not query:
            if not self.logging:
                t = self.now()
                self.logs.append("a_%d-%d-%d_%d-%d-%d.log" % (t.year, t.month, t.day, t.hour, t.minute, t.second))
            self.logging = True
            return None
        if match("TRACe", "STOP") and not query:
            self.logging = False
            return None
        if match("TRACe", "STATe") and query:
            return str(int(self.logging))
        if match("TRACe", "CATalog") and query:
            return "Capacity= %d(KB), Total Size= 0(bytes)" % LOG_CAPACITY_KB + "".join(", <%s>" % name for name in self.logs)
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
        return scpi.Instrument.commands(self, match, query, arg)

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
            fmt(round(time.monotonic() - self.lag.since, 3)),              # 0 tick counter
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
                      + pb_varint(2, self.unit) + pb_varint(3, state != STOP) + pb_varint(4, state == STABLE)
                      + pb_varint(5, 1) + pb_double(6, round(self.to_unit(now), 4)) + pb_varint(7, 3)
                      + pb_double(12, self.heating_power()) + pb_double(15, self.to_unit(RANGE_C[0]))
                      + pb_double(16, self.to_unit(RANGE_C[1])))
        value = pb_double(1, round(self.transmitter_ma(), 6)) + pb_varint(2, MA_ID) + pb_varint(3, 4)
        channel = pb_varint(1, 1) + pb_string(2, "CH1") + pb_bytes(3, pb_bytes(1, value))
        return (pb_string(1, self.firmware) + pb_string(2, self.serial) + pb_bytes(3, controller)
                + pb_bytes(4, channel) + pb_varint(6, 1))

    def store(self, records, arg):
        try:
            records.add(base64.b64decode(arg.strip().strip('"'), validate=True))
        except (ValueError, IndexError):
            return self.error(-224)
        return None

    def catalog(self, records, arg):
        """The records from index start, at most count: a protobuf list (field 1 each) in Base64, in quotes."""
        fields = [self.integer(v) for v in arg.split(",")[-2:]]
        if len(fields) != 2 or None in fields:
            return self.error(-109)
        start, count = fields
        return '"%s"' % base64.b64encode(wire.pb_list(records[start:start + count])).decode("ascii")

    def found_catalog(self, found, numbers):
        return self.catalog(found, ",".join(str(n) for n in numbers))

    def board_reply(self, instruction, payload):
        """The payload a tunnelled board instruction answers (None: unknown)."""
        if instruction == 0x0006:  # firmware version
            return self.firmware.encode("ascii")
        return None

    # ---- the air-valve sub-board (raw CPPI on board_port) ------------------------------------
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
