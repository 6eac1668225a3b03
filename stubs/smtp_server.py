#!/usr/bin/env python3
"""Stand-in for the program's mail server (SmtpServer and SmtpPort in App.config), on loopback.

A plain SMTP listener with no TLS and no login: it accepts every message that Utilities.Send_Mail
sends and saves each one whole (headers, body and attachments, as sent) as a .eml file in the
folder given, default ./mail-out.
Usage: smtp_server.py [port] [folder]   (defaults 2525 and mail-out)
"""
import os
import socketserver
import sys
import time

FOLDER = "mail-out"


class Session(socketserver.StreamRequestHandler):
    def reply(self, line):
        self.wfile.write((line + "\r\n").encode())

    def handle(self):
        self.reply("220 localhost VideoScaler mail stand-in")
        while True:
            line = self.rfile.readline().decode(errors="replace").rstrip("\r\n")
            if not line:
                return
            command = line[:4].upper()
            if command == "EHLO":
                self.reply("250-localhost")
                self.reply("250 8BITMIME")
            elif command == "HELO":
                self.reply("250 localhost")
            elif command in ("MAIL", "RCPT", "RSET", "NOOP"):
                self.reply("250 OK")
            elif command == "DATA":
                self.reply("354 End data with <CR><LF>.<CR><LF>")
                lines = []
                while True:
                    data = self.rfile.readline()
                    if data in (b".\r\n", b".\n", b""):
                        break
                    lines.append(data[1:] if data.startswith(b"..") else data)
                name = os.path.join(FOLDER, "%d-%d.eml" % (time.time() * 1000, os.getpid()))
                with open(name, "wb") as f:
                    f.writelines(lines)
                sys.stderr.write("mail stand-in: saved %s\n" % name)
                self.reply("250 OK saved")
            elif command == "QUIT":
                self.reply("221 Bye")
                return
            else:
                self.reply("502 Command not implemented")


if __name__ == "__main__":
    port = int(sys.argv[1]) if len(sys.argv) > 1 else 2525
    FOLDER = sys.argv[2] if len(sys.argv) > 2 else FOLDER
    os.makedirs(FOLDER, exist_ok=True)
    socketserver.ThreadingTCPServer.allow_reuse_address = True
    socketserver.ThreadingTCPServer(("127.0.0.1", port), Session).serve_forever()
