#!/usr/bin/env python3
# STAND-IN for the scope board and the external CRU board of the instrument (not the real firmware).
#
# It simulates the boards on loopback so ApplicationWaveForm's ScopeBoardInterface / ExternalCRUBoardInterface
# (src/ApplicationWaveForm/ScopeBoardInterface*.cs, src/Scope/ScopeInterface/External_CRU_Interface*.cs) have
# something to talk to. One simulated board listens on each port (default 63802 = scope board of channel index 0,
# 63803 = the CRU address of SysFile\ModuleAddress_Simulation.txt, which is also channel index 1).
# It answers the command protocol of FirmwareDefine.FirmwareCommandID: it keeps the 512 parameter registers,
# the correction tables (RAM, and ROM on store/restore) and their version info, runs the CRU (mode/rate/lock),
# and generates ADC sampling data (signed 16-bit codes, Port1/Port2 in one 32-bit word) of an NRZ or PAM4 PRBS7 signal
# with noise, ready at the sampling rate set in the registers.
#
# usage: python3 scope_board.py [--host 127.0.0.1] [--ports 63802,63803] [--signal nrz|pam4] [--noise 0.03]
#                               [--board A21|A51] [--until-stdin-closes]
import argparse
import math
import random
import socket
import socketserver
import struct
import sys
import threading
import time

# FirmwareCommandID
GET_BUFFER_STATUS, GET_CH1_BUFFER1, GET_CH2_BUFFER1, GET_CH1_BUFFER2, GET_CH2_BUFFER2 = 0x01, 0x02, 0x03, 0x04, 0x05
RELEASE_BUFFER_1, RELEASE_BUFFER_2 = 0x06, 0x07
SET_PARAMETER, GET_PARAMETER, UPDATE_HARDWARE, GET_PARAMETER_BLOCK, FORCE_UPDATE, UPDATE_HARDWARE_CHANNEL = 0x10, 0x11, 0x12, 0x13, 0x14, 0x15
COUNT_CLOCK_FREQUENCY, AUTOSCALE, CRU_RELOCK = 0x20, 0x21, 0x22
CALIBRATE_AMPLITUDE = 0x30
GET_CRU_MONITOR = 0x35
SELF_TEST = 0x40
GET_BERTWAVE_RUNNING_TIME, SET_BERTWAVE_RUNNING_TIME = 0x66, 0x67
GET_SCOPEBOARD_LOG = 0x77
GET_SHARED_RAM_DIRECT, SET_SHARED_RAM_DIRECT = 0x80, 0x81
GET_BOARD_VERSION, GET_BOARD_NAME, GET_CORRECTION_INFO, SET_CORRECTION_INFO = 0x90, 0x92, 0x94, 0x95
SET_STATUS_LED = 0x97
GET_CORRECTION, SET_CORRECTION, READ_WRITE_CORRECTION, FORCE_INITIALIZE_CORRECTION, GET_CORRECTION_TYPE = 0xD0, 0xD1, 0xD2, 0xD3, 0xD4
READ_MONITOR_ADC, FIRMWARE_STATUS = 0xD5, 0xE0
RECALL_TARGET_OPTICAL_PARAMETERS, CLOSE_CONNECTION = 0xFC, 0xFF
# commands answered by one status byte only (they take no arguments unless listed in ARGS)
ONE_BYTE = {0x08, 0x09, 0x14, 0x15, 0x21, 0x30, 0x32, 0x33, 0x40, 0x51, 0x70, 0x71, 0x72, 0x74, 0x75, 0x76, 0x78,
            0x97, 0xFA, 0xFB, 0xFC}
ARGS = {0x09: 1, 0x15: 1, 0x21: 1, 0x97: 1, 0xFC: 2}

