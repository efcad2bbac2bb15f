"""UTC family (005, device class Selbera.Comm.Devices.UTC on ATCUBase = PCBBase): the PCB simulator
(families/pcb.py) with the UTC controller's firmware ("ATC-UC" in SYSTem:VERSion? "CONTroller:FIRMware", which
UTC.IsExist looks for) and its own reply layouts: the process value without the deviation field, the
five-value manual control (lower, upper, middle heater power in W, fan output and fan opening 0..1), the run
lines with the fan speed and the rails where UTC reads them, the cooling control mode and the all-channel
measure line MEASure:AEINfo?. Replies: README.md beside simulator.py ("PCB, RTC, UTC").
"""
import time

import pcb

TCP_TERMINATOR = pcb.TCP_TERMINATOR
SERIAL_TERMINATOR = pcb.SERIAL_TERMINATOR

FAN_RPM = 2800.0


class Instrument(pcb.Instrument):
    MODEL = "ATC-UC-650"
    FAMILY = "UTC"

    def __init__(self, options):
        pcb.Instrument.__init__(self, options)
        # DIAGnostic:VERSion? names the UTC (006's network scan asks it for "ATC" before "UTC").
        self.version = options.get("version", "UTC-650 V1.02")

    def commands(self, match, query, arg):
        if match("MEASure", "AEINfo") and query:
            return self.all_measure_values()
        return pcb.Instrument.commands(self, match, query, arg)

    def heating_power(self):
        """The heater power in W: the manual upper power when set, else 0..600 W with the distance."""
        if self.manual[1] > 0:
            return self.manual[1]
        return pcb.Instrument.heating_power(self) * 6.0

    def control_reply(self):
        """unit id, measured, state, heater power (W), fan %, stable, arrived."""
        now = self.temperature_c()
        state = self.state()
        return "%d,%s,%d,%s,%s,%d,%d" % (
            self.unit, pcb.fmt(round(self.to_unit(now), 4)), state, pcb.fmt(self.heating_power()),
            pcb.fmt(self.manual[3] * 100.0), state == pcb.STABLE, state == pcb.STABLE)

    def runinfo(self, page):
        """UTC run lines: 0 and 2 as PCB's with [10] lower, [11] upper, [12] middle power, [13] fan output,
        [14] fan opening, [15] fan speed (rpm); 3 adds [17] board temperature, [18] 12 V, [19] 5.85 V,
        [20] 5 V, [21] 24 V."""
        fields = pcb.Instrument.runinfo(self, 0).split(",")
        lower, upper, middle, fan_output, fan_open = self.manual[:5]
        fields[10:16] = [pcb.fmt(lower), pcb.fmt(upper), pcb.fmt(middle), pcb.fmt(fan_output), pcb.fmt(fan_open),
                         pcb.fmt(FAN_RPM * fan_output)]
        if page == 3:
            fields = fields[:17] + [pcb.fmt(36.8), pcb.fmt(12.03), pcb.fmt(5.86), pcb.fmt(5.02), pcb.fmt(24.05)]
        return ",".join(fields)

    def all_measure_values(self):
        """30 fields: for EXT, CH1..CH4 the electrical value, its original value, the cold-junction value and
        its original value (EXT the reference in ohm, the channels the block's transmitter in mA), then the
        exception code, 24 V, AD temperature, CH2 24 V, CH3 24 V, +2.05 V, -2.05 V, +5 V, -5 V, 5.08 V."""
        t = self.temperature_c()
        ma = round(self.transmitter_ma(), 6)
        ohm = round(100.0 * (1 + 0.00385 * t), 5)
        values = [ohm, ohm, 0.0, 0.0]
        for _ in range(4):
            values += [ma, ma, 0.0, 0.0]
        values = [pcb.fmt(v) for v in values]
        values += ["0", pcb.fmt(24.05), pcb.fmt(31.2), pcb.fmt(24.02), pcb.fmt(24.01), pcb.fmt(2.05),
                   pcb.fmt(-2.05), pcb.fmt(5.0), pcb.fmt(-5.0), pcb.fmt(5.08)]
        return ",".join(values)
