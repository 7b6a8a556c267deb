#!/usr/bin/env python3
"""Stand-in for a ScoreLink board on a serial port: its PIC chip, the radio behind it, and the
scoreboard controller feeding it. It runs on a pseudo-terminal linked at --link (point the
program's settings "serial_port" at it).

The PIC answers its commands (>X... set, >X? read back as >X<value>, >Mn for the switches,
>C1/>C0 command mode), with version --version and an 8-character serial number. The radios answer
their command modes: Laird (binary CC ...), Digi (+++, AT...), the SiLabs receiver's command line.
Outside command mode, and a few seconds after the last command, it sends a controller's frames:
ZalviMex basketball frames (150 characters and a line feed) with a clock counting down.

    python3 stubs/serial_scoreboard.py [--link /tmp/ttyScoreLink] [--silent] [--refuse I] [--record FILE]

--silent: nothing answers and nothing is sent (no PIC); --refuse X: the PIC ignores setting X, so its read-back differs;
--record: every command received is appended to FILE, one a line.
"""
import argparse
import os
import select
import sys
import time
import tty

QUIET_AFTER_COMMAND = 3.0


class Board:
    def __init__(self, args):
        self.args = args
        self.pic = {"R": args.version, "U": args.serial, "B": args.serial, "T": "0"}
        self.pic_command_mode = False
        self.laird_command_mode = False
        self.last_command = 0.0
        self.clock = 12 * 60
        self.record = open(args.record, "a") if args.record else None

    def note(self, command):
        self.last_command = time.monotonic()
        if self.record:
            self.record.write(command + "\n")
            self.record.flush()

    def answer(self, buffer):
        """Consumes complete commands from buffer; returns (rest, reply bytes)."""
        if buffer.startswith(b"\xcc"):
            return self.laird(buffer)
        if buffer.startswith(b"AT+++\r"):
            self.note("AT+++")
            self.laird_command_mode = True
            return buffer[6:], b"\xcc\x43\x4f\x4d"
        if buffer.startswith(b"+++"):
            self.note("+++")
            return buffer[3:], b"OK\r"
        for end in (b"\r", b"\n"):
            if end in buffer:
                line, rest = buffer.split(end, 1)
                text = line.decode("ascii", "replace").strip()
                if not text:
                    return rest, b""
                self.note(text)
                return rest, self.line(text)
        if len(buffer) > 256:
            return b"", b""
        return buffer, None

    def laird(self, buffer):
        lengths = {0xFF: 2, 0xC0: 4, 0x0B: 4, 0x26: 3, 0x41: 5}
        if len(buffer) < 2:
            return buffer, None
        size = lengths.get(buffer[1], 2)
        if len(buffer) < size:
            return buffer, None
        command, rest = buffer[:size], buffer[size:]
        self.note("Laird " + command.hex())
        if command[1] == 0xFF:
            self.laird_command_mode = False
            return rest, b""
        if command[1] == 0xC0:
            return rest, bytes([0xCC, command[2], command[3]]) + bytes(range(1, command[3] + 1))
        if command[1] == 0x0B:
            return rest, bytes([0xCC, command[2], command[3]])
        if command[1] == 0x26:
            return rest, bytes([0xCC, 0x26, command[2]])
        self.laird_command_mode = False
        return rest, b"\xcc\x44\x41\x54"

    def line(self, text):
        if text.startswith(">"):
            return self.pic_command(text).encode() + b"\r"
        if text.startswith("AT"):
            return {"ATSH": b"13A2\r", "ATSL": b"4098ABCD\r"}.get(text, b"OK\r")
        return self.silabs(text)

    def pic_command(self, text):
        key = text[:3] if text.startswith(">M") else text[:2]
        value = text[len(key):]
        if key == ">C":
            self.pic_command_mode = value == "1"
            return text
        if value == "?":
            return key + self.pic.get(key[1:], "")
        if key[1:] != self.args.refuse:
            self.pic[key[1:]] = value
        return text

    def silabs(self, text):
        replies = {
            "Info": "SPZC wireless-Propetary receiver v1.2 System Reset",
            "receive 0": "Received packets: OFF",
            "receive 1": "Received packets: ON",
            "get_channel": "Channel: " + self.pic.get("channel", "0"),
        }
        if text.startswith("save_channel"):
            self.pic["channel"] = text.split()[-1]
            return b"Channel " + text.split()[-1].encode() + b", Power: 0\r\nSuccess\r\n>"
        if text.startswith("set_phy_config"):
            return b"Success, now on: Phy " + text.split()[-1].encode() + b"\r\n>"
        return (replies.get(text, "Unknown command") + "\r\n>").encode()

    def frame(self):
        self.clock = self.clock - 1 if self.clock > 0 else 12 * 60
        frame = [" "] * 150
        for at, text in ((0, "03"), (2, "%02d%02d" % divmod(self.clock, 60)), (10, " 42"), (13, " 37"),
                         (29, "2"), (31, "HOME    "), (39, "GUEST   "), (117, ":")):
            frame[at:at + len(text)] = text
        return "".join(frame).encode() + b"\n"

    def streaming(self):
        return not (self.args.silent or self.pic_command_mode or self.laird_command_mode) and \
            time.monotonic() - self.last_command > QUIET_AFTER_COMMAND


def write(master, data):
    try:
        os.write(master, data)
    except BlockingIOError:
        pass  # nobody reads the port: the data is dropped, as on a real line


def main():
    parser = argparse.ArgumentParser()
    parser.add_argument("--link", default="/tmp/ttyScoreLink")
    parser.add_argument("--version", default="1.14")
    parser.add_argument("--serial", default="5A7B3C91")
    parser.add_argument("--silent", action="store_true")
    parser.add_argument("--refuse", default="")
    parser.add_argument("--record")
    args = parser.parse_args()
    master, slave = os.openpty()
    tty.setraw(slave)
    name = os.ttyname(slave)
    if os.path.lexists(args.link):
        os.remove(args.link)
    os.symlink(name, args.link)
    print(f"serial scoreboard stand-in on {args.link} -> {name}", file=sys.stderr, flush=True)
    os.set_blocking(master, False)
    board = Board(args)
    buffer = b""
    next_frame = time.monotonic()
    while True:
        readable, _, _ = select.select([master], [], [], 0.05)
        if readable:
            try:
                buffer += os.read(master, 4096)
            except OSError:
                buffer = b""
            while buffer and not args.silent:
                buffer, reply = board.answer(buffer)
                if reply is None:
                    break
                if reply:
                    write(master, reply)
            if args.silent:
                buffer = b""
        if board.streaming() and time.monotonic() >= next_frame:
            write(master, board.frame())
            next_frame = time.monotonic() + 0.5


if __name__ == "__main__":
    main()