# FirmwareParameterID
R_INPUT_FREQUENCY_LSB, R_INPUT_FREQUENCY_MSB, R_INPUT_FREQUENCY_MULTIPLIER = 0x00, 0x01, 0x02
R_SAMPLE_TYPE, R_TIME_SCALE, R_TIME_OFFSET_FRACTIONAL, R_TIME_OFFSET_WHOLE_LSB = 0x04, 0x08, 0x09, 0x0A
R_MAX_NUMBER_OF_SAMPLES, R_NUM_UNIQUE_SAMPLES, R_TIME_OFFSET_WHOLE_MSB = 0x16, 0x1D, 0x1F
R_INPUT_PATTERN_LENGTH_LSB, R_INPUT_PATTERN_LENGTH_MSB, R_TOTAL_DIVIDER_LSB, R_TOTAL_DIVIDER_MSB = 0x05, 0x1E, 0x19E, 0x19F
R_MAIN_PORT_SAMPLER1 = 0x1CA
R_AMPLITUDE_SCALE = [(0x15, 0x0D), (0x14, 0x0B), (0x28, 0x29), (0x2A, 0x2B)]   # (LSB, MSB) ChA..ChD
R_CRU_MODE, R_CRU_RATE_LSB, R_CRU_RATE_MSB, R_CRU_UPDATE_PARAMETER = 0x23, 0x24, 0x25, 0x27
R_FUNCTION_ENABLE, R_FUNCTION_SET = 0x40, 0x41
R_FPGA_VERSION, R_SOFTWARE_VERSION, R_TEMPERATURE = 0x81, 0x82, 0x83
R_SAMPLE_RATE, R_SAMPLING_RATE_TYPE = 0x8D, 0x9F
R_SELF_TEST_RESULT, R_CALIBRATION_RESULT = 0x100, 0x102
R_CALIBRATION_TEMPERATURE = 0x130

TYPE_BIT16, TYPE_INT16, TYPE_INT32 = 0x02, 0x12, 0x14
LINEARITY, GET_CALIBRATION = 18, 0x70       # ScopeBoardInterface.CorrectionID.Sampler_Linearity, GetCalibration
SCOPE_IDS = {5, 6, 24}                      # CorrectionID -> board (ScopeBoardInterface.ToBoardType)
OE_IDS = set(range(19, 24)) | {25, 26, 45, 46, 47} | set(range(54, 60))
CRU_IDS = set(range(27, 36)) | {40, 41}
INFO_TO_BOARD = {1: 2, 2: 1, 3: 4}     # BoardCommonInterface.WriteCorrectionInfo: CVU=1, MEMORY_CHRCS=2, EXTERNAL_CHRCS=3
SIGNAL_AMPLITUDE = 12000             # ADC codes from 0 V to the outer level (187.5 mV)
CODES_PER_MV = 64
REFERENCE_AMPLITUDE = 8000


def prbs7():
    state, bits = 0x7F, []
    for _ in range(127):
        new = ((state >> 6) ^ (state >> 5)) & 1
        state = ((state << 1) | new) & 0x7F
        bits.append(new)
    return bits


