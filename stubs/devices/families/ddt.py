"""DDT family (006 iDPC2; device class Selbera.Comm.Devices.DDTDevice on DPC2Base): the DPC2 simulator
(families/dpc2.py) as a DDT: its version names no DPC2 (so DPC2Device.IsExist is false and iDPC2 takes the DDT), its
data manager keeps data logger files and snapshots, and it has no task store and no model code. Replies: README.md
beside simulator.py ("DPC2 and DDT").
"""
import dpc2

TCP_TERMINATOR = dpc2.TCP_TERMINATOR
SERIAL_TERMINATOR = dpc2.SERIAL_TERMINATOR


class Instrument(dpc2.Instrument):
    KINDS = (dpc2.DATALOGGER, dpc2.SNAPSHOT)
    TASKS = False

    def __init__(self, options):
        options = dict({"serial": "DDT026120001", "model": "DDT-100", "version": "DDT V1.00"}, **options)
        dpc2.Instrument.__init__(self, options)
