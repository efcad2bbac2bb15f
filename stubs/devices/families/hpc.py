"""HPC family (hand-held pressure calibrator, 003): SCPI over TCP, with command echo.

State: six pressure channels (1 IPM, 2 EPM A, 3 EPM B, 4 supply, 5 vacuum, 6 barometer) kept in Pa, each
with its own display unit; the controller's set-point, control mode (MEASure / CONTrol / VENT), vent limit
and slew rate; identity (serial number, model, versions); the clock (an offset to the host clock); and the
SCPI error queue; the task store (instruments with their calibration results) and the data logger's records
(protobuf-net messages as "<base64>,<CRC>"). In CONTrol the IPM pressure approaches the set-point exponentially (time constant TAU
seconds), in VENT it falls to 0 (gauge); it is stable within STABLE_BAND of the range.
Replies: README.md beside simulator.py ("HPC").
"""
import base64
import math
import struct
import uuid
from datetime import datetime, timedelta

import scpi
import wire
from lag import Lag
from scpi import fmt, keyword, split_args
from wire import pb_bytes, pb_datetime, pb_guid, pb_list, pb_single, pb_string, pb_varint

TCP_TERMINATOR = b"\n"
SERIAL_TERMINATOR = b"\n"

# Pressure unit ids (as the Selbera.Domain PressureUnit holders number them) and their size in Pa.
UNITS = {
    "Pa": (1130, 1.0), "MPa": (1132, 1e6), "kPa": (1133, 1e3), "hPa": (1136, 100.0),
    "bar": (1137, 1e5), "mbar": (1138, 100.0), "psi": (1141, 6894.757293168361),
    "kg/cm2": (1145, 98066.5), "inH2O": (1146, 249.08891), "mmH2O": (1149, 9.80665),
    "inHg": (1155, 3386.389), "mmHg": (1157, 133.322387415),
}
UNIT_BY_ID = {uid: (name, factor) for name, (uid, factor) in UNITS.items()}
TAU = 0.15
STABLE_BAND = 0.0005


# HPC task categories (Selbera.Comm.Devices.HPCTask.InstrumentCategory) and the ProtoInclude field of each
# DIInstrumentPressure subclass.
DIAL_GAUGE, TRANSMITTER, SWITCH = 1, 3, 4
SUBCLASS_FIELD = {1: 201, 2: 202, 3: 203, 4: 204, 5: 205, 6: 206}


def uid(name):
    return str(uuid.uuid5(uuid.NAMESPACE_DNS, "hpc-" + name))


def instrument_message(t):
    """DIInstrument -> ProtoInclude 100 DIInstrumentPressure (PressType 1) -> ProtoInclude 20x the category's class
    (protobuf-net reads a subclass's field before the fields of its base)."""
    pressure = pb_bytes(SUBCLASS_FIELD[t["category"]], b"") + pb_varint(1, 0)
    return (pb_bytes(100, pressure) + pb_guid(1, t["id"]) + pb_varint(2, t["category"]) + pb_varint(3, 0)
            + pb_string(4, t["name"]) + pb_string(5, t["sn"]) + pb_datetime(11, t["created"]) + pb_datetime(12, t["updated"])
            + pb_single(22, 0.25) + pb_varint(23, 0) + pb_varint(51, t["repeats"]) + pb_varint(52, 0))


def result_header_message(r):
    return (pb_guid(1, r["id"]) + pb_guid(2, r["instrument"]) + pb_varint(3, r["type"]) + pb_varint(4, int(r["passed"]))
            + pb_string(5, r["operator"]) + pb_datetime(11, r["time"]))


def floats(field, values):
    return b"".join(pb_single(field, v) for v in values)


