"""Family "wmd": the wireless master device (the receiver of the wireless gauges) and its gauges.

Stand-in for the receiver, which is not rebuilt here. It answers the RFD: commands of the receiver itself and the
<MAC>:255:R|W:<CMD>[:args] commands that it passes on to its gauges, over a pty (the serial receiver, options
mode=serial) or over TCP (the HID receiver, reached through Selbera.HID's stand-in, which also asks
USB:DESCRIPTOR? to list it). Requests and replies end with "\0". State: mode (serial, hid, or disk: the
bootloader drive after RFD:999, which answers nothing), channel, join time, short addressing, the gauges and
their readings. Formats: README.md beside simulator.py.

Options (--option key=value): mode=hid|serial, version (the firmware, e.g. V1.5), serial (the USB serial
number), channel (0 = none set), gauge_channel (the channel the gauges are on, default 11), gauges (how many,
default 1), conflict (channels with another network on them, comma-separated), join_delay (seconds, default
0.3), pressure, unit, temperature, drive (a folder: the bootloader drive that RFD:999 mounts there, marked by the
file .mounted that an eject removes, holding firmware.bin, the image in the flash, as the bootloader shows it).
"""
import os
import time

TCP_TERMINATOR = b"\0"
SERIAL_TERMINATOR = b"\0"

VID = 0x1FC9
PID = 0x9003
MANUFACTURER = "Telveria"
DISK_LABEL = "CRP DISABLD"


def number(value):
    return ("%.3f" % value).rstrip("0").rstrip(".")


class Gauge:
    def __init__(self, index, options):
        self.address = "%02X" % (0x0A + index)
        self.mac = "%02X" % index
        self.parent = "500D0300%08X" % (0x45063532 + index)
        self.unique = "%08X" % (0x02A938B0 + index)
        self.channel = int(options.get("gauge_channel", "11"))
        self.pressure = float(options.get("pressure", "101.325")) + index
        self.unit = options.get("unit", "kPa")
        self.temperature = float(options.get("temperature", "23.5"))
        self.rssi = 78 - 3 * index
        self.battery = 2.8
        self.peak_up = self.pressure
        self.peak_down = self.pressure
        self.range_down, self.range_up = 0.0, 400.0
        self.version = options.get("gauge_version", "DPG1V01.07")
        self.code = "DPG1000B400K"
        self.rate = 1.0
        self.coefficient = 1.0
        self.clock = None

    def read_pressure(self):
        self.peak_up = max(self.peak_up, self.pressure)
        self.peak_down = min(self.peak_down, self.pressure)
        return "%s:%s" % (number(self.pressure), self.unit)

    def handle(self, rw, cmd, args):
        """The value part of the reply, or None for a command the gauge does not know."""
        if rw == "R":
            reads = {
                "MRMD": self.read_pressure,
                "OTEMP": lambda: "%s:C" % number(self.temperature),
                "MRFDB": lambda: str(self.rssi),
                "OBATV": lambda: "%.2f" % self.battery,
                "OPEAK": lambda: "%s:%s:%s" % (number(self.peak_up), number(self.peak_down), self.unit),
                "ORAN": lambda: "%s:%s:%s" % (number(self.range_down), number(self.range_up), self.unit),
                "OVER": lambda: self.version,
                "OCODE": lambda: self.code,
                "RFRATE": lambda: number(self.rate),
                "UNCOE": lambda: number(self.coefficient),
            }
            return reads[cmd]() if cmd in reads else None
        value = args.split(":")[0]
        try:
            if cmd == "OPKZE":
                self.peak_up = self.peak_down = self.pressure
            elif cmd == "RFRATE":
                self.rate = float(value)
            elif cmd == "UNCOE":
                self.coefficient = float(value)
            elif cmd == "ORTC" and len(value) == 12 and value.isdigit():
                self.clock = value
            else:
                return None
        except ValueError:
            return "ERR"
        return "OK"


