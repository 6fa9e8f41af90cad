#!/usr/bin/env python3
"""Stand-in for the online score board and the score distributor, the sign-in servers that
Win-Test Online Score posts to.

A small HTTP server on 127.0.0.1 that takes the POST of the program: it decodes the Basic
Authorization header and the URL-encoded body, prints the login and the XML, and answers 200 with
a short text made of the call and the score read from the XML, or 401 where the Authorization
header is missing or its login is empty. Point the Url keys of the ini at it.

    python3 stubs/scoreserver.py [--port 8080]
"""
import argparse
import base64
import binascii
import re
import urllib.parse
from http.server import BaseHTTPRequestHandler, HTTPServer


def login_of(authorization):
    if not authorization or not authorization.startswith("Basic "):
        return ""
    try:
        credentials = base64.b64decode(authorization[len("Basic "):]).decode("utf-8")
    except (binascii.Error, UnicodeDecodeError):
        return ""
    return credentials.split(":", 1)[0]


def element(xml, name):
    match = re.search("<%s>(.*?)</%s>" % (name, name), xml)
    return match.group(1) if match else ""


class ScoreHandler(BaseHTTPRequestHandler):
    def do_POST(self):
        body = self.rfile.read(int(self.headers.get("Content-Length", 0))).decode("ascii", "replace")
        xml = urllib.parse.unquote_plus(body)
        login = login_of(self.headers.get("Authorization"))
        print("POST %s login: %s" % (self.path, login or "(none)"))
        print(xml, flush=True)
        if login:
            self.answer(200, "Score of %s received: %s" % (element(xml, "call"), element(xml, "score")))
        else:
            self.answer(401, "Login required")

    def answer(self, status, text):
        data = text.encode("utf-8")
        self.send_response(status)
        self.send_header("Content-Type", "text/plain; charset=utf-8")
        self.send_header("Content-Length", str(len(data)))
        self.end_headers()
        self.wfile.write(data)


def main():
    parser = argparse.ArgumentParser(description="Stands in for the score servers.")
    parser.add_argument("--port", type=int, default=8080)
    args = parser.parse_args()
    HTTPServer(("127.0.0.1", args.port), ScoreHandler).serve_forever()


if __name__ == "__main__":
    main()