def result_message(r, t):
    """DITestResultInfo: per cycle the inputs (the calibration points) and the instrument's outputs, up and down."""
    points = [0.0, 250.0, 500.0, 750.0, 1000.0]
    cycles = b""
    for cycle in range(t["repeats"]):
        up = [p + r["error"] * (cycle + 1) for p in points]
        down = [p - r["error"] * (cycle + 1) for p in reversed(points)]
        cycles += pb_bytes(23, floats(1, points) + floats(2, list(reversed(points))) + pb_varint(3, 1)
                           + floats(4, up) + floats(5, down) + pb_varint(6, 2))
    return (pb_guid(1, r["id"]) + pb_guid(2, r["instrument"]) + pb_varint(3, r["type"]) + pb_string(4, r["operator"])
            + pb_datetime(5, r["time"]) + pb_single(6, 21.5) + pb_varint(7, 1001) + pb_varint(8, 45)
            + floats(20, points) + pb_varint(21, 1) + pb_varint(22, t["repeats"]) + cycles + pb_varint(24, int(r["passed"])))


def logger_brief_message(g):
    return (pb_guid(1, g["id"]) + pb_string(2, g["name"]) + pb_string(3, g["operator"]) + pb_string(4, g["note"])
            + pb_datetime(5, g["start"]) + pb_datetime(6, g["start"] + timedelta(milliseconds=g["interval"] * (len(g["values"]) - 1)))
            + pb_varint(7, 4 * len(g["values"])))


