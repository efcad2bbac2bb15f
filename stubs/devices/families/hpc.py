"""HPC family (hand-held pressure calibrator, 003): SCPI over TCP, with command echo.

State: six pressure channels (1 IPM, 2 EPM A, 3 EPM B, 4 supply, 5 vacuum, 6 barometer) kept in Pa, each
with its own display unit; the controller's set-point, control mode (MEASure / CONTrol / VENT), vent limit
and slew rate; identity (serial number, model, versions); the clock (an offset to the host clock); and the
SCPI error queue. In CONTrol the IPM pressure approaches the set-point exponentially (time constant TAU
seconds), in VENT it falls to 0 (gauge); it is stable within STABLE_BAND of the range.
Replies: README.md beside simulator.py ("HPC").
"""
import scpi
from lag import Lag
from scpi import fmt, keyword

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
        return scpi.Instrument.commands(self, match, query, arg)

    def set_mode(self, mode):
        self.mode = mode
        if mode == "CONTrol":
            self.lag.move_to(self.setpoint_pa)
        elif mode == "VENT":
            self.lag.move_to(0.0)
        else:
            self.lag.hold()
