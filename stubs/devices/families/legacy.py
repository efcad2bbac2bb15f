"""Shared module of the legacy serial families (dpc, dpca, pgc, apc_legacy): the text protocol of 006's
iSerialPort and its binary telegrams. Stand-in for the instruments' firmware, not a device.

Text: a request `<address>:<R|W>:<CMD>[:<arg>...]` ends in "\\0" (or "\\n" from the 009 APC library on the same
port); the reply `<address>:F:<CMD>:<value>`, a write's `<address>:F:<CMD>:OK`, a refused request
`<address>:E:<CMD>:<code>` (01 unknown, 02 wrong arguments, 03 out of range), ended like the request.
Binary telegram (requests and replies): `AA BB CC DD`, address, command (2, big-endian), payload length
(2, big-endian), status (0 ok), payload, `DD CC BB AA`; nothing after it.
"""
import struct

START = b"\xaa\xbb\xcc\xdd"
END = b"\xdd\xcc\xbb\xaa"
HEADER = 10


def split_serial(buffer):
    """simulator.py's framing hook: a telegram by its length field, else a text line up to "\\0" or "\\n"."""
    start = buffer.find(START)
    ends = [i for i in (buffer.find(b"\0"), buffer.find(b"\n")) if i >= 0]
    if start >= 0 and (not ends or start < min(ends)):
        if len(buffer) < start + HEADER:
            return None
        total = HEADER + struct.unpack(">H", buffer[start + 7:start + 9])[0] + len(END)
        if len(buffer) < start + total:
            return None
        return buffer[start:start + total], b"", buffer[start + total:]
    if not ends:
        return None
    end = min(ends)
    return buffer[:end], buffer[end:end + 1], buffer[end + 1:]


def frame(payload, address=255, command=0, status=0):
    return START + struct.pack(">BHHB", address, command, len(payload), status) + payload + END


def unframe(data):
    """(address, command, payload) of a telegram, None when it is not one."""
    if not data.startswith(START) or len(data) < HEADER + len(END) or not data.endswith(END):
        return None
    address, command, length, _ = struct.unpack(">BHHB", data[4:HEADER])
    payload = data[HEADER:HEADER + length]
    return (address, command, payload) if len(payload) == length else None


class DeviceError(Exception):
    def __init__(self, code):
        Exception.__init__(self, code)
        self.code = code


class Instrument:
    """Base of a legacy family: read_<CMD>(args) and write_<CMD>(args) methods answer the text commands,
    telegram(command, payload) the binary ones."""

    def handle(self, request):
        data = request.encode("latin-1")
        if data.startswith(START):
            parsed = unframe(data)
            if parsed is None:
                return None
            address, command, payload = parsed
            try:
                return frame(self.telegram(command, payload), address, command)
            except DeviceError:
                return frame(b"", address, command, status=1)
        fields = request.strip().split(":")
        if len(fields) < 3 or fields[1] not in ("R", "W"):
            return None
        address, mark, command, args = fields[0], fields[1], fields[2], fields[3:]
        method = getattr(self, ("read_" if mark == "R" else "write_") + command, None)
        try:
            if method is None:
                raise DeviceError("01")
            reply = method(args)
        except DeviceError as e:
            return "%s:E:%s:%s" % (address, command, e.code)
        except (ValueError, IndexError):
            return "%s:E:%s:02" % (address, command)
        if isinstance(reply, bytes):
            return reply
        return "%s:F:%s:%s" % (address, command, reply)

    def telegram(self, command, payload):
        raise DeviceError("01")

    @staticmethod
    def pick(items, index):
        """The stored item at a request's index (as the family numbers them), 03 when there is none."""
        if not 0 <= index < len(items):
            raise DeviceError("03")
        return items[index]


def snapshot_fields(snap, with24v=True):
    """A snapshot record's fields after the echo: name, time[, 24 V], measure, value, unit, source, value, unit."""
    fields = [snap["name"], snap["time"]] + ([snap["dc24v"]] if with24v else [])
    return ":".join(fields + [snap["measure"], snap["mvalue"], snap["munit"], snap["source"], snap["svalue"], snap["sunit"]])