class Instrument(scpi.Instrument):
    ECHO = "1"
    FIRMWARE_PARTS = ("CONT", "ELEC")

    def __init__(self, options):
        scpi.Instrument.__init__(self, options)
        self.serial = options.get("serial", "HPC2026120001")
        self.model = options.get("model", "HPC-MP")
        self.version = options.get("version", "HPC-MP V1.08")
        self.firmware = options.get("firmware", "HPC-MP V1.08")
        self.range_pa = float(options.get("range_kpa", "2000")) * 1e3
        self.atmos_pa = 101325.0
        self.channels = {1: 0.0, 2: 0.0, 3: 0.0, 4: 0.0, 5: 0.0, 6: self.atmos_pa}
        self.units = {n: UNITS["kPa"][0] for n in self.channels}
        self.mode = "MEASure"
        self.setpoint_pa = 0.0
        self.vent_pa = 0.0
        self.slew_pa = 1000.0
        self.lag = Lag(0.0, TAU)  # the IPM pressure
        self.idn_product = options.get("product", "P27")
        self.tasks_init()

    def tasks_init(self):
        """Three task instruments (a dial gauge, a transmitter, a switch) with two results each, and two logged
        curves (one value every interval, a slow sine around 100 kPa)."""
        created = datetime(2026, 11, 2, 8, 0, 0)
        self.tasks = [{"id": uid("task-%d" % n), "name": name, "sn": "UUT%03d" % (n + 1), "category": category,
                       "created": created + timedelta(days=n), "updated": created + timedelta(days=n + 10), "repeats": 2}
                      for n, (name, category) in enumerate((("Gauge PT-1", DIAL_GAUGE), ("Transmitter TT-2", TRANSMITTER),
                                                             ("Switch PS-3", SWITCH)))]
        self.results = [{"id": uid("result-%d" % n), "instrument": self.tasks[n // 2]["id"], "type": n % 2,
                         "operator": ("Li", "Wang")[n % 2], "time": created + timedelta(days=20 + n),
                         "passed": n != 3, "error": 0.5 * (n + 1)} for n in range(6)]
        self.loggers = [{"id": uid("logger-%d" % n), "name": "Log %d" % (n + 1), "operator": "Li", "note": "",
                         "start": created + timedelta(days=30 + n), "interval": 500 * (n + 1), "unit": 1133,
                         "values": [round(100.0 + 5.0 * math.sin(k / 10.0) + n, 3) for k in range(300 + 100 * n)]}
                        for n in range(2)]

    # ---- physics -------------------------------------------------------------------------
    def ipm(self):
        return self.lag.value()

    def pressure(self, n):
        return self.ipm() if n == 1 else self.channels[n]

    def stable(self):
        return abs(self.ipm() - self.lag.target) <= STABLE_BAND * self.range_pa

    # ---- protocol --------------------------------------------------------------------------
    def reset(self):
        """*RST: the power-on state; the serial number stays."""
        self.__init__(dict(self.options, serial=self.serial))

    def commands(self, match, query, arg):
        n = match("MEASure", "SCALar", "PRESsure#")
        if n and query:
            ch = n[0]
            if ch not in self.channels:
                return self.error(-224)
            name, factor = UNIT_BY_ID[self.units[ch]]
            return "%s,%d" % (fmt(self.pressure(ch) / factor), self.units[ch])
        n = match("UNIT", "PRESsure#")
        if n:
            ch = n[0]
            if ch not in self.channels:
                return self.error(-224)
            if query:
                return str(self.units[ch])
            name = arg.strip('"')
            if name not in UNITS:
                return self.error(-224)
            self.units[ch] = UNITS[name][0]
            return None
        if match("SOURce", "PRESsure"):
            factor = UNIT_BY_ID[self.units[1]][1]
            if query:
                return "%s,%d" % (fmt(self.setpoint_pa / factor), self.units[1])
            value = self.number(arg)
            if value is None:
                return self.error(-224)
            pa = value * factor
            if not (-self.atmos_pa <= pa <= self.range_pa):
                return self.error(-222)
            self.setpoint_pa = pa
            if self.mode == "CONTrol":
                self.lag.move_to(pa)
            return None
        if match("CALCulate", "PRESsure", "LIMit", "VENT"):
            factor = UNIT_BY_ID[self.units[1]][1]
            if query:
                return "%s,%d" % (fmt(self.vent_pa / factor), self.units[1])
            value = self.number(arg)
            if value is None:
                return self.error(-224)
            pa = value * factor
            if not (0 <= pa <= self.range_pa):
                return self.error(-222)
            self.vent_pa = pa
            return None
        if match("OUTPut", "PRESsure", "MODE") or match("OUTPut", "MODE"):
            if query:
                return self.mode
            for mode in ("MEASure", "CONTrol", "VENT"):
                if keyword(mode, arg):
                    self.set_mode(mode)
                    return None
            return self.error(-224)
        if match("OUTPut", "PRESsure", "STABle") and query:
            return "1" if self.stable() else "0"
        if match("*IDN") and query:
            return "%s,%s,%s,%s" % (self.idn_product, self.model, self.serial, self.version)
        if match("TASK", "Query", "INSTrument", "COUNt") and query:
            found = self.query_tasks(arg)
            return self.error(-224) if found is None else str(len(found))
        if match("TASK", "Query", "INSTrument") and query:
            args = split_args(arg)
            found = self.query_tasks('"%s"' % args[0]) if len(args) == 3 else None
            if found is None:
                return self.error(-224)
            index, count = int(args[1]), min(int(args[2]), 25)
            return ";".join("%s,%s,%d" % (t["name"], t["id"], t["category"]) for t in found[index:index + count])
        if match("TASK", "INSTrument") and query:
            task = self.task(arg)
            return self.error(-224) if task is None else wire.record(instrument_message(task))
        if match("TASK", "INSTrument", "RESult", "COUNt") and query:
            return str(len(self.results_of(arg)))
        if match("TASK", "INSTrument", "RESult", "CATalog") and query:
            args = split_args(arg)
            found = self.results_of(args[0])[int(args[1]):int(args[1]) + min(int(args[2]), 10)]
            return wire.record(pb_list(result_header_message(r) for r in found))
        if match("TASK", "RESult") and query:
            found = [r for r in self.results if r["id"] == arg.lower()]
            if not found:
                return self.error(-224)
            return wire.record(result_message(found[0], self.task(found[0]["instrument"])))
        if match("TASK", "INSTrument", "RESult", "CLEar") and not query:
            self.results = [r for r in self.results if r["instrument"] != arg.lower()]
            return None
        if match("TASK", "DELete") and not query:
            return self.delete(split_args(arg))
        if match("DATALOGGER", "COUNt") and query:
            return str(len(self.loggers))
        if match("DATALOGGER", "CATalog") and query:
            index, count = (int(a) for a in split_args(arg))
            return wire.record(pb_list(logger_brief_message(g) for g in self.loggers[index:index + min(count, 5)]))
        if match("DATALOGGER", "LOGGerinfo") and query:
            g = self.logger(arg)
            return self.error(-224) if g is None else wire.record(pb_varint(1, g["interval"]) + pb_varint(2, g["unit"]))
        if match("DATALOGGER", "STATisticalDATA") and query:
            g = self.logger(arg)
            if g is None:
                return self.error(-224)
            v = g["values"]
            return wire.record(pb_single(1, max(v)) + pb_single(2, min(v)) + pb_single(3, sum(v) / len(v)))
        if match("DATALOGGER", "DATA") and query:
            args = split_args(arg)
            g = self.logger(args[0])
            if g is None:
                return self.error(-224)
            data = b"".join(struct.pack("<f", v) for v in g["values"])
            start, length = int(args[1]), int(args[2])
            return base64.b64encode(data[start:start + length]).decode("ascii")
        if match("DATALOGGER", "DELete") and not query:
            g = self.logger(arg)
            if g is None:
                return self.error(-224)
            self.loggers.remove(g)
            return None
        if match("DATALOGGER", "CLEar") and not query:
            self.loggers = []
            return None
        return scpi.Instrument.commands(self, match, query, arg)

    # ---- task store and data logger ---------------------------------------------------------
    def task(self, guid):
        return next((t for t in self.tasks if t["id"] == guid.strip().lower()), None)

    def logger(self, guid):
        return next((g for g in self.loggers if g["id"] == guid.strip().lower()), None)

    def results_of(self, guid):
        return [r for r in self.results if r["instrument"] == guid.strip().lower()]

    def query_tasks(self, arg):
        """The tasks matching the quoted condition list "key,values;...": 0 categories, 1 / 2 creation / update
        date range (yyyy/MM/dd, either bound may be empty), 3 the latest n (by update time), 4 the creation flag
        (every task here is local, 0); None for a condition that does not parse."""
        found = list(self.tasks)
        latest = 0
        for group in arg.strip().strip('"').split(";"):
            if not group:
                continue
            key, _, values = group.partition(",")
            values = values.split(",")
            try:
                if key == "0":
                    found = [t for t in found if t["category"] in [int(v) for v in values]]
                elif key in ("1", "2"):
                    field = "created" if key == "1" else "updated"
                    start, end = (datetime.strptime(v, "%Y/%m/%d") if v else None for v in (values + [""])[:2])
                    found = [t for t in found if (start is None or t[field] >= start) and (end is None or t[field] < end)]
                elif key == "3":
                    latest = int(values[0])
                elif key == "4":
                    found = [t for t in found if int(values[0]) == 0]
                else:
                    return None
            except ValueError:
                return None
        found.sort(key=lambda t: t["updated"], reverse=True)
        return found[:latest] if latest > 0 else found

    def delete(self, args):
        """TASK:DELete INSTrument|RESult,<id>|"<id>,<id>..."|ALL (a deleted instrument takes its results along)."""
        if len(args) != 2 or args[0].upper() not in ("INSTRUMENT", "INST", "RESULT", "RES"):
            return self.error(-224)
        ids = None if args[1].upper() == "ALL" else [i.strip().lower() for i in args[1].split(",")]
        if args[0].upper().startswith("INST"):
            self.tasks = [t for t in self.tasks if ids is not None and t["id"] not in ids]
            kept = [t["id"] for t in self.tasks]
            self.results = [r for r in self.results if r["instrument"] in kept]
        else:
            self.results = [r for r in self.results if ids is not None and r["id"] not in ids]
        return None

    def set_mode(self, mode):
        self.mode = mode
        if mode == "CONTrol":
            self.lag.move_to(self.setpoint_pa)
        elif mode == "VENT":
            self.lag.move_to(0.0)
        else:
            self.lag.hold()
