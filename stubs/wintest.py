#!/usr/bin/env python3
"""Stand-in for Win-Test, the contest logger that broadcasts its SUMMARY messages on UDP.

Sends each line of a text file, or of standard input, as one datagram, framed as Win-Test
frames it: the text, one checksum byte (the sum of the text's bytes, kept to its low 8 bits,
with the high bit set), then a NUL.

    python3 stubs/wintest.py [FILE] [--host 127.0.0.1] [--port 9871]
"""
import argparse
import socket
import sys


def frame(text):
    data = text.encode("ascii")
    return data + bytes([(sum(data) & 0xFF) | 0x80, 0])


def main():
    parser = argparse.ArgumentParser(description="Sends lines as Win-Test UDP datagrams.")
    parser.add_argument("file", nargs="?", type=argparse.FileType("r"), default=sys.stdin)
    parser.add_argument("--host", default="127.0.0.1")
    parser.add_argument("--port", type=int, default=9871)
    args = parser.parse_args()
    with socket.socket(socket.AF_INET, socket.SOCK_DGRAM) as sock:
        for line in args.file:
            line = line.rstrip("\r\n")
            if line:
                sock.sendto(frame(line), (args.host, args.port))


if __name__ == "__main__":
    main()
