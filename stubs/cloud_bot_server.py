#!/usr/bin/env python3
"""Stand-in for the cloud bot server (TCP 1402), for the program's cloud uplink (NetHandler).

It grants nothing: a box that introduces itself with MAC<serial>|<version>|SBDATA|... gets an
expiry date already past and a bot number; one that sends BOT##### gets no answer. Everything
received is recorded, as text, to the record file (or standard output).

    python3 stubs/cloud_bot_server.py [--address 127.0.0.2] [--port 1402] [--bot 12345] [--record FILE]
"""
import argparse
import socket
import sys
import threading

EXPIRED = "01/01/2000"


def serve(conn, bot, record, lock):
    with conn:
        first = True
        while True:
            data = conn.recv(4096)
            if not data:
                return
            with lock:
                record.write(data.decode("utf-8", "replace"))
                record.flush()
            if first and data.startswith(b"MAC"):
                conn.sendall(f"{EXPIRED}|{bot}".encode())
            first = False


def main():
    parser = argparse.ArgumentParser()
    parser.add_argument("--address", default="127.0.0.2")
    parser.add_argument("--port", type=int, default=1402)
    parser.add_argument("--bot", type=int, default=12345)
    parser.add_argument("--record")
    args = parser.parse_args()
    record = open(args.record, "a") if args.record else sys.stdout
    lock = threading.Lock()
    server = socket.create_server((args.address, args.port), reuse_port=False)
    print(f"cloud bot server stand-in on {args.address}:{args.port}", file=sys.stderr, flush=True)
    while True:
        conn, _ = server.accept()
        threading.Thread(target=serve, args=(conn, args.bot, record, lock), daemon=True).start()


if __name__ == "__main__":
    main()
