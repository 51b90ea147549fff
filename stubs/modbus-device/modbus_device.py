#!/usr/bin/env python3
# Stand-in for a Modbus device on a serial line, for Calsaria.Support.IO.Modbus (001).
# It opens a pseudo-terminal pair, prints the port name the library should open (the
# slave side, e.g. /dev/pts/3) and answers, for one device address, function 3 (read
# holding registers) and 6 (write single register) from a register table held in
# memory, in RTU framing (CRC-16) or ASCII framing (':' hex LRC CR LF). An unknown
# function or register address gets a Modbus exception reply; frames for another
# address or with a bad check are left unanswered, as on a real bus.
#
#   python3 stubs/modbus-device/modbus_device.py [--ascii] [--address 1] [--registers 100]
import argparse
import os
import pty
import select
import sys
import tty

ILLEGAL_FUNCTION = 1
ILLEGAL_DATA_ADDRESS = 2
ILLEGAL_DATA_VALUE = 3


def crc16(data):
    crc = 0xFFFF
    for b in data:
        crc ^= b
        for _ in range(8):
            crc = (crc >> 1) ^ 0xA001 if crc & 1 else crc >> 1
    return crc


def lrc(data):
    return (-sum(data)) & 0xFF


class Device:
    def __init__(self, address, registers):
        self.address = address
        self.registers = [0] * registers

    def answer(self, pdu):
        """Takes function and data of a request, returns function and data of the reply."""
        function = pdu[0]
        if function == 3 and len(pdu) == 5:
            start = int.from_bytes(pdu[1:3], 'big')
            count = int.from_bytes(pdu[3:5], 'big')
            if not 1 <= count <= 125:
                return self.exception(function, ILLEGAL_DATA_VALUE)
            if start + count > len(self.registers):
                return self.exception(function, ILLEGAL_DATA_ADDRESS)
            values = b''.join(v.to_bytes(2, 'big') for v in self.registers[start:start + count])
            return bytes([function, len(values)]) + values
        if function == 6 and len(pdu) == 5:
            register = int.from_bytes(pdu[1:3], 'big')
            if register >= len(self.registers):
                return self.exception(function, ILLEGAL_DATA_ADDRESS)
            self.registers[register] = int.from_bytes(pdu[3:5], 'big')
            return bytes(pdu)
        return self.exception(function, ILLEGAL_FUNCTION)

    @staticmethod
    def exception(function, code):
        return bytes([function | 0x80, code])


def rtu_frames(read):
    """Yields RTU frames; a frame ends when the line stays silent."""
    frame = b''
    while True:
        data = read(0.02 if frame else None)
        if data:
            frame += data
        elif frame:
            yield frame
            frame = b''


def serve(fd, device, ascii_mode):
    def read(timeout):
        if not select.select([fd], [], [], timeout)[0]:
            return b''
        return os.read(fd, 256)

    if not ascii_mode:
        for frame in rtu_frames(read):
            if len(frame) < 4 or crc16(frame[:-2]) != int.from_bytes(frame[-2:], 'little'):
                continue
            if frame[0] != device.address:
                continue
            reply = bytes([device.address]) + device.answer(frame[1:-2])
            os.write(fd, reply + crc16(reply).to_bytes(2, 'little'))
        return

    line = b''
    while True:
        line += read(None)
        while b'\r\n' in line:
            message, line = line.split(b'\r\n', 1)
            if b':' not in message:
                continue
            try:
                frame = bytes.fromhex(message[message.rindex(b':') + 1:].decode('ascii'))
            except ValueError:
                continue
            if len(frame) < 3 or lrc(frame[:-1]) != frame[-1] or frame[0] != device.address:
                continue
            reply = bytes([device.address]) + device.answer(frame[1:-1])
            os.write(fd, b':' + (reply + bytes([lrc(reply)])).hex().upper().encode('ascii') + b'\r\n')


def main():
    parser = argparse.ArgumentParser(description='Modbus device stand-in on a pseudo-terminal')
    parser.add_argument('--ascii', action='store_true', help='ASCII framing (default: RTU)')
    parser.add_argument('--address', type=int, default=1, help='device address (default 1)')
    parser.add_argument('--registers', type=int, default=100, help='holding registers (default 100)')
    args = parser.parse_args()

    master, slave = pty.openpty()
    tty.setraw(slave)
    # The slave stays open here too, so the line does not hang up between the client's sessions.
    print(os.ttyname(slave), flush=True)
    try:
        serve(master, Device(args.address, args.registers), args.ascii)
    except KeyboardInterrupt:
        pass


if __name__ == '__main__':
    sys.exit(main())
