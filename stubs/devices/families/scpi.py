"""The SCPI side shared by the SCPI families (hpc, pcb with rtc and utc on it, atc, lantafen, apc2); not a family.

Instrument is their base class: the command echo, the SCPI error queue (SYSTem:ERRor?, *CLS), the instrument clock
(an offset to the host clock; SYSTem:DATE/TIME/RTC), header parsing and keyword matching (the upper-case short
form or the long form, any case, a numeric suffix where the pattern ends in "#"), the common commands
(Instrument.commands: *RST, DIAGnostic:VERSion?/IDN/MODel, SYSTem:VERSion?, ...; a family calls it for what it
does not answer itself) and the CPPI tunnels
(DIAGnostic:...:COMMand "<base64 frame>"). Conventions: README.md beside simulator.py.
"""
import base64
import re
from datetime import datetime, timedelta

import wire

ERRORS = {
    -102: "Syntax error",
    -109: "Missing parameter",
    -113: "Undefined header",
    -221: "Settings conflict",
    -222: "Data out of range",
    -224: "Illegal parameter value",
    -241: "Hardware missing",
    -256: "File name not found",
}
DATE_FIELDS = ("year", "month", "day")
TIME_FIELDS = ("hour", "minute", "second")


def keyword(pattern, token):
    """SCPI keyword match: the upper-case short form or the whole word, any case."""
    short = "".join(c for c in pattern if c.isupper() or c.isdigit() or c in "*?")
    return token.upper() in (short.upper(), pattern.upper())


def fmt(value):
    return repr(float(value)) if value == value else "NaN"


def split_args(text):
    """Comma-separated arguments; a quoted one keeps its commas and loses its quotes."""
    args, cur, quoted = [], "", False
    for ch in text:
        if ch == '"':
            quoted = not quoted
        elif ch == "," and not quoted:
            args.append(cur.strip())
            cur = ""
        else:
            cur += ch
    if cur.strip() or args:
        args.append(cur.strip())
    return args


def parse_header(line):
    """(header keywords, query, argument text) of a request line."""
    header, _, arg = line.partition(" ")
    tokens = header.lstrip(":").split(":")
    query = header.endswith("?")
    if query:
        tokens[-1] = tokens[-1][:-1]
    return tokens, query, arg.strip()


def matcher(tokens):
    """match(*pattern): the numeric suffixes of the "#" keywords ([None] without any) when the header's keywords
    are those of the pattern, else None."""
    def match(*pattern):
        if len(pattern) != len(tokens):
            return None
        numbers = []
        for p, t in zip(pattern, tokens):
            m = re.fullmatch(r"([A-Za-z*_]+)(\d*)", t)
            if not m:
                return None
            word, num = m.groups()
            if p.endswith("#"):
                if not keyword(p[:-1], word):
                    return None
                numbers.append(int(num or "1"))
            elif num or not keyword(p, word):
                return None
        return numbers or [None]
    return match


def parse_datetime(text):
    """.NET DateTime.ToString() of the invariant, en-US or another common culture, or ISO text."""
    for f in ("%m/%d/%Y %H:%M:%S", "%m/%d/%Y %I:%M:%S %p", "%d/%m/%Y %H:%M:%S", "%Y-%m-%d %H:%M:%S",
              "%Y/%m/%d %H:%M:%S", "%d.%m.%Y %H:%M:%S"):
        try:
            return datetime.strptime(text, f)
        except ValueError:
            pass
    return None


