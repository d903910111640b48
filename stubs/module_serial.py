#!/usr/bin/env python3
"""Stand-in for a motion-sensor module's serial side (a device, not rebuilt here).

Opens a pseudo-terminal and links it as --link (default /dev/ttyUSB9, which Mono's
SerialPort.GetPortNames lists), then answers the wired network setup:
  WITWIFI:"name","password"                 -> WIFI_SET_OK
  WITTCP, WITUDP, TCPIP:ip,port, UDPIP:ip,port -> IP_SET_OK
  WITSTART                                  -> SERVER_TCP_CONNECT_OK or SERVER_UDP_CONNECT_OK,
                                               for the protocol last set; then a data line
                                               ending in CR LF every --period seconds
  WIT<ip> and the 5-byte FF AA commands are taken without an answer.
Everything it gets is printed. --no-answer wifi|ip|start leaves that step unanswered; --echo
sends each line it gets back before its answer; --lines N sends N data lines in one write.
The link is removed when it stops.
"""
import argparse, os, pty, select, time, tty

p = argparse.ArgumentParser()
p.add_argument("--link", default="/dev/ttyUSB9")
p.add_argument("--no-answer", choices=["wifi", "ip", "start"])
p.add_argument("--period", type=float, default=0.5)
p.add_argument("--echo", action="store_true")
p.add_argument("--lines", type=int, default=1)
a = p.parse_args()

master, slave = pty.openpty()
tty.setraw(slave)
if os.path.lexists(a.link):
    os.remove(a.link)
os.symlink(os.ttyname(slave), a.link)
print("serial module on %s (%s)" % (a.link, os.ttyname(slave)), flush=True)


def answer(step, text):
    if a.no_answer != step:
        os.write(master, text.encode() + b"\r\n")


buf, protocol, started, due, count = b"", "TCP", False, 0.0, 0
try:
    while True:
        ready, _, _ = select.select([master], [], [], 0.05)
        if ready:
            buf += os.read(master, 1024)
        while True:
            if buf[:2] == b"\xff\xaa" and len(buf) >= 5:
                print("got bytes: " + buf[:5].hex(" "), flush=True)
                buf = buf[5:]
                continue
            end = buf.find(b"\r\n")
            if end < 0:
                break
            line, buf = buf[:end].decode(errors="replace"), buf[end + 2:]
            print("got line: " + line, flush=True)
            if a.echo:
                os.write(master, line.encode() + b"\r\n")
            if line.startswith("WITWIFI:"):
                answer("wifi", "WIFI_SET_OK")
            elif line in ("WITTCP", "WITUDP") or line.startswith(("TCPIP:", "UDPIP:")):
                protocol = "TCP" if line.startswith(("WITTCP", "TCPIP")) else "UDP"
                answer("ip", "IP_SET_OK")
            elif line == "WITSTART":
                answer("start", "SERVER_%s_CONNECT_OK" % protocol)
                started = a.no_answer != "start"
        if started and time.time() >= due:
            data = b""
            for _ in range(a.lines):
                count += 1
                data += b"DATA %d acc=0.01,0.02,0.98\r\n" % count
            os.write(master, data)
            due = time.time() + a.period
finally:
    os.remove(a.link)
