#!/usr/bin/env python3
"""Stand-in for the Loqa web service (the real one cannot be had here).

A small HTTP server on 127.0.0.1 that answers the calls LoqaUrlProvider builds: POST of JSON to
/<kind>/<retailer>?token=... (and /retailerStock/<date>/<retailer>?token=...), DELETE of
/articleData/<retailer>/<id>?token=... and /storeData/<retailer>/<id>?token=.... A wrong token is
refused with 401. Each received body is stored as <folder>/<kind>/<n>.json, each delete appended
to <folder>/<kind>/deleted.txt, so that a run can be checked.

Usage: loqa_stub.py PORT FOLDER TOKEN
"""
import os
import sys
import threading
from http.server import BaseHTTPRequestHandler, ThreadingHTTPServer
from urllib.parse import urlsplit, parse_qs

PORT, FOLDER, TOKEN = int(sys.argv[1]), sys.argv[2], sys.argv[3]
KINDS = {"articleData", "storeData", "supplierData", "productGroups", "priceData", "assistantData", "retailerStock"}
LOCK = threading.Lock()


class Handler(BaseHTTPRequestHandler):
    protocol_version = "HTTP/1.1"

    def _parse(self):
        url = urlsplit(self.path)
        parts = [p for p in url.path.split("/") if p]
        token = parse_qs(url.query).get("token", [""])[0]
        return parts, token

    def _answer(self, status):
        self.send_response(status)
        self.send_header("Content-Length", "0")
        self.end_headers()

    def do_POST(self):
        parts, token = self._parse()
        body = self.rfile.read(int(self.headers.get("Content-Length", 0)))
        if not parts or parts[0] not in KINDS or len(parts) < 2:
            return self._answer(404)
        if token != TOKEN:
            return self._answer(401)
        folder = os.path.join(FOLDER, parts[0])
        with LOCK:
            os.makedirs(folder, exist_ok=True)
            number = len([f for f in os.listdir(folder) if f.endswith(".json")]) + 1
            with open(os.path.join(folder, "%d.json" % number), "wb") as f:
                f.write(body)
        self._answer(200)

    def do_DELETE(self):
        parts, token = self._parse()
        if len(parts) != 3 or parts[0] not in ("articleData", "storeData"):
            return self._answer(404)
        if token != TOKEN:
            return self._answer(401)
        folder = os.path.join(FOLDER, parts[0])
        with LOCK:
            os.makedirs(folder, exist_ok=True)
            with open(os.path.join(folder, "deleted.txt"), "a") as f:
                f.write(parts[2] + "\n")
        self._answer(200)

    def log_message(self, *args):
        pass


ThreadingHTTPServer(("127.0.0.1", PORT), Handler).serve_forever()
