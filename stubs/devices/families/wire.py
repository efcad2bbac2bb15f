"""Wire formats and listeners shared by the simulator (simulator.py) and its families; not a family itself.

The CRC-16/CCITT (poly 0x1021, start 0, as Selbera's CRCEntity(CRCCoding.CCITT).SumCcitt), protobuf-net's wire
format (double fixed64, int/bool/enum varint, string/bytes/message length-delimited; a root list is field 1
repeated; a Guid is bcl.Guid, fields 1 and 2 the low and high 8 bytes of Guid.ToByteArray), the CPPI frame
(Selbera.Comm.Commander.CPPI: address, control, instruction LE16, length LE16, payload, CRC LE16; a reply's
control byte is the request's minus one), and the TCP listeners on 127.0.0.1: simulator.py's text port and the
second port on which a family's boards take binary CPPI frames (lantafen cppi_port, pcb and apc2 board_port).
"""
import base64
import socket
import struct
import threading
import uuid
from datetime import datetime


def crc_ccitt(data, start=0):
    """CRC-16/CCITT (XMODEM): poly 0x1021, start 0."""
    crc = start
    for b in data:
        crc ^= b << 8
        for _ in range(8):
            crc = ((crc << 1) ^ 0x1021) & 0xFFFF if crc & 0x8000 else (crc << 1) & 0xFFFF
    return crc


def record(data):
    """A record as the SCPI families send it: "<base64 of the bytes>,<CRC-16/CCITT of the bytes>"."""
    return "%s,%d" % (base64.b64encode(data).decode("ascii"), crc_ccitt(data))


# ---- protobuf (protobuf-net wire format) ------------------------------------------------------------
def varint(n):
    n &= (1 << 64) - 1
    out = bytearray()
    while True:
        b = n & 0x7F
        n >>= 7
        out.append(b | (0x80 if n else 0))
        if not n:
            return bytes(out)


def read_varint(data, i):
    shift = result = 0
    while True:
        b = data[i]
        i += 1
        result |= (b & 0x7F) << shift
        if not b & 0x80:
            return result, i
        shift += 7


def pb_fields(data):
    """{field number: [values]}; varints as int, fixed64/32 as bytes, length-delimited as bytes."""
    fields, i = {}, 0
    while i < len(data):
        key, i = read_varint(data, i)
        number, wire = key >> 3, key & 7
        if wire == 0:
            value, i = read_varint(data, i)
        elif wire == 1:
            value, i = data[i:i + 8], i + 8
        elif wire == 2:
            length, i = read_varint(data, i)
            value, i = data[i:i + length], i + length
        elif wire == 5:
            value, i = data[i:i + 4], i + 4
        else:
            raise ValueError("wire type %d" % wire)
        fields.setdefault(number, []).append(value)
    return fields


def pb_varint(field, n):
    return varint(field << 3) + varint(n)


def pb_bytes(field, data):
    return varint(field << 3 | 2) + varint(len(data)) + data


def pb_string(field, text):
    return pb_bytes(field, text.encode("utf-8"))


def pb_double(field, value):
    return varint(field << 3 | 1) + struct.pack("<d", value)


def pb_list(records):
    """A protobuf-net list at the root: the records as repeated field 1."""
    return b"".join(pb_bytes(1, r) for r in records)


def pb_single(field, value):
    """A float (C# float): fixed32."""
    return varint(field << 3 | 5) + struct.pack("<f", value)


def pb_guid(field, guid):
    """bcl.Guid: fixed64 lo (1), fixed64 hi (2) of Guid.ToByteArray(); empty for Guid.Empty."""
    b = uuid.UUID(guid).bytes_le
    body = b"" if b == bytes(16) else b"\x09" + b[:8] + b"\x11" + b[8:]
    return pb_bytes(field, body)


def pb_datetime(field, when):
    """bcl.DateTime: zigzag seconds since 1970-01-01 (1) with scale Seconds (2 = 3)."""
    seconds = int((when - datetime(1970, 1, 1)).total_seconds())
    body = (varint(1 << 3) + varint((seconds << 1) ^ (seconds >> 63)) if seconds else b"") + pb_varint(2, 3)
    return pb_bytes(field, body)


def guid_text(message):
    """The text of a protobuf-net bcl.Guid message (fields 1 and 2: the low and high 8 bytes)."""
    f = pb_fields(message)
    lo = f.get(1, [bytes(8)])[0]
    hi = f.get(2, [bytes(8)])[0]
    return str(uuid.UUID(bytes_le=bytes(lo) + bytes(hi)))


# ---- CPPI frames ----------------------------------------------------------------------------------------
def cppi_frame(address, control, instruction, payload):
    body = bytes([address, control]) + struct.pack("<HH", instruction, len(payload)) + payload
    return body + struct.pack("<H", crc_ccitt(body))


def cppi_parse(frame):
    """(address, control, instruction, payload) of a frame whose length and CRC hold, else None."""
    if len(frame) < 8:
        return None
    length = frame[4] | (frame[5] << 8)
    if len(frame) < 8 + length:
        return None
    crc = crc_ccitt(frame[:6 + length])
    if frame[6 + length] != crc & 0xFF or frame[7 + length] != crc >> 8:
        return None
    return frame[0], frame[1], frame[2] | (frame[3] << 8), frame[6:6 + length]


# ---- listeners ------------------------------------------------------------------------------------------
def tcp_server(port, backlog):
    """A listening TCP socket on 127.0.0.1:port (0 = a free port)."""
    server = socket.socket()
    server.setsockopt(socket.SOL_SOCKET, socket.SO_REUSEADDR, 1)
    server.bind(("127.0.0.1", port))
    server.listen(backlog)
    return server


def accept_forever(server, serve):
    """Each connection served by serve(conn) on a thread of its own."""
    while True:
        conn, _ = server.accept()
        threading.Thread(target=serve, args=(conn,), daemon=True).start()


def listen_cppi(port, answer):
    """The boards' second port: binary CPPI frames; answer(address, instruction, payload) gives the reply
    payload, or None for no reply (as for a frame whose CRC does not hold)."""
    server = tcp_server(port, 4)
    threading.Thread(target=accept_forever, args=(server, lambda conn: serve_cppi(conn, answer)), daemon=True).start()


def serve_cppi(conn, answer):
    buffer = b""
    while True:
        chunk = conn.recv(4096)
        if not chunk:
            return
        buffer += chunk
        while len(buffer) >= 8:
            length = buffer[4] | (buffer[5] << 8)
            if len(buffer) < 8 + length:
                break
            frame, buffer = buffer[:8 + length], buffer[8 + length:]
            parsed = cppi_parse(frame)
            if parsed is None:
                continue
            address, control, instruction, payload = parsed
            reply = answer(address, instruction, payload)
            if reply is not None:
                conn.sendall(cppi_frame(address, (control - 1) & 0xFF, instruction, reply))
