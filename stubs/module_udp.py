#!/usr/bin/env python3
"""Stand-in for a motion-sensor module's network side (a device, not rebuilt here). Loopback only.

Reading it sends to the program (40 bytes, configColumn.ini decodes it byte by byte):
  0-11   module number, ASCII, space padded
  12-17  acceleration X/Y/Z, int16 little-endian, raw = g / 16 * 32768
  18-23  angular velocity X/Y/Z, raw = deg/s / 2000 * 32768
  24-29  angle X/Y/Z (roll, pitch, yaw), raw = deg / 180 * 32768
  30-35  magnetic field X/Y/Z, raw
  36-37  temperature, raw = C * 100
  38-39  voltage, unsigned, raw = V * 100
Command from the program: type byte, 12 bytes of module number, data. 1: new module number
(text); 2: hex bytes (FF AA 68 lo hi sets the period to lo + hi * 256 ms); 4: forwarding server
":ip:port". A command for its number is answered with the type byte and the number (not with
--silent). Search (byte 3, then the program's address) on --search-port: it sends a reading at
once to that address, port 1399, and keeps sending to its own server.
"""
import argparse, ipaddress, select, socket, struct, time

p = argparse.ArgumentParser()
p.add_argument("--no", default="WT4700000001")
p.add_argument("--server", default="127.0.0.1:1399")
p.add_argument("--acc", type=float, nargs=3, default=[0, 0, 1])
p.add_argument("--gyro", type=float, nargs=3, default=[0, 0, 0])
p.add_argument("--angle", type=float, nargs=3, default=[0, 0, 0])
p.add_argument("--mag", type=int, nargs=3, default=[0, 0, 0])
p.add_argument("--temp", type=float, default=25.0)
p.add_argument("--volt", type=float, default=3.7)
p.add_argument("--rate", type=float, default=1.0, help="readings a second")
p.add_argument("--search-port", type=int, default=1400)
p.add_argument("--silent", action="store_true", help="leave commands unanswered")
a = p.parse_args()


def loopback(addr):
    host, port = addr.rsplit(":", 1)
    if not ipaddress.ip_address(host).is_loopback:
        raise SystemExit("loopback addresses only: " + addr)
    return host, int(port)


no, server, period = a.no, loopback(a.server), 1.0 / a.rate
sock = socket.socket(socket.AF_INET, socket.SOCK_DGRAM)
sock.bind(("127.0.0.1", 0))
socks = [sock]
try:
    search = socket.socket(socket.AF_INET, socket.SOCK_DGRAM)
    search.bind(("127.0.0.1", a.search_port))
    socks.append(search)
except OSError:
    search = None
    print("search port %d taken: no search answers" % a.search_port, flush=True)


def reading():
    raw = [round(v / 16 * 32768) for v in a.acc] + [round(v / 2000 * 32768) for v in a.gyro]
    raw += [round(v / 180 * 32768) for v in a.angle] + list(a.mag) + [round(a.temp * 100)]
    return no.ljust(12)[:12].encode() + struct.pack("<13hH", *raw, round(a.volt * 100))


print("module %s sends from %s to %s:%d" % (no, sock.getsockname(), *server), flush=True)
due = time.time()
while True:
    ready, _, _ = select.select(socks, [], [], max(0, due - time.time()))
    if not ready:
        sock.sendto(reading(), server)
        due += period
        continue
    for s in ready:
        data, sender = s.recvfrom(200)
        print("got from %s: %s" % (sender, data.hex(" ")), flush=True)
        if s is search and data[:1] == b"\x03":
            sock.sendto(reading(), loopback(data[1:].decode() + ":1399"))
            continue
        if len(data) < 13 or data[1:13].decode().strip() != no:
            continue
        kind, body = data[0], data[13:]
        if kind == 1:
            no = body.decode().strip()
        elif kind == 2 and body[:3] == b"\xff\xaa\x68" and len(body) >= 5:
            period = (body[3] + body[4] * 256) / 1000.0
        elif kind == 4:
            server = loopback(body.decode().split(":", 1)[1])
        print("number %s, server %s:%d, period %.3f s" % (no, *server, period), flush=True)
        if not a.silent:
            sock.sendto(bytes([kind]) + no.ljust(12)[:12].encode(), sender)
