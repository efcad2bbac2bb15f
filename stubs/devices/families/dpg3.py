"""DPG3 family (006 iDPG3 on Selbera.Comm.Devices.DPG2.DPG3SCPI): the dpg2 gauge with the DPG3's commands (filter,
pressure type, auto power-off, sub-view, logger override, data read by memory address). Stand-in for the gauge,
not a device. Formats: README.md beside simulator.py ("DPG2, DPG3, DPG4").
"""
import dpg2

split_serial = dpg2.split_serial


class Instrument(dpg2.Instrument):
    OVER = "DPGV3"
    MODEL = "DPG3"
    VERSION = "DPG V3.0.1.2"
    DPG3 = True