class Instrument:
    def __init__(self, options):
        self.mode = options.get("mode", "hid")
        default_version = "V1.0" if self.mode == "serial" else "V1.5"
        self.version = options.get("version", default_version)
        self.serial = options.get("serial", "WMD00001")
        self.channel = int(options.get("channel", "0"))
        self.conflict = set(int(c) for c in options.get("conflict", "").split(",") if c.strip())
        self.join_delay = float(options.get("join_delay", "0.3"))
        self.joined_at = time.monotonic() if self.channel else None
        self.short_address = False
        self.drive = options.get("drive")
        self.gauges = [Gauge(i, options) for i in range(int(options.get("gauges", "1")))]

    # --- network state ---------------------------------------------------------------------------
    def network_state(self):
        if not self.channel or self.joined_at is None:
            return "NETWORK_STATE_IDLE"
        if self.channel in self.conflict:
            return "NETWORK_STATE_PANID_CONFLICK"
        if time.monotonic() - self.joined_at < self.join_delay:
            return "NETWORK_STATE_JOINING"
        return "NETWORK_STATE_JOINED"

    def joined(self):
        return self.network_state() == "NETWORK_STATE_JOINED"

    def reachable_gauges(self):
        return [g for g in self.gauges if g.channel == self.channel] if self.joined() else []

    def kind(self):
        return "Serial" if self.mode == "serial" else "HID"

    def to_disk(self):
        if self.drive:
            os.makedirs(self.drive, exist_ok=True)
            with open(os.path.join(self.drive, "firmware.bin"), "w") as image:
                image.write("WMD %s %s firmware image\n" % (self.kind(), self.version))
            open(os.path.join(self.drive, ".mounted"), "w").close()
        self.mode = "disk"

    # --- requests --------------------------------------------------------------------------------
    def handle(self, request):
        if request == "USB:DESCRIPTOR?":
            if self.mode == "hid":
                return "HID,%04X,%04X,%s,Wireless Master,%s" % (VID, PID, MANUFACTURER, self.serial)
            return "DISK,%s" % DISK_LABEL if self.mode == "disk" else None
        if self.mode == "disk":
            return None
        if request.startswith("RFD:"):
            return self.handle_rfd(request)
        return self.handle_gauge(request)

    def handle_rfd(self, request):
        parts = request.split(":")
        code = parts[1] if len(parts) > 1 else ""
        if code == "010":
            return "RFD:010:%s" % self.network_state()
        if code == "900":
            return "RFD:900:WMD %s %s" % (self.kind(), self.version)
        if code == "999":
            self.to_disk()
            return "RFD:999:OK"
        if code == "008":
            return "RFD:008:F:CH:%02d" % self.channel
        if code == "001" and len(parts) >= 4 and parts[2].isdigit() and 1 <= int(parts[2]) <= 26:
            self.channel = int(parts[2])
            self.joined_at = time.monotonic()
            self.short_address = False
            return "RFD:001:OK"
        if code == "006" and len(parts) >= 3:
            if not self.joined():
                return "RFD:006:ERR"
            self.short_address = parts[2] == "1"
            return "RFD:006:OK"
        if code == "004":
            gauges = self.reachable_gauges()
            if not self.joined():
                return "RFD:004:NONE"
            lines = ["Master:00:0x0000:0x500D030045060000:00"]
            lines += ["Device:%s:0x%s:0x%s:01:00:%s" % (g.address, g.mac, g.parent, g.unique) for g in gauges]
            return "".join(line + "\r\n" for line in lines)
        return "RFD:%s:ERR" % code

    def handle_gauge(self, request):
        parts = request.split(":", 4)
        if len(parts) < 4 or parts[2] not in ("R", "W") or not self.short_address:
            return None
        mac, rw, cmd = parts[0].upper(), parts[2], parts[3]
        args = parts[4] if len(parts) > 4 else ""
        gauge = next((g for g in self.reachable_gauges() if g.mac == mac), None)
        if gauge is None:
            return None
        value = gauge.handle(rw, cmd, args)
        if value is None:
            return None
        return "%s:%s:F:%s:%s" % (gauge.mac, gauge.address, cmd, value)
