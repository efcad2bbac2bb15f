"""Family "wmdlog": the family "wmd" (the wireless receiver and its gauges, families/wmd.py) with the gauges'
data logger added, as 014 (Telveria Land Wireless) uses it. Stand-in for the gauges' logger, which is not
rebuilt here. Every logger command and reply goes through the receiver as in "wmd": <MAC>:255:R|W:<CMD>[:args]
-> <MAC>:<address>:F:<CMD>:<value>. Formats: README.md beside simulator.py, section "wmdlog".

State of each gauge's log: on/off, the interval (seconds), the capacity (readings), and the blocks recorded:
a block starts when logging is switched on (or its interval changes) at the gauge's clock (ORTC sets it) and
holds one reading of the gauge's pressure, unit and temperature per interval since then, while logging is on.
Options, besides those of "wmd": log_interval (default 1), log_capacity (default 10000), logged (readings
recorded before the start, in one block ending now; default 0), log_password (default 218).
"""
import datetime
import struct
import time

import wmd

TCP_TERMINATOR = wmd.TCP_TERMINATOR
SERIAL_TERMINATOR = wmd.SERIAL_TERMINATOR

# The unit codes of the log records (014 Data/Item.cs).
UNIT_CODES = {"kgf/cm2": 1, "kgf": 1, "inH2O": 2, "mmH2O": 3, "H2O": 3, "inHg": 4, "mmHg": 5, "Hg": 5, "psi": 6,
              "mbar": 7, "bar": 8, "Pa": 9, "kPa": 10, "MPa": 11, "ozf/in2": 12, "OZF": 12}
MARKER = b"\xEB\xA5\xA5\xA7"
PAYLOAD = 80        # data bytes of a package
PACKAGE = 123       # bytes of a package after "<MAC>:": number (2), data (80), rest (41, zero)


def bcd(value):
    return ((value // 10) << 4) | (value % 10)


class Block:
    def __init__(self, start, interval):
        self.start = start          # the gauge's clock at the first reading
        self.interval = interval    # seconds
        self.stopped = None         # the gauge's clock when logging stopped, None while it runs
        self.count = 0              # readings kept when stopped


class LoggingGauge(wmd.Gauge):
    def __init__(self, index, options):
        super().__init__(index, options)
        self.log_interval = int(options.get("log_interval", "1"))
        self.log_capacity = int(options.get("log_capacity", "10000"))
        self.log_password = options.get("log_password", "218")
        self.log_on = False
        self.blocks = []
        self.clock_set = None       # (clock at ORTC, monotonic time then)
        logged = int(options.get("logged", "0"))
        if logged > 0:
            block = Block(self.now() - datetime.timedelta(seconds=self.log_interval * (logged - 1)), self.log_interval)
            block.stopped = self.now()
            block.count = logged
            self.blocks.append(block)

    def now(self):
        if self.clock_set is None:
            return datetime.datetime.now().replace(microsecond=0)
        clock, at = self.clock_set
        return clock + datetime.timedelta(seconds=int(time.monotonic() - at))

    def readings(self, block):
        """How many readings a block holds now."""
        if block.stopped is not None:
            return block.count
        return int((self.now() - block.start).total_seconds()) // block.interval + 1

    def total(self):
        return min(sum(self.readings(b) for b in self.blocks), self.log_capacity)

    def start_block(self):
        self.blocks.append(Block(self.now(), self.log_interval))

    def stop_block(self):
        if self.blocks and self.blocks[-1].stopped is None:
            block = self.blocks[-1]
            block.count = self.readings(block)
            block.stopped = self.now()

    def payload(self):
        """The log as the gauge stores it: per block the marker, an 8-byte header (interval, then the start as
        BCD yy mm dd hh mm ss) and 7-byte readings (unit code, pressure float32, temperature int16 in
        hundredths), little-endian; cut at the capacity."""
        data = bytearray()
        left = self.log_capacity
        reading = struct.pack("<Bfh", UNIT_CODES.get(self.unit, 0), self.pressure, int(round(self.temperature * 100)))
        for block in self.blocks:
            n = min(self.readings(block), left)
            if n <= 0:
                break
            s = block.start
            data += MARKER + struct.pack("<H", block.interval) + bytes(bcd(v) for v in (s.year % 100, s.month, s.day, s.hour, s.minute, s.second))
            data += reading * n
            left -= n
        return bytes(data)

    def packages(self):
        data = self.payload()
        count = (len(data) + PAYLOAD - 1) // PAYLOAD
        data += bytes(count * PAYLOAD - len(data))
        return [struct.pack("<H", i + 1) + data[i * PAYLOAD:(i + 1) * PAYLOAD] + bytes(PACKAGE - 2 - PAYLOAD) for i in range(count)]

    def framed(self, numbers=None):
        packages = self.packages()
        chosen = range(1, len(packages) + 1) if numbers is None else [n for n in numbers if 1 <= n <= len(packages)]
        return "".join("%s:%s" % (self.mac, packages[n - 1].decode("latin-1")) for n in chosen)

    def handle(self, rw, cmd, args):
        if not cmd.startswith("OF"):
            return super().handle(rw, cmd, args)
        values = [a for a in args.split(":") if a != ""]
        value = values[0] if values else ""
        if rw == "R":
            if cmd == "OFSTA":
                total = self.total()
                return "%d:%d:%.3f%%:%d" % (1 if self.log_on else 0, self.log_interval, total * 100.0 / self.log_capacity, total)
            if cmd == "OFSPA":
                return "%d:%d:%d" % (1 if self.log_on else 0, len(self.packages()), self.total())
            if cmd == "OFSSP" and values and all(v.isdigit() for v in values):
                return "%s%s" % (":".join(values), self.framed([int(v) for v in values]))
            return None
        if cmd == "OFRUN" and value in ("0", "1"):
            if value == "1" and not self.log_on:
                self.start_block()
            elif value == "0" and self.log_on:
                self.stop_block()
            self.log_on = value == "1"
            return "OK"
        if cmd == "OFTIM":
            try:
                interval = int(float(value))
            except ValueError:
                return "ERR"
            if interval < 1:
                return "ERR"
            self.log_interval = interval
            if self.log_on:
                self.stop_block()
                self.start_block()
            return "OK"
        if cmd == "OFDEL":
            if value != self.log_password:
                return "ERR"
            self.blocks = []
            if self.log_on:
                self.start_block()
            return "OK"
        if cmd == "OFSAP" and value == "0":
            return "OK"
        if cmd == "OFSAP" and value == "1":
            return "1\0" + self.framed()
        return None

    def set_clock(self, value):
        self.clock_set = (datetime.datetime.strptime(value, "%y%m%d%H%M%S"), time.monotonic())


class Instrument(wmd.Instrument):
    def __init__(self, options):
        super().__init__(options)
        self.gauges = [LoggingGauge(i, options) for i in range(len(self.gauges))]

    def handle_gauge(self, request):
        reply = super().handle_gauge(request)
        parts = request.split(":", 5)
        # ORTC also sets the clock the logger stamps its blocks with.
        if reply is not None and reply.endswith(":ORTC:OK") and len(parts) > 4:
            gauge = next(g for g in self.gauges if g.mac == parts[0].upper())
            gauge.set_clock(parts[4])
        return reply
