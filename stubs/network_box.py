#!/usr/bin/env python3
"""Stand-in for a networked ScoreLink box, run as a test host in its own network namespace.

With --netns NAME it makes the namespace and a veth pair (--host address on this machine's side,
--box address on the box's side, a /24), runs itself inside, and removes both when stopped.
Inside, it answers:
  - the discovery broadcast on UDP 30718 (00 00 00 F6 -> a 30-byte reply: F7, the type in bytes
    8-9, the MAC in 24-29), and the setup records on TCP 30718 (record 2 names the box BOT#####);
  - the network chip's web API, JSON posted to http://<box>/api with the ScoreLinkII credentials
    (version, report, gpio, server, serial, save, reboot, update_firmware, which fetches the image
    at the url it is given, update_status, and settings, which gives back what was saved), and
    the older box's JSON-line session on TCP 10001 (password, server, serial, report, reboot);
  - after a reboot it connects to the primary server it was given with BOT#####, answers the PIC's
    commands there as the serial stand-in does (GPIO15 low is command mode), and then sends a
    controller's frames (ZalviMex basketball).
It keeps what it is told and answers from that.

    sudo python3 stubs/network_box.py --netns scbox [--host 10.77.0.1] [--box 10.77.0.2] [--bot 42]
        [--type X6|Y2|U3] [--reply good|bad-length|bad-marker] [--version 20230101000000]
"""
import argparse
import base64
import json
import os
import signal
import socket
import subprocess
import sys
import threading
import time
import urllib.request
from http.server import BaseHTTPRequestHandler, ThreadingHTTPServer

sys.path.insert(0, os.path.dirname(os.path.abspath(__file__)))
from serial_scoreboard import Board  # noqa: E402

MAC = bytes([0x00, 0x80, 0xA3, 0x12, 0x34, 0x56])


class Box:
    def __init__(self, args):
        self.args = args
        self.version = args.version
        self.settings = {"server": None, "serial": None, "gpio": {}}
        self.saved = dict(self.settings)
        self.update_polls = None
        self.board = Board(argparse.Namespace(version="1.14", serial="5A7B3C91", refuse="", record=None, silent=False))
        self.connection = None

    def command(self, request):
        name = request.get("command")
        if name == "version":
            return {"status": "ok", "version": self.version}
        if name == "report":
            return {"status": "ok", "bot_id": "BOT%05d" % self.args.bot, "version": self.version}
        if name in ("server", "serial"):
            self.settings[name] = {k: v for k, v in request.items() if k != "command"}
            return {"status": "ok"}
        if name == "gpio":
            for pin in request["gpio"]:
                self.settings["gpio"][pin["name"]] = pin["value"]
            self.board.pic_command_mode = self.settings["gpio"].get("GPIO15") == "0"
            return {"status": "ok"}
        if name == "settings":
            return dict(self.saved, status="ok")
        if name == "save":
            self.saved = json.loads(json.dumps(self.settings))
            return {"status": "ok"}
        if name == "reboot":
            threading.Thread(target=self.reboot, daemon=True).start()
            return {"status": "rebooting"}
        if name == "update_firmware":
            try:
                urllib.request.urlopen(request["url"], timeout=5).read()
            except (OSError, ValueError) as error:
                print("box: can't fetch %s: %s" % (request["url"], error), file=sys.stderr, flush=True)
                return {"status": "error"}
            self.update_polls = 0
            return {"status": "in_progress"}
        if name == "update_status":
            if self.update_polls is None:
                return {"status": "ok"}
            self.update_polls += 1
            if self.update_polls < 3:
                return {"status": "in_progress"}
            self.version = self.args.new_version
            self.update_polls = None
            return {"status": "complete"}
        return {"status": "error"}

    def reboot(self):
        time.sleep(1)
        if self.connection:
            self.connection.close()
            self.connection = None
        self.settings = json.loads(json.dumps(self.saved))
        self.board.pic_command_mode = self.settings["gpio"].get("GPIO15") == "0"
        time.sleep(self.args.reboot_seconds)
        server = self.saved.get("server")
        if server:
            threading.Thread(target=self.connect, args=(server["primary"]["host"], server["primary"]["port"]), daemon=True).start()

    def connect(self, host, port):
        try:
            connection = socket.create_connection((host, port), timeout=10)
        except OSError as error:
            print("box: can't reach %s:%s: %s" % (host, port, error), file=sys.stderr, flush=True)
            return
        self.connection = connection
        connection.sendall(b"BOT%05d" % self.args.bot)
        connection.setblocking(False)
        buffer, next_frame = b"", time.monotonic()
        while self.connection is connection:
            try:
                data = connection.recv(4096)
                if not data:
                    break
                buffer += data
                while buffer:
                    buffer, reply = self.board.answer(buffer)
                    if reply is None:
                        break
                    if reply:
                        connection.sendall(reply)
            except BlockingIOError:
                time.sleep(0.02)
            except OSError:
                break
            if self.board.streaming() and time.monotonic() >= next_frame:
                try:
                    connection.sendall(self.board.frame())
                except OSError:
                    break
                next_frame = time.monotonic() + 0.5


