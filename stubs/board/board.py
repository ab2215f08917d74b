#!/usr/bin/env python3
"""Stand-in for the D03 calibration board and its PGA300 modules (stubs/).

A plain replacement for a device these machines lack: it reads the program's frames
(68 02 AddrL AddrH Cmd Len data CS 16) on stdin and writes the replies on stdout, so that
socat can put it behind a pseudo-terminal that the program opens as its COM port.

Address 0 is the whole board: it acts on the frame (for every module) and does not reply.
Other addresses are modules; only present ones reply (same address, Cmd|0x80, data, CS, 16).
Each module keeps 128 EEPROM bytes while this runs, with a factory ID block at byte 80.
The applied pressure and temperature are read from a small text file on each request
("P=<pressure>" and "T=<temperature>" lines), so a tester sets them between sampling steps.

Usage: board.py [--modules 1-3,5] [--blank 4] [--env /tmp/d03-env.txt]
"""
import argparse
import os
import struct
import sys

DAC_MIN_V, DAC_MAX_V = 1894, 9984      # 0.5 V, 4.5 V
DAC_MIN_I, DAC_MAX_I = 2082, 9984      # 4 mA, 20 mA


def crc16(data):
    crc = 0xFFFF
    for b in data:
        crc ^= b
        for _ in range(8):
            crc = (crc >> 1) ^ 0xA001 if crc & 1 else crc >> 1
    return crc


def parse_addresses(text):
    found = []
    for part in text.split(','):
        part = part.strip()
        if '-' in part:
            low, high = part.split('-')
            found.extend(range(int(low), int(high) + 1))
        elif part:
            found.append(int(part))
    return found


class Module:
    def __init__(self, addr, blank):
        self.addr = addr
        self.eeprom = bytearray(128)
        self.row = 0
        self.dac = 0
        self.regs = {}
        self.owi = False
        if blank:
            self.eeprom[80:88] = b'\xff' * 8
        else:
            ident = struct.pack('<HHH', 2612, 1000 + addr, 5995)
            self.eeprom[80:88] = ident + struct.pack('<H', crc16(ident) >> 1)
        # each module's own sensor and output errors
        self.p_offset = -3000 + 170 * addr
        self.p_gain = 150.0 + 3.0 * addr
        self.p_temp = 2.0 + 0.1 * addr
        self.out_gain = 1.0 + 0.002 * ((addr % 5) - 2)
        self.out_offset = 0.001 * addr

    def pressure_adc(self, p, t):
        value = self.p_offset + self.p_gain * p + self.p_temp * (t - 25.0)
        return max(-32768, min(32767, int(round(value))))

    def temperature_adc(self, t):
        return max(-32768, min(32767, int(round(4000 + 120.0 * t + 7 * self.addr))))

    def output(self, channel):
        if channel == 1:
            ideal = 4.0 + (self.dac - DAC_MIN_I) * 16.0 / (DAC_MAX_I - DAC_MIN_I)
        else:
            ideal = 0.5 + (self.dac - DAC_MIN_V) * 4.0 / (DAC_MAX_V - DAC_MIN_V)
        return max(0.0, ideal * self.out_gain + self.out_offset)


class Board:
    def __init__(self, addresses, blank, env):
        self.modules = dict((a, Module(a, a == blank)) for a in addresses)
        self.env = env
        self.supply = 0

    def applied(self):
        p, t = 0.0, 25.0
        try:
            with open(self.env) as f:
                for line in f:
                    key, _, value = line.replace(':', '=').partition('=')
                    key = key.strip().upper()
                    if key == 'P':
                        p = float(value)
                    elif key == 'T':
                        t = float(value)
        except (OSError, ValueError):
            pass
        return p, t

    def act(self, module, cmd, data):
        """Acts on one module; returns the reply data, or None for no reply."""
        if cmd == 0x10:
            module.owi = True
            return bytes(data[:1])
        if cmd == 0x11:
            if len(data) >= 3 and data[0] == 0x21:
                module.regs[data[1]] = bytes(data[2:])
                if data[1] == 0x30 and len(data) >= 4:
                    module.dac = data[2] | (data[3] << 8)
            elif len(data) >= 3 and data[0] == 0x51 and data[1] == 0x88:
                module.row = data[2] & 0x0F
            elif len(data) >= 3 and data[0] == 0x01 and data[1] == 0x0C:
                module.owi = False
            return b''
        if cmd == 0x13:
            if len(data) >= 9 and data[0] == 0xD0:
                module.eeprom[module.row * 8:module.row * 8 + 8] = bytes(data[1:9])
            return b''
        if cmd == 0x12 and len(data) >= 3:
            if data[0] == 0x52:
                start = data[1] & 0x7F
                return bytes(module.eeprom[start:start + data[2]])
            p, t = self.applied()
            if data[0] == 0x22 and data[1] == 0x20:
                return struct.pack('<h', module.pressure_adc(p, t))
            if data[0] == 0x22 and data[1] == 0x24:
                return struct.pack('<h', module.temperature_adc(t))
            return None
        if cmd == 0x1B and data:
            return struct.pack('<f', module.output(data[0]))
        return None

    def frame(self, addr, cmd, data):
        if cmd == 0x15 and data:
            self.supply = data[0]
        if addr == 0:
            for module in self.modules.values():
                self.act(module, cmd, data)
            return None
        module = self.modules.get(addr)
        if module is None:
            return None
        reply = self.act(module, cmd, data)
        if reply is None:
            return None
        out = bytearray([0x68, 0x02, addr & 0xFF, addr >> 8, cmd | 0x80, len(reply)]) + reply
        out.append(sum(out) & 0xFF)
        out.append(0x16)
        return bytes(out)


def main():
    parser = argparse.ArgumentParser(description='D03 calibration board stand-in')
    parser.add_argument('--modules', default='1-3', help='present module addresses, e.g. 1-3,5')
    parser.add_argument('--blank', type=int, default=0, help='a present address whose ID block is blank')
    parser.add_argument('--env', default='/tmp/d03-env.txt', help='file with P=... and T=...')
    args = parser.parse_args()
    addresses = parse_addresses(args.modules)
    if args.blank and args.blank not in addresses:
        addresses.append(args.blank)
    board = Board(addresses, args.blank, args.env)

    buf = bytearray()
    while True:
        chunk = os.read(0, 4096)
        if not chunk:
            return
        buf += chunk
        while True:
            start = buf.find(0x68)
            if start < 0:
                buf.clear()
                break
            del buf[:start]
            if len(buf) < 6:
                break
            size = buf[5] + 8
            if len(buf) < size:
                break
            frame = bytes(buf[:size])
            if frame[1] != 0x02 or frame[-1] != 0x16 or sum(frame[:-2]) & 0xFF != frame[-2]:
                del buf[:1]
                continue
            del buf[:size]
            reply = board.frame(frame[2] | (frame[3] << 8), frame[4], frame[6:-2])
            if reply:
                os.write(1, reply)


if __name__ == '__main__':
    sys.exit(main())