class Board:
    """State of one simulated board (scope board or external CRU board)."""

    def __init__(self, args, port):
        self.lock = threading.Lock()
        self.args = args
        self.port = port
        self.random = random.Random(port)
        self.regs = [0] * 512
        self.regs[R_SOFTWARE_VERSION] = 0x0205
        self.regs[R_FPGA_VERSION] = 0x2410
        self.regs[R_TEMPERATURE] = 3650                     # 36.50 degC
        self.regs[R_CALIBRATION_TEMPERATURE] = 3500
        self.regs[R_TIME_SCALE] = 2
        clock = 644531250                                   # 10 bit/s units: 25.78125 Gbaud / divide ratio 4
        self.regs[R_INPUT_FREQUENCY_LSB], self.regs[R_INPUT_FREQUENCY_MSB] = clock & 0xFFFF, clock >> 16
        self.regs[R_INPUT_FREQUENCY_MULTIPLIER] = 4
        self.regs[R_MAX_NUMBER_OF_SAMPLES] = 1350
        for lsb, msb in R_AMPLITUDE_SCALE:                  # 100 mV/div (uV units) on every channel
            self.regs[lsb], self.regs[msb] = 100000 & 0xFFFF, 100000 >> 16
        self.regs[R_NUM_UNIQUE_SAMPLES] = 1350
        self.regs[R_SAMPLE_RATE] = 1500                     # 100 Sa/s units: 150 kSa/s
        self.shared_ram = {}
        self.ram = {}                                       # (id, args) -> (type, bytes)
        self.rom = {}
        self.info = {}                                      # (board, channel, type) -> (base, timestamp, append)
        self.armed = [time.time(), time.time()]
        self.cru = (2, 0)                                   # CRU lock status (ExternalCRULockStatus), rate
        self.runtime_base = time.time()
        bits = prbs7()
        if args.signal == 'pam4':
            self.levels = [-1.0, -1.0 / 3, 1.0 / 3, 1.0]
            self.pattern = [bits[(2 * i) % 127] * 2 + bits[(2 * i + 1) % 127] for i in range(127)]
        else:
            self.levels = [-1.0, 1.0]
            self.pattern = bits

    # ---------- registers ----------
    def get_u32(self, lsb, msb):
        return (self.regs[msb] << 16) | self.regs[lsb]

    def set_register(self, index, value):
        self.regs[index] = value
        if index == R_CRU_UPDATE_PARAMETER and value in (1, 2):
            mode = self.regs[R_CRU_MODE]
            rate = self.get_u32(R_CRU_RATE_LSB, R_CRU_RATE_MSB)
            self.cru = (0, rate) if mode in (1, 2) else (2, 0)
            self.regs[R_CRU_UPDATE_PARAMETER] = 0

    def update_hardware(self):
        maximum = self.regs[R_MAX_NUMBER_OF_SAMPLES]
        self.regs[R_NUM_UNIQUE_SAMPLES] = maximum if maximum else 1350
        self.regs[R_SAMPLE_RATE] = 6000 if self.regs[R_SAMPLING_RATE_TYPE] == 2 else 1500
        self.regs[R_FUNCTION_SET] = self.regs[R_FUNCTION_ENABLE]
        # the sampler fires every TotalDivider bits: whole pattern lengths near the sampling rate, plus one bit in Coherent Eye
        bit_rate = self.get_u32(R_INPUT_FREQUENCY_LSB, R_INPUT_FREQUENCY_MSB) * 10.0 * self.regs[R_INPUT_FREQUENCY_MULTIPLIER]
        pattern = max(1, self.get_u32(R_INPUT_PATTERN_LENGTH_LSB, R_INPUT_PATTERN_LENGTH_MSB))
        divider = max(1, round(bit_rate / (self.regs[R_SAMPLE_RATE] * 100.0 * pattern))) * pattern + (self.regs[R_SAMPLE_TYPE] == 2)
        self.regs[R_TOTAL_DIVIDER_LSB], self.regs[R_TOTAL_DIVIDER_MSB] = divider & 0xFFFF, divider >> 16
        self.armed = [time.time(), time.time()]

    # ---------- sampling ----------
    def acquisition_time(self):
        return self.regs[R_NUM_UNIQUE_SAMPLES] / (self.regs[R_SAMPLE_RATE] * 100.0)

    def buffer_status(self):
        now = time.time()
        return sum(1 << k for k in range(2) if now - self.armed[k] >= self.acquisition_time())

    def level(self, k):
        return self.levels[self.pattern[k % len(self.pattern)]]

    def samples(self, sampler, count):
        """One sampler's data: count 32-bit words (low 16 bits Port1, high 16 bits Port2, signed ADC codes, 0 = 0 V)
        spread over TIME_SCALE bits after the time offset; in Coherent Eye each sample also walks TotalDivider bits on through
        the pattern. The main port carries the signal, the other port the reference clock (one sine period a bit) used by
        the precision trigger."""
        bits = max(1, self.regs[R_TIME_SCALE])
        offset = self.get_u32(R_TIME_OFFSET_WHOLE_LSB, R_TIME_OFFSET_WHOLE_MSB) + self.regs[R_TIME_OFFSET_FRACTIONAL] / 256.0
        eye = self.regs[R_SAMPLE_TYPE] == 0                 # Eye: random pattern position; Pulse/CoherentEye: locked
        main_port = self.regs[R_MAIN_PORT_SAMPLER1 + sampler] & 1
        walk = self.get_u32(R_TOTAL_DIVIDER_LSB, R_TOTAL_DIVIDER_MSB) if self.regs[R_SAMPLE_TYPE] == 2 else 0
        rise = 0.20                                         # UI: 10-90 % rise time 0.22 UI (8.5 ps at 25.78 Gbaud)
        out = bytearray()
        start = 0
        for i in range(count):
            if eye:
                start = self.random.randrange(len(self.pattern))
            t = offset + i * (walk + bits / self.regs[R_NUM_UNIQUE_SAMPLES])
            k = start + int(math.floor(t))
            frac = t - math.floor(t)
            if frac < 0.5:
                a, b, d = self.level(k - 1), self.level(k), frac
            else:
                a, b, d = self.level(k), self.level(k + 1), frac - 1.0
            value = a + (b - a) * 0.5 * (1.0 + math.tanh(d / (rise / 2)))
            value += self.random.gauss(0.0, self.args.noise)
            signal = min(32767, max(-32768, int(round(-value * SIGNAL_AMPLITUDE))))   # the ADC code falls as the voltage rises
            reference = int(round(REFERENCE_AMPLITUDE * math.sin(2 * math.pi * frac)))
            port1, port2 = (reference, signal) if main_port else (signal, reference)
            out += struct.pack('>hh', port2, port1)
        return bytes(out)

    # ---------- corrections ----------
    def correction_type(self, cid):
        for (i, _), (t, _) in self.ram.items():
            if i == cid:
                return t
        return {LINEARITY: TYPE_INT16, GET_CALIBRATION: TYPE_BIT16}.get(cid, TYPE_INT32)

    def get_correction(self, cid, args):
        if (cid, args) in self.ram:
            return self.ram[(cid, args)]
        if cid == LINEARITY:                                # ADC code at -500..+500 mV: a linear sampler, falling
            return TYPE_INT16, struct.pack('<1001h', *[(500 - i) * CODES_PER_MV for i in range(1001)])
        if cid == GET_CALIBRATION:
            return TYPE_BIT16, struct.pack('<H', 0)
        return TYPE_INT32, struct.pack('<i', 0)

    @staticmethod
    def board_of(cid):
        return 0 if cid in SCOPE_IDS else 2 if cid in OE_IDS else 4 if cid in CRU_IDS else 1

    def matches(self, key, board, channel):
        cid, args = key
        return self.board_of(cid) == board and (not args or args[0] == channel)

    def read_write_correction(self, mode, board, channel):
        source, target = (self.ram, self.rom) if mode == 1 else (self.rom, self.ram)
        for key in [k for k in target if self.matches(k, board, channel)]:
            del target[key]
        for key, value in source.items():
            if self.matches(key, board, channel):
                target[key] = value

    def force_initialize(self, board, channel):
        for table in (self.ram, self.rom):
            for key in [k for k in table if self.matches(k, board, channel)]:
                del table[key]
        for key in [k for k in self.info if k[0] == board and k[1] == channel]:
            del self.info[key]