class Instrument:
    ECHO = "0"  # the echo option's default
    FIRMWARE_PARTS = ()  # the parts whose SYSTem:VERSion? "<part>:..." is the firmware text (none: -113)

    def __init__(self, options):
        self.options = options
        self.echo = options.get("echo", self.ECHO) == "1"
        self.errors = []
        self.clock_offset = timedelta(0)

    # ---- echo and dispatch ------------------------------------------------------------------
    def handle(self, request):
        reply = self.answer(request.strip())
        if not self.echo:
            return reply
        return request if reply is None else request + "\n" + reply

    def answer(self, line):
        return self.dispatch(line)

    def dispatch(self, line):
        tokens, query, arg = parse_header(line)
        return self.commands(matcher(tokens), query, arg)

    def commands(self, match, query, arg):
        """The commands every SCPI family answers alike; an unknown header: -113."""
        if match("*CLS"):
            self.errors.clear()
            return None
        if match("*RST"):
            self.reset()
            return None
        if match("SYSTem", "ERRor") and query:
            return self.next_error()
        if match("DIAGnostic", "VERSion") and query:
            return self.version
        if match("SYSTem", "VERSion") and query and self.FIRMWARE_PARTS:
            if arg.strip('"').upper().startswith(self.FIRMWARE_PARTS):
                return self.firmware
            return self.error(-224)
        if match("DIAGnostic", "IDN"):
            if query:
                return self.serial
            if not arg:
                return self.error(-109)
            self.serial = arg.strip('"')
            return None
        if match("DIAGnostic", "MODel"):
            if query:
                return self.model
            return self.error(-221)  # the model is set on the instrument only
        if match("SYSTem", "DATE"):
            return self.date_reply() if query else self.set_clock(arg.split(","), DATE_FIELDS)
        if match("SYSTem", "TIME"):
            return self.time_reply() if query else self.set_clock(arg.split(","), TIME_FIELDS)
        if match("SYSTem", "RTC") and not query:
            when = parse_datetime(arg.strip('"'))
            if when is None:
                return self.error(-224)
            self.clock_offset = when - datetime.now()
            return None
        return self.error(-113)

    def reset(self):
        """*RST: the power-on state."""
        self.__init__(self.options)

    # ---- error queue ------------------------------------------------------------------------
    def error(self, code):
        self.errors.append(code)
        return None

    def next_error(self):
        """SYSTem:ERRor?: the oldest entry, 0 when the queue is empty."""
        code = self.errors.pop(0) if self.errors else 0
        return '%d,"%s"' % (code, ERRORS.get(code, "No error"))

    # ---- clock ------------------------------------------------------------------------------
    def now(self):
        return datetime.now() + self.clock_offset

    def date_reply(self):
        d = self.now()
        return "%04d,%02d,%02d" % (d.year, d.month, d.day)

    def time_reply(self):
        d = self.now()
        return "%02d,%02d,%02d" % (d.hour, d.minute, d.second)

    def set_clock(self, values, fields, missing=-224, invalid=-224):
        """SYSTem:DATE y,m,d / SYSTem:TIME h,m,s: replaces those fields of the instrument's clock."""
        if len(values) != 3:
            return self.error(missing)
        try:
            when = self.now().replace(**dict(zip(fields, [int(v) for v in values])))
        except ValueError:
            return self.error(invalid)
        self.clock_offset = when - datetime.now()
        return None

    # ---- arguments --------------------------------------------------------------------------
    @staticmethod
    def number(text):
        try:
            return float(text)
        except (TypeError, ValueError):
            return None

    @staticmethod
    def integer(text):
        try:
            return int(str(text).strip())
        except (TypeError, ValueError):
            return None

    # ---- CPPI tunnels -----------------------------------------------------------------------
    def tunnel(self, arg, answer):
        """A CPPI frame for a board, Base64 (quotes allowed): the board's reply frame in Base64. answer(instruction,
        payload) gives the reply payload, None for an unknown instruction (-224, as a frame that does not check);
        an empty one (a set instruction) is acknowledged through the error queue only."""
        try:
            frame = base64.b64decode(arg.strip().strip('"'), validate=True)
        except ValueError:
            return self.error(-224)
        parsed = wire.cppi_parse(frame)
        if parsed is None:
            return self.error(-224)
        address, control, instruction, payload = parsed
        block = answer(instruction, payload)
        if block is None:
            return self.error(-224)
        if not block:
            return None
        return base64.b64encode(wire.cppi_frame(address, (control - 1) & 0xFF, instruction, block)).decode("ascii")
