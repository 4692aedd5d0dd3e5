#!/usr/bin/env python3
"""Stand-in for the dealer's SMTP mail server: accepts every message on 127.0.0.1 and writes it,
as sent, to FOLDER/<time>-<n>.eml. It relays nothing and checks no credentials.

    python3 stubs/smtp/sink.py PORT FOLDER      (runs until stopped)

Mono's SmtpClient takes host and port from <system.net><mailSettings> but not a pickup
directory, so a caller points <network host="127.0.0.1" port="PORT"/> here.
"""
import itertools
import os
import socketserver
import sys
import time

COUNTER = itertools.count(1)


class Session(socketserver.StreamRequestHandler):
    def reply(self, text):
        self.wfile.write((text + "\r\n").encode("ascii"))

    def handle(self):
        self.reply("220 localhost sink ready")
        while True:
            line = self.rfile.readline()
            if not line:
                return
            verb = line.decode("ascii", "replace").strip().split(" ")[0].upper()
            if verb in ("HELO", "EHLO"):
                self.reply("250 localhost")
            elif verb in ("MAIL", "RCPT", "RSET", "NOOP"):
                self.reply("250 OK")
            elif verb == "DATA":
                self.reply("354 End data with <CR><LF>.<CR><LF>")
                message = []
                for data in iter(self.rfile.readline, b""):
                    if data in (b".\r\n", b".\n"):
                        break
                    message.append(data[1:] if data.startswith(b"..") else data)
                name = "%s-%d.eml" % (time.strftime("%Y%m%d%H%M%S"), next(COUNTER))
                with open(os.path.join(self.server.folder, name), "wb") as f:
                    f.write(b"".join(message))
                self.reply("250 OK queued as " + name)
            elif verb == "QUIT":
                self.reply("221 Bye")
                return
            else:
                self.reply("502 Command not implemented")


def main():
    port, folder = int(sys.argv[1]), sys.argv[2]
    os.makedirs(folder, exist_ok=True)
    socketserver.ThreadingTCPServer.allow_reuse_address = True
    server = socketserver.ThreadingTCPServer(("127.0.0.1", port), Session)
    server.folder = folder
    print("SMTP sink on 127.0.0.1:%d writing to %s" % (port, folder), flush=True)
    server.serve_forever()


if __name__ == "__main__":
    main()