class Handler(socketserver.BaseRequestHandler):
    def recv(self, size):
        data = b''
        while len(data) < size:
            chunk = self.request.recv(size - len(data))
            if not chunk:
                raise ConnectionError('closed')
            data += chunk
        return data

    def handle(self):
        board = self.server.board
        self.request.setsockopt(socket.IPPROTO_TCP, socket.TCP_NODELAY, 1)
        try:
            while True:
                command = self.recv(1)[0]
                if command == CLOSE_CONNECTION:
                    return
                with board.lock:
                    reply = self.execute(board, command)
                if reply:
                    self.request.sendall(reply)
        except (ConnectionError, OSError):
            return

    def execute(self, board, c):
        if c == FIRMWARE_STATUS:
            return b'\x00'
        if c == GET_PARAMETER:
            index, = struct.unpack('>H', self.recv(2))
            return struct.pack('>H', board.regs[index % 512])
        if c == SET_PARAMETER:
            index, value = struct.unpack('>HH', self.recv(4))
            board.set_register(index % 512, value)
            return b'\x01'
        if c == GET_PARAMETER_BLOCK:
            return struct.pack('>512H', *board.regs)
        if c == UPDATE_HARDWARE:
            board.update_hardware()
            return b'\x01'
        if c == GET_BUFFER_STATUS:
            return bytes([board.buffer_status()])
        if c in (GET_CH1_BUFFER1, GET_CH2_BUFFER1, GET_CH1_BUFFER2, GET_CH2_BUFFER2):
            count, = struct.unpack('>I', self.recv(4))
            return board.samples(0 if c in (GET_CH1_BUFFER1, GET_CH1_BUFFER2) else 1, count)
        if c in (RELEASE_BUFFER_1, RELEASE_BUFFER_2):
            board.armed[c - RELEASE_BUFFER_1] = time.time()
            return b'\x01'
        if c == COUNT_CLOCK_FREQUENCY:
            return struct.pack('>I', board.get_u32(R_INPUT_FREQUENCY_LSB, R_INPUT_FREQUENCY_MSB))
        if c == CRU_RELOCK:
            board.set_register(R_CRU_UPDATE_PARAMETER, 1)
            return b'\x01'
        if c == GET_CRU_MONITOR:
            status, rate = board.cru
            return struct.pack('<BBq', 1, status, rate)
        if c == CALIBRATE_AMPLITUDE:
            board.regs[R_CALIBRATION_RESULT] = 0
            board.regs[R_CALIBRATION_TEMPERATURE] = board.regs[R_TEMPERATURE]
            return b'\x01'
        if c == SELF_TEST:
            board.regs[R_SELF_TEST_RESULT] = 0
            return b'\x01'
        if c == GET_BERTWAVE_RUNNING_TIME:
            return struct.pack('>I', int(time.time() - board.runtime_base))
        if c == SET_BERTWAVE_RUNNING_TIME:
            value, = struct.unpack('>I', self.recv(4))
            board.runtime_base = time.time() - value
            return b'\x01'
        if c == GET_SCOPEBOARD_LOG:
            return ('scope board stand-in on port %d, %s\n' % (board.port, time.ctime())).encode()[:128]
        if c == GET_SHARED_RAM_DIRECT:
            address, = struct.unpack('>H', self.recv(2))
            return struct.pack('>H', board.shared_ram.get(address, 0))
        if c == SET_SHARED_RAM_DIRECT:
            address, value = struct.unpack('>HH', self.recv(4))
            board.shared_ram[address] = value
            return b'\x01'
        if c == GET_BOARD_VERSION:
            kind, channel = self.recv(2)
            return struct.pack('>H', 0x0100 + kind)
        if c == GET_BOARD_NAME:
            return bytes([1 if board.args.board == 'A51' else 0])
        if c == GET_CORRECTION_INFO:
            kind, channel, ctype = self.recv(3)
            base, stamp, append = board.info.get((kind, channel, ctype), (1, 0, 0))
            return struct.pack('<Biqi', 1, base, stamp, append)
        if c == SET_CORRECTION_INFO:
            kind, channel = self.recv(2)
            stamp, ctype = struct.unpack('<qB', self.recv(9))
            key = (INFO_TO_BOARD.get(kind, kind), channel, ctype)
            base, _, append = board.info.get(key, (1, 0, 0))
            board.info[key] = (base, stamp, append)
            return b'\x01'
        if c in (GET_CORRECTION, GET_CORRECTION - 0x10):
            cid, nargs = self.recv(2)
            args = tuple(self.recv(nargs))
            ctype, data = board.get_correction(cid, args)
            reply = struct.pack('<ii', len(data) // (ctype & 0x0F), ctype) + data
            return reply + b'\x00' * (-len(reply) % 1460)  # the board sends whole 1460-byte segments
        if c in (SET_CORRECTION, SET_CORRECTION - 0x10):
            cid, nargs = self.recv(2)
            size, = struct.unpack('<H', self.recv(2))
            args = tuple(self.recv(nargs))
            values = self.recv(size)
            ctype = board.correction_type(cid)
            if size % (ctype & 0x0F) != 0:
                return b'\xff'
            board.ram[(cid, args)] = (ctype, values)
            return b'\x00'
        if c in (GET_CORRECTION_TYPE, GET_CORRECTION_TYPE - 0x10):
            return bytes([board.correction_type(self.recv(1)[0])])
        if c in (READ_WRITE_CORRECTION, READ_WRITE_CORRECTION - 0x10):
            mode, kind, channel = self.recv(3)
            board.read_write_correction(mode, kind, channel)
            return b'\x01'
        if c in (FORCE_INITIALIZE_CORRECTION, FORCE_INITIALIZE_CORRECTION - 0x10):
            kind, channel = self.recv(2)
            board.force_initialize(kind, channel)
            return b'\x01'
        if c == READ_MONITOR_ADC:
            port = self.recv(1)[0]
            return struct.pack('>h', 1200 + int(board.random.gauss(0, 3)))
        if c in ONE_BYTE:
            self.recv(ARGS.get(c, 0))
            return b'\x01'
        return b'\x00'


class Server(socketserver.ThreadingTCPServer):
    allow_reuse_address = True
    daemon_threads = True


def main():
    parser = argparse.ArgumentParser(description='Stand-in for the scope board and the external CRU board.')
    parser.add_argument('--host', default='127.0.0.1')
    parser.add_argument('--ports', default='63802,63803')
    parser.add_argument('--signal', choices=['nrz', 'pam4'], default='nrz')
    parser.add_argument('--noise', type=float, default=0.03, help='noise sigma relative to the outer level')
    parser.add_argument('--board', choices=['A21', 'A51'], default='A21')
    parser.add_argument('--until-stdin-closes', action='store_true',
                        help='exit when standard input closes (the starting process ended)')
    args = parser.parse_args()
    servers = []
    for port in [int(p) for p in args.ports.split(',') if p]:
        server = Server((args.host, port), Handler)
        server.board = Board(args, port)
        threading.Thread(target=server.serve_forever, daemon=True).start()
        servers.append(server)
    print('scope board stand-in listening on %s ports %s' % (args.host, args.ports), flush=True)
    try:
        if args.until_stdin_closes:
            sys.stdin.read()
        else:
            while True:
                time.sleep(3600)
    except KeyboardInterrupt:
        pass


if __name__ == '__main__':
    main()
