#!/usr/bin/env python3
# Stand-in for the ID card printer, a device that is not rebuilt here.
# It opens a pseudo-terminal, links its slave end as ./COM1 (the path .NET opens for port COM1
# on Linux), and runs until stopped. It prints each line it receives, and answers each
# "Print" with the lines given on its command line, one line each, waiting PRINTER_PAUSE
# seconds (0 if unset) after each.
import os
import pty
import sys
import time

master, slave = pty.openpty()
if os.path.lexists("COM1"):
    os.remove("COM1")
os.symlink(os.ttyname(slave), "COM1")
received = b""
while True:
    received += os.read(master, 1024)
    while b"\n" in received:
        line, received = received.split(b"\n", 1)
        line = line.decode().rstrip("\r")
        print(line, flush=True)
        if line == "Print":
            for answer in sys.argv[1:]:
                os.write(master, (answer + "\n").encode())
                time.sleep(float(os.environ.get("PRINTER_PAUSE", "0")))