def web(box):
    expected = "Basic " + base64.b64encode(("%s:%s" % (box.args.user, box.args.password)).encode()).decode()

    class Api(BaseHTTPRequestHandler):
        def do_POST(self):
            if self.headers.get("Authorization") != expected:
                self.send_response(401)
                self.end_headers()
                return
            request = json.loads(self.rfile.read(int(self.headers.get("Content-Length", 0))))
            body = json.dumps(box.command(request)).encode()
            self.send_response(200)
            self.send_header("Content-Type", "application/json")
            self.send_header("Content-Length", str(len(body)))
            self.send_header("Connection", "close")
            self.end_headers()
            self.wfile.write(body)

        def log_message(self, *args):
            pass

    ThreadingHTTPServer((box.args.box, 80), Api).serve_forever()


def discovery(box):
    udp = socket.socket(socket.AF_INET, socket.SOCK_DGRAM)
    udp.setsockopt(socket.SOL_SOCKET, socket.SO_BROADCAST, 1)
    udp.bind(("", 30718))
    while True:
        data, sender = udp.recvfrom(64)
        if data != b"\x00\x00\x00\xf6":
            continue
        reply = bytearray(30)
        reply[3] = 0xF7
        reply[8:10] = box.args.type.encode()
        reply[24:30] = MAC
        if box.args.reply == "bad-length":
            reply = reply[:29]
        elif box.args.reply == "bad-marker":
            reply[3] = 0xF8
        udp.sendto(bytes(reply), sender)


def setup_records(box):
    server = socket.create_server((box.args.box, 30718))
    while True:
        connection, _ = server.accept()
        with connection:
            request = connection.recv(4)
            record = request[3] - 0xE0 if len(request) == 4 else 0
            reply = bytearray(120 if record == 0 else 130)
            if record == 2:
                reply[53:61] = b"BOT%05d" % box.args.bot
            connection.sendall(bytes(reply))


def json_session(box):
    server = socket.create_server((box.args.box, 10001))
    while True:
        connection, _ = server.accept()
        threading.Thread(target=session, args=(box, connection), daemon=True).start()


def session(box, connection):
    with connection, connection.makefile("rw") as lines:
        for line in lines:
            request = json.loads(line)
            if "password" in request:
                reply = {"status": "ok" if request["password"] == box.args.xpico_password else "denied"}
            elif request.get("command") == "report":
                reply = {"report": {"device_type": "XPort", "firmware_version": "6.10"}, "serial_num": "0000ABCD1234"}
            elif request.get("command") == "close":
                lines.write(json.dumps({"status": "ok"}) + "\n")
                lines.flush()
                return
            else:
                reply = box.command(request)
                box.saved = json.loads(json.dumps(box.settings))
            lines.write(json.dumps(reply) + "\n")
            lines.flush()


def in_namespace(args):
    """Makes the namespace and the veth pair, runs the box inside, and cleans up when stopped."""
    ns, host_if, box_if = args.netns, args.netns + "0", args.netns + "1"
    run = lambda *command: subprocess.run(command, check=True)
    subprocess.run(["ip", "netns", "del", ns], stderr=subprocess.DEVNULL)
    subprocess.run(["ip", "link", "del", host_if], stderr=subprocess.DEVNULL)
    run("ip", "netns", "add", ns)
    run("ip", "link", "add", host_if, "type", "veth", "peer", "name", box_if)
    run("ip", "link", "set", box_if, "netns", ns)
    run("ip", "addr", "add", args.host + "/24", "dev", host_if)
    run("ip", "link", "set", host_if, "up")
    run("ip", "netns", "exec", ns, "ip", "addr", "add", args.box + "/24", "dev", box_if)
    run("ip", "netns", "exec", ns, "ip", "link", "set", box_if, "up")
    run("ip", "netns", "exec", ns, "ip", "link", "set", "lo", "up")
    inner = [a for a in sys.argv[1:]]
    i = inner.index("--netns")
    del inner[i:i + 2]
    child = subprocess.Popen(["ip", "netns", "exec", ns, sys.executable, os.path.abspath(__file__)] + inner)

    signal.signal(signal.SIGTERM, lambda *_: child.terminate())
    signal.signal(signal.SIGINT, lambda *_: child.terminate())
    child.wait()
    subprocess.run(["ip", "netns", "del", ns])
    subprocess.run(["ip", "link", "del", host_if], stderr=subprocess.DEVNULL)


def main():
    parser = argparse.ArgumentParser()
    parser.add_argument("--netns")
    parser.add_argument("--host", default="10.77.0.1")
    parser.add_argument("--box", default="10.77.0.2")
    parser.add_argument("--bot", type=int, default=42)
    parser.add_argument("--type", default="X6")
    parser.add_argument("--reply", default="good")
    parser.add_argument("--version", default="20230101000000")
    parser.add_argument("--new-version", default="20240815203904")
    parser.add_argument("--reboot-seconds", type=float, default=3)
    parser.add_argument("--user", default="admin")
    parser.add_argument("--password", default="scorelink")
    parser.add_argument("--xpico-password", default="xpico")
    args = parser.parse_args()
    if args.netns:
        in_namespace(args)
        return
    box = Box(args)
    for work in (web, discovery, setup_records, json_session):
        threading.Thread(target=work, args=(box,), daemon=True).start()
    time.sleep(0.5)
    print("network box stand-in on %s (bot %d, type %s)" % (args.box, args.bot, args.type), file=sys.stderr, flush=True)
    while True:
        time.sleep(3600)


if __name__ == "__main__":
    main()
