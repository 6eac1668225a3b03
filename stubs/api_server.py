#!/usr/bin/env python3
"""Stand-in for the program's web API (ApiClient's base address in App.config), on loopback.

licence server: POST /api/trial-copy always answers {"granted": false}: no trial is ever granted.
billing:        GET  /api/health                     status "ok", Stripe configured in LIVE mode
                POST /api/create-checkout-session    records an unpaid order, answers sessionId and sessionUrl
                GET  /checkout/<id>                  the checkout page: redirects to videoscaler://payment-success
                GET  /api/verify/<id>                the order; status "unpaid" until a test marks it paid
                POST /api/order/<id>/serial-number   stores the serial the program sends back
tests only:     POST /test/orders/<id>/paid          {"name", "email"[, "licenseType"]}: marks the order paid
                                                     ("success"), for the licence type given, else the one ordered
                GET  /test/orders/<id>               the whole order, serial included
update server:  GET  /<app>/version.json              project "VideoScaler", the announced version, baseUrl /<app>
                                                     (or the base address given)
                GET  /<app>/VideoScaler-Update.exe   the updater stand-in (stubs/updater), when it is built
Every /api request must carry the x-api-key header of App.config. Unknown orders get 404.
Usage: api_server.py [port [announced version [updater [base address]]]] (defaults: 5080, 2.2.0.0, the
built updater stand-in, this server; an empty argument takes the default); start.sh runs it a second time
as the update server, on App.config's UpdateBaseUrl port.
"""
import json
import os
import sys
import uuid
from datetime import datetime, timezone
from http.server import BaseHTTPRequestHandler, ThreadingHTTPServer

API_KEY = "local-stand-in-key"
ORDERS = {}
VERSION = sys.argv[2] if len(sys.argv) > 2 else "2.2.0.0"
UPDATER = sys.argv[3] if len(sys.argv) > 3 and sys.argv[3] else os.path.join(
    os.path.dirname(os.path.abspath(__file__)), "..", "src", "bin", "Debug", "net48", "VideoScaler-Update.exe")
BASE_URL = sys.argv[4] if len(sys.argv) > 4 else ""


class Handler(BaseHTTPRequestHandler):
    def _send(self, status, body=None, headers=None):
        data = json.dumps(body).encode() if body is not None else b""
        self.send_response(status)
        for name, value in (headers or {}).items():
            self.send_header(name, value)
        self.send_header("Content-Type", "application/json")
        self.send_header("Content-Length", str(len(data)))
        self.end_headers()
        self.wfile.write(data)

    def _json(self):
        length = int(self.headers.get("Content-Length") or 0)
        return json.loads(self.rfile.read(length) or b"{}")

    def _route(self, method):
        parts = [p for p in self.path.split("?")[0].split("/") if p]
        if parts[:1] == ["api"] and self.headers.get("x-api-key") != API_KEY:
            return self._send(401, {"error": "missing or wrong x-api-key"})
        # /checkout/<id>, /api/verify/<id>, /api/order/<id>/..., /test/orders/<id>/...
        order = ORDERS.get(parts[1] if parts[:1] == ["checkout"] and len(parts) > 1 else parts[2] if len(parts) > 2 else "")

        host = "http://%s:%d" % self.server.server_address[:2]
        if method == "GET" and parts[1:] == ["version.json"]:
            return self._send(200, {"project": "VideoScaler", "version": VERSION, "baseUrl": BASE_URL or host + "/" + parts[0]})
        if method == "GET" and parts[1:] == ["VideoScaler-Update.exe"] and os.path.isfile(UPDATER):
            with open(UPDATER, "rb") as updater:
                data = updater.read()
            self.send_response(200)
            self.send_header("Content-Length", str(len(data)))
            self.end_headers()
            return self.wfile.write(data)
        if (method, parts) == ("POST", ["api", "trial-copy"]):
            self._json()
            return self._send(200, {"granted": False})
        if (method, parts) == ("GET", ["api", "health"]):
            return self._send(200, {"status": "ok", "stripe": {"configured": True, "mode": "LIVE"}})
        if (method, parts) == ("POST", ["api", "create-checkout-session"]):
            request = self._json()
            session_id = "cs_" + uuid.uuid4().hex
            ORDERS[session_id] = {
                "sessionId": session_id, "status": "unpaid", "name": "", "email": "",
                "licenseType": request.get("licenseType", ""), "environment": "LIVE",
                "createdAt": datetime.now(timezone.utc).isoformat(), "serial": request.get("serial", ""),
                "serialNumber": None}
            return self._send(200, {"sessionId": session_id, "sessionUrl": host + "/checkout/" + session_id})
        if method == "GET" and parts[:1] == ["checkout"] and len(parts) == 2 and order:
            return self._send(302, headers={"Location": "videoscaler://payment-success?session_id=" + order["sessionId"]})
        if method == "GET" and parts[:2] == ["api", "verify"] and len(parts) == 3 and order:
            keys = ("sessionId", "status", "name", "email", "licenseType", "environment", "createdAt")
            return self._send(200, {k: order[k] for k in keys})
        if method == "POST" and parts[:2] == ["api", "order"] and parts[3:] == ["serial-number"] and order:
            order["serialNumber"] = self._json().get("serialNumber")
            return self._send(200, {"updated": True})
        if method == "POST" and parts[:2] == ["test", "orders"] and parts[3:] == ["paid"] and order:
            request = self._json()
            order.update(status="success", name=request.get("name", ""), email=request.get("email", ""),
                         licenseType=request.get("licenseType", order["licenseType"]))
            return self._send(200, order)
        if method == "GET" and parts[:2] == ["test", "orders"] and len(parts) == 3 and order:
            return self._send(200, order)
        return self._send(404, {"error": "not found"})

    def do_GET(self):
        self._route("GET")

    def do_POST(self):
        self._route("POST")

    def log_message(self, fmt, *args):
        sys.stderr.write("api stand-in: " + fmt % args + "\n")


if __name__ == "__main__":
    port = int(sys.argv[1]) if len(sys.argv) > 1 else 5080
    ThreadingHTTPServer(("127.0.0.1", port), Handler).serve_forever()
