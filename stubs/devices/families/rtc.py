"""RTC family (005, device class Selbera.Comm.Devices.RTC on ATCUBase = PCBBase): the PCB simulator (families/pcb.py)
with the RTC's controller firmware ("RTC" in SYSTem:VERSion? "CONTroller:FIRMware", which RTC.IsExist looks for),
its electrical board status block (CPPI 0x022B through DIAGnostic:ElECtricity:COMMand) and the all-channel
reading MEASure:SCALar:AELectricity?. State added: the four electrical channels (CH1, CH2, EXT: a thermocouple in
mV, its standard resistance), the supply rails and the fault bits of the board's chips.
Replies: README.md beside simulator.py ("PCB, RTC, UTC").
"""
import struct

import pcb

TCP_TERMINATOR = pcb.TCP_TERMINATOR
SERIAL_TERMINATOR = pcb.SERIAL_TERMINATOR

RAILS = {"p2.5": 2.501, "n2.5": -2.498, "p5": 5.004, "n5": -4.997, "n5.8": -5.802, "24": 24.03}
# Chips whose fault bit the 0x022B status word carries (bit 31 - index), as RTC's CPPI_Get*State read them.
CHIP_INDEX = {"AD7190": 18, "MEMORY": 22, "AD7193": 25, "AD5700": 26}


class Instrument(pcb.Instrument):
    MODEL = "RTC-350"
    FAMILY = "RTC"

    def __init__(self, options):
        pcb.Instrument.__init__(self, options)
        self.faults = set(f for f in options.get("faults", "").split("+") if f)

    def status_block(self):
        """The electrical board's status (CPPI 0x022B): 81 bytes; the fault word (big-endian) at 45, the
        rails as big-endian float32 at 65 (+2.5 V), 69 (-2.5 V), 73 (+5 V), 77 (-5 V)."""
        block = bytearray(81)
        word = 0
        for chip in self.faults:
            word |= 1 << (31 - CHIP_INDEX[chip])
        block[45:49] = struct.pack(">I", word)
        for offset, rail in ((65, "p2.5"), (69, "n2.5"), (73, "p5"), (77, "n5")):
            block[offset:offset + 4] = struct.pack(">f", RAILS[rail])
        return bytes(block)

    def board_reply(self, instruction, payload):
        if instruction == 0x022B:
            return self.status_block()
        return pcb.Instrument.board_reply(self, instruction, payload)

    def channel_block(self, pv_unit, pv, sv_unit, sv, tv, extra1, extra2):
        text = lambda v: "" if v is None else pcb.fmt(v)
        return ",".join([str(pv_unit), text(pv), str(sv_unit), text(sv), text(tv), text(extra1), text(extra2)])

    def commands(self, match, query, arg):
        if match("MEASure", "SCALar", "AELectricity") and query:
            return self.all_channels()
        return pcb.Instrument.commands(self, match, query, arg)

    def all_channels(self):
        """CH1;CH2;EXT;status: a channel block is pvUnitId,pv,svUnitId,sv,tv,extra1,extra2 (CH1 the block's
        transmitter in mA with its voltage across 250 ohm, CH2 the thermocouple in mV with its temperature,
        EXT the reference in C with its resistance); the status is error,24V,AD temperature,CH1 24V,CH2 24V,
        +2.5V,-2.5V,+5V,-5V,-5.8V."""
        ma = self.transmitter_ma()
        t = self.temperature_c()
        mv = round(0.0405 * t, 6)
        ch1 = self.channel_block(pcb.MA_ID, round(ma, 6), pcb.V_ID, round(ma * 0.25, 6), None, round(mv, 6), 100.0)
        ch2 = self.channel_block(1241, mv, 1001, round(t, 4), None, mv, 100.0)
        ext = self.channel_block(1001, round(t, 4), 1281, round(100.0 * (1 + 0.00385 * t), 5), 100.0, None, None)
        status = ",".join([("1" if self.faults else "0") + "e+000", pcb.fmt(RAILS["24"]), pcb.fmt(31.5),
                           pcb.fmt(24.01), pcb.fmt(24.02), pcb.fmt(RAILS["p2.5"]), pcb.fmt(RAILS["n2.5"]),
                           pcb.fmt(RAILS["p5"]), pcb.fmt(RAILS["n5"]), pcb.fmt(RAILS["n5.8"])])
        return ";".join([ch1, ch2, ext, status])
