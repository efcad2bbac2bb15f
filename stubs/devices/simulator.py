#!/usr/bin/env python3
"""Instrument simulator: the one stand-in for every instrument (devices are not rebuilt here).

It keeps each instrument's state and computes every reply from it. One family module a file in families/
(families/<name>.py with a class Instrument(options) whose handle(request) returns the reply text, or None for
no reply); families/ is on the module path, so a family imports the shared modules there (scpi.py: the SCPI side,
wire.py: CRC, protobuf, CPPI frames and the TCP listeners this file uses too) and the family it builds on. The
transports:
  --tcp PORT       text lines over TCP on 127.0.0.1 (0 = a free port); requests end with "\n", replies too
  --pty PATH       the serial side: a pseudo-terminal whose slave is linked at PATH (e.g. /dev/ttyUSB7);
                   requests and replies end with the family's TERMINATOR (default "\0"); a family whose
                   serial requests are framed otherwise gives split_serial(buffer) -> (request, reply end, rest)
Prints "READY <port or path>" on stdout once it listens. Reply formats: README.md beside this file.
"""
import argparse
import importlib.util
import os
import signal
import sys
import threading
import tty

HERE = os.path.dirname(os.path.abspath(__file__))
sys.path.insert(0, os.path.join(HERE, "families"))
import wire  # noqa: E402


def load_family(name, options):
    spec = importlib.util.spec_from_file_location(name, os.path.join(HERE, "families", name + ".py"))
    module = importlib.util.module_from_spec(spec)
    spec.loader.exec_module(module)
    return module, module.Instrument(options)


def split_at(terminator):
    def split(buffer):
        if terminator not in buffer:
            return None
        line, rest = buffer.split(terminator, 1)
        return line, terminator, rest
    return split


def serve_stream(read, write, instrument, split):
    """split(buffer) -> (request, terminator of the reply, rest) or None while the request is incomplete."""
    buffer = b""
    while True:
        chunk = read()
        if not chunk:
            return
        buffer = (buffer + chunk).replace(b"@BGLib\r\n", b"")  # the BLE link's greeting (002 writes it once connected)
        while True:
            found = split(buffer)
            if found is None:
                break
            line, terminator, buffer = found
            request = line.decode("latin-1").strip("\r")
            if not request:
                continue
            reply = instrument.handle(request)
            if reply is not None:
                data = reply if isinstance(reply, bytes) else reply.encode("latin-1")
                write(data + terminator)


def main():
    parser = argparse.ArgumentParser()
    parser.add_argument("--family", required=True)
    parser.add_argument("--tcp", type=int)
    parser.add_argument("--pty")
    parser.add_argument("--option", action="append", default=[], help="key=value handed to the family")
    args = parser.parse_args()
    options = dict(o.split("=", 1) for o in args.option)
    module, instrument = load_family(args.family, options)
    lock = threading.Lock()

    def locked(request):
        with lock:
            return instrument.handle(request)

    class Guarded:
        handle = staticmethod(locked)

    if args.tcp is not None:
        split = split_at(getattr(module, "TCP_TERMINATOR", b"\n"))
        server = wire.tcp_server(args.tcp, 8)
        print("READY %d" % server.getsockname()[1], flush=True)
        wire.accept_forever(server, lambda conn: serve_stream(lambda: conn.recv(4096), conn.sendall, Guarded, split))
    elif args.pty:
        split = getattr(module, "split_serial", None) or split_at(getattr(module, "SERIAL_TERMINATOR", b"\0"))
        master, slave = os.openpty()
        tty.setraw(slave)
        if os.path.lexists(args.pty):
            os.remove(args.pty)
        os.symlink(os.ttyname(slave), args.pty)
        print("READY %s" % args.pty, flush=True)
        signal.signal(signal.SIGTERM, lambda *_: sys.exit(0))  # kill: the link goes too
        try:
            serve_stream(lambda: os.read(master, 4096), lambda d: os.write(master, d), Guarded, split)
        finally:
            os.remove(args.pty)
    else:
        sys.exit("give --tcp or --pty")


if __name__ == "__main__":
    main()
