"""DPG4 family (006 iDPG4 on Selbera.Comm.Devices.DPG2.DPG4SCPI) and the models on it: `--option code=P26b` (P26c,
P26d) adds the model's code as *IDN?'s fourth field, which 006's scan maps to iTelveria601 (680A, 680P);
`--option logger=0` is a model without a data logger. Stand-in for the gauge, not a device. Formats: README.md
beside simulator.py ("DPG2, DPG3, DPG4").
"""
import dpg3

split_serial = dpg3.split_serial


class Instrument(dpg3.Instrument):
    OVER = "DPGV4"
    MODEL = "DPG4"
    VERSION = "DPG V4.0.1.0"
