#!/usr/bin/env python3
"""STAND-IN for the instrument's BERT module (TCP port 63801) and scope module (TCP port 63802), which the
maintenance tool (MaintenanceTool.Communication) reaches over TCP. Not the real firmware: a plain loopback server
that answers the byte commands Communication sends and keeps, in memory, what it is told:
  0x93 obj       object version (4 bytes)         0xB0 / 0xB1 mac6       MAC address get / set
  0x64 / 0x65 o128  option bytes get / set        0x90 b c / 0x91 b c v  board version get / set
  0x66 / 0x67 t4    running time get / set (4 bytes, big endian; counts on in seconds while the stand-in runs)
  0xE0           application status (0xA5 = running)
  0xE1 0xE2 0xEA 0xEB len4 data   reprogram: the image is kept in <module>_<command>.bin, answers 'P' 'V' 'K'
  0xEF           CPU reset (the connection drops)  0xFF  close connection
Set commands answer 0xFF. Addresses: lines 1 (BERT) and 2 (Scope) of ModuleAddress.txt ("//" starts a comment).
Usage: instrument.py [path of ModuleAddress.txt]   (prints "ready" once both modules listen)
"""
import os
import socket
import sys
import threading
import time

OK = b'\xff'
REPROGRAM = {0xE1: 'ReprogramCPU1Application', 0xE2: 'ReprogramCPU2Application',
             0xEA: 'ReprogramFPGA', 0xEB: 'ReprogramFPGA2'}


class Module:
    def __init__(self, name, port):
        self.name = name
        self.lock = threading.Lock()
        self.versions = {0: bytes([1, 0, 0, 0]), 1: bytes([1, 0, 0, 0]), 2: bytes([1, 0, 0, 0])}
        self.mac = bytes([0x02, 0, 0, 0, port >> 8, port & 0xFF])
        self.options = bytes(128)
        self.boards = {}
        self.runtime, self.since = 0, time.time()
        self.status = 0xA5

    def serve(self, conn):
        def recv(n):
            data = b''
            while len(data) < n:
                part = conn.recv(n - len(data))
                if not part:
                    raise EOFError
                data += part
            return data
        try:
            while True:
                cmd = recv(1)[0]
                with self.lock:
                    if cmd == 0x93:
                        conn.sendall(self.versions.get(recv(1)[0], b'\x00'))
                    elif cmd == 0xB0:
                        conn.sendall(self.mac)
                    elif cmd == 0xB1:
                        self.mac = recv(6)
                        conn.sendall(OK)
                    elif cmd == 0x64:
                        conn.sendall(self.options)
                    elif cmd == 0x65:
                        self.options = recv(128)
                        conn.sendall(OK)
                    elif cmd == 0x90:
                        conn.sendall(bytes([self.boards.get(recv(2), 0)]))
                    elif cmd == 0x91:
                        b = recv(3)
                        self.boards[b[:2]] = b[2]
                        conn.sendall(OK)
                    elif cmd == 0x66:
                        t = self.runtime + int(time.time() - self.since)
                        conn.sendall((t & 0xFFFFFFFF).to_bytes(4, 'big'))
                    elif cmd == 0x67:
                        self.runtime, self.since = int.from_bytes(recv(4), 'big'), time.time()
                        conn.sendall(OK)
                    elif cmd == 0xE0:
                        conn.sendall(bytes([self.status]))
                    elif cmd in REPROGRAM:
                        image = recv(int.from_bytes(recv(4), 'big'))
                        with open('%s_%s.bin' % (self.name, REPROGRAM[cmd]), 'wb') as f:
                            f.write(image)
                        print('%s: %s, %d bytes kept' % (self.name, REPROGRAM[cmd], len(image)), flush=True)
                        conn.sendall(b'PVK')
                    elif cmd == 0xEF:
                        print('%s: CPU reset' % self.name, flush=True)
                        return
                    elif cmd == 0xFF:
                        return
                    else:
                        print('%s: unknown command 0x%02X' % (self.name, cmd), flush=True)
        except (EOFError, OSError):
            pass
        finally:
            conn.close()

    def listen(self, address, port):
        srv = socket.socket(socket.AF_INET, socket.SOCK_STREAM)
        srv.setsockopt(socket.SOL_SOCKET, socket.SO_REUSEADDR, 1)
        srv.bind((address, port))
        srv.listen(4)
        threading.Thread(target=self.accept, args=(srv,), daemon=True).start()

    def accept(self, srv):
        while True:
            conn, _ = srv.accept()
            threading.Thread(target=self.serve, args=(conn,), daemon=True).start()


def main():
    path = sys.argv[1] if len(sys.argv) > 1 else os.path.join(
        os.path.dirname(os.path.abspath(__file__)), '..', '..', '002_MAINTENANCE', 'SysFile', 'ModuleAddress.txt')
    with open(path) as f:
        lines = [l.split('//')[0].strip() for l in f.read().splitlines()] + ['', '']
    for name, address, port in (('BERT', lines[0], 63801), ('Scope', lines[1], 63802)):
        if address:
            Module(name, port).listen(address, port)
    print('ready', flush=True)
    try:
        while True:
            time.sleep(3600)
    except KeyboardInterrupt:
        pass


if __name__ == '__main__':
    main()
