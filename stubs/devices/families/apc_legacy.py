"""Family apc_legacy: the APC controller as 006's iAPC and apcInstrument meet it on one serial port: family apc
(the 009 library's ConST commands and BP tasks, requests ending in "\\n") plus iAPC's identity and snapshot
commands (ending in "\\0"). Stand-in for the instrument, not a device. Formats: README.md beside simulator.py,
sections "APC" and "Legacy serial".
"""
import re

import apc
import legacy

split_serial = legacy.split_serial


class Instrument(apc.Instrument):
    def __init__(self, options):
        apc.Instrument.__init__(self, options)
        # Firmware 1.x has the low pressure module and snapshots without the 24 V field.
        major = re.search(r"(\d+)\.", self.version)
        self.with24v = not (major and int(major.group(1)) == 1)
        self.snapshots = [
            {"name": "S1", "time": "2026/11/02 09:30:00", "dc24v": "OFF", "measure": "HPM", "mvalue": "500.00",
             "munit": "kPa", "source": "mA", "svalue": "12.000", "sunit": "mA"},
            {"name": "S2", "time": "2026/11/02 09:45:10", "dc24v": "ON", "measure": "LPM", "mvalue": "-----",
             "munit": "kPa", "source": "mA", "svalue": "4.000", "sunit": "mA"}]
        self.extra = legacy.Instrument()
        self.extra.read_OVER = lambda args: self.version
        self.extra.read_OSNAPCOUNT = lambda args: str(len(self.snapshots))
        self.extra.read_OSNAPFILE = self.read_snapshot
        self.extra.write_ODELSNAPFILE = self.delete_snapshot
        self.extra.write_OSNAPFORMAT = self.format_snapshots

    def handle(self, request):
        fields = request.strip().split(":")
        if len(fields) >= 3 and fields[0] == "255" and hasattr(self.extra, ("read_" if fields[1] == "R" else "write_") + fields[2]):
            return self.extra.handle(request)
        return apc.Instrument.handle(self, request)

    # snapshots: 1-based on this instrument
    def read_snapshot(self, args):
        snap = legacy.Instrument.pick(self.snapshots, int(args[0]) - 1)
        return legacy.snapshot_fields(snap, self.with24v) + "\r\nDONE"

    def delete_snapshot(self, args):
        self.snapshots.remove(legacy.Instrument.pick(self.snapshots, int(args[0]) - 1))
        return "OK"

    def format_snapshots(self, args):
        self.snapshots = []
        return "OK"
