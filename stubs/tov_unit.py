#!/usr/bin/env python3
"""Stand-in for the overlay unit at the far end of the serial cable (a device; not part of the program).

It opens a pty, links the PC end at a free /dev/ttyUSB<n> (which Mono's SerialPort.GetPortNames
lists), prints that path and the path of a FIFO for print text, then plays the unit:

  PC to unit: "AA55 op len data.. FF" in hex pairs; leading spaces and anything after the data
              (FF and the X filler) are ignored; a quoted text may follow the data.
  Unit to PC: lines ending in CR LF. Each command gets "55AA op st FF": st 03 done,
              01 unknown opcode, 00 bad parameters.
  A0 hh mm ss DD MM YY sets the clock; A1 is answered "55AA A1 06 hh mm ss DD MM YY FF".
  F0 sends one "AA55 op len data.. FF" line for each setting held, then "55AA F0 03 FF".
  Every other known opcode is held as the setting for that opcode (the latest wins).
  90's second data byte turns PC logging: 00 off, 01 exception, 02 transaction. While it is on,
  each line of print text from standard input or the FIFO is sent on as one record line.

Usage: python3 stubs/tov_unit.py [config file to start with]
"""
import datetime
import os
import select
import signal
import sys
import tempfile
import tty

KNOWN_OPS = {0x02, 0x03, 0x04, 0x11, 0x12, 0x13, 0x14, 0x30, 0x31, 0x40, 0x50, 0x60,
             0x70, 0x71, 0x72, 0x73, 0x80, 0x90, 0xA0, 0xA1, 0xF0} | set(range(0x20, 0x30))
DONE, UNKNOWN, BAD = 0x03, 0x01, 0x00


def is_hex(pair):
    return len(pair) == 2 and all(c in "0123456789abcdefABCDEF" for c in pair)


def parse(line):
    """(op, length, data pairs, quoted text or None, status) of a command line, or None."""
    line = line.strip()
    text = None
    head = line
    if '"' in line:
        start = line.index('"') + 1
        end = line.find('"', start)
        text = line[start:end] if end != -1 else line[start:]
        head = line[:start - 1]
    s = "".join(head.split())
    if s[:4].upper() != "AA55":
        return None
    op, length = s[4:6], s[6:8]
    if not is_hex(op):
        return op, length, [], text, BAD
    op, length = op.upper(), length.upper()
    if int(op, 16) not in KNOWN_OPS:
        return op, length, [], text, UNKNOWN
    if not is_hex(length):
        return op, length, [], text, BAD
    data = [s[8 + 2 * k:10 + 2 * k] for k in range(int(length, 16)) if 8 + 2 * k < len(s)]
    if not all(is_hex(d) for d in data):
        return op, length, data, text, BAD
    return op, length, [d.upper() for d in data], text, DONE


class Unit:
    def __init__(self):
        self.settings = {}
        self.logging = 0
        self.clock = datetime.datetime(2000, 1, 1)
        self.clock_set_at = datetime.datetime.now()

    def now(self):
        return self.clock + (datetime.datetime.now() - self.clock_set_at)

    def hold(self, op, length, data, text):
        self.settings[op] = (length, data, text)
        if op == "90" and len(data) > 1:
            self.logging = int(data[1], 16)

    def command(self, line):
        """The reply lines to one line from the PC."""
        cmd = parse(line)
        if cmd is None:
            return []
        op, length, data, text, status = cmd
        if status == DONE and op == "A1":
            t = self.now()
            return ["55AA A1 06 " + t.strftime("%H %M %S %d %m %y") + " FF"]
        if status == DONE and op == "A0":
            try:
                h, m, s, day, month, year = (int(d) for d in data)
                self.clock = datetime.datetime(2000 + year, month, day, h, m, s)
                self.clock_set_at = datetime.datetime.now()
            except ValueError:
                status = BAD
        elif status == DONE and op == "F0":
            out = []
            for held in sorted(self.settings):
                held_length, held_data, held_text = self.settings[held]
                parts = ["AA55", held, held_length] + held_data
                if held_text is not None:
                    parts.append('"%s"' % held_text)
                out.append(" ".join(parts + ["FF"]))
            return out + ["55AA F0 03 FF"]
        elif status == DONE:
            self.hold(op, length, data, text)
        return ["55AA %s %02X FF" % (op, status)]


def free_link():
    for n in range(100):
        path = "/dev/ttyUSB%d" % n
        if os.path.islink(path) and not os.path.exists(path):
            os.unlink(path)  # left by an earlier stand-in
        if not os.path.lexists(path):
            return path
    sys.exit("no free /dev/ttyUSB<n>")


def main():
    unit = Unit()
    if len(sys.argv) > 1:
        with open(sys.argv[1]) as f:
            for line in f:
                cmd = parse(line)
                if cmd and cmd[4] == DONE and cmd[0] not in ("A0", "A1", "F0"):
                    unit.hold(*cmd[:4])

    master, slave = os.openpty()
    tty.setraw(slave)
    link = free_link()
    os.symlink(os.ttyname(slave), link)
    fifo = os.path.join(tempfile.gettempdir(), "tov_unit_%d.fifo" % os.getpid())
    os.mkfifo(fifo)
    fifo_fd = os.open(fifo, os.O_RDWR | os.O_NONBLOCK)
    signal.signal(signal.SIGTERM, lambda *_: sys.exit(0))
    print("port: " + link)
    print("print text FIFO: " + fifo, flush=True)

    inputs = {master: b"", fifo_fd: b""}
    if not sys.stdin.closed:
        inputs[sys.stdin.fileno()] = b""
    try:
        while True:
            ready, _, _ = select.select(list(inputs), [], [])
            for fd in ready:
                chunk = os.read(fd, 4096)
                if not chunk and fd != master:
                    del inputs[fd]
                    continue
                inputs[fd] += chunk
                while b"\n" in inputs[fd]:
                    raw, inputs[fd] = inputs[fd].split(b"\n", 1)
                    line = raw.decode("latin-1").strip("\r")
                    if fd == master:
                        out = unit.command(line)
                    elif unit.logging and line.strip() and not line.startswith("55AA"):
                        out = [line]
                    else:
                        out = []
                    if out:
                        os.write(master, "".join(o + "\r\n" for o in out).encode("latin-1"))
    except KeyboardInterrupt:
        pass
    finally:
        os.unlink(link)
        os.unlink(fifo)


if __name__ == "__main__":
    main()
