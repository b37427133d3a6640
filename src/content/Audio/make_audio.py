#!/usr/bin/env python3
"""Writes the XACT set that Nino.cargar opens (Audio.xgs, 'wave bank.xwb', 'sound bank.xsb'),
because MGCB has no XACT builder. One category (Default), one in-memory 16-bit PCM wave (a short
plain 880 Hz tone) and one simple cue, jump, at 0 dB. Layouts: ../shared/FORMATS.md, as MonoGame
3.8.6 reads them. Run it from anywhere; the output lands beside this script."""
import math, os, struct

HERE = os.path.dirname(os.path.abspath(__file__))
BANK = b'wave bank'
RATE, SECONDS, HZ = 22050, 0.15, 880

def write(name, data):
    with open(os.path.join(HERE, name), 'wb') as f:
        f.write(data)

def header(magic, version):
    # magic, tool version, format version, crc, two time words, platform
    return magic + struct.pack('<HHHIIB', 0, version, 0, 0, 0, 1)

# Global settings: one category, nothing else.
names = b'Default\0'
category = struct.pack('<BHHBHBB', 255, 0, 0, 0, 0xFFFF, 180, 0)
xgs = header(b'XGSF', 42) + struct.pack('<7H', 1, 0, 0, 0, 0, 0, 0)
first = len(xgs) + 11 * 4
xgs += struct.pack('<11I', first, 0, 0, 0, 0, 0, first + len(category), 0, 0, 0, 0)
write('Audio.xgs', xgs + category + names)

# Wave bank: the tone, mono 16-bit PCM.
count = int(RATE * SECONDS)
samples = b''.join(struct.pack('<h', int(12000 * math.sin(2 * math.pi * HZ * i / RATE))) for i in range(count))
fmt = 0 | (1 << 2) | (RATE << 5) | (2 << 23)
bank_data = struct.pack('<ii', 0, 1) + BANK.ljust(64, b'\0') + struct.pack('<iii', 24, 64, 4) + b'\0' * 12
entry = struct.pack('<IiiiiI', count << 4, fmt, 0, len(samples), 0, 0)
start = 4 + 4 + 4 + 5 * 8
segments = [(start, len(bank_data)), (start + len(bank_data), len(entry)), (0, 0), (0, 0),
            (start + len(bank_data) + len(entry), len(samples))]
xwb = b'WBND' + struct.pack('<ii', 46, 44) + b''.join(struct.pack('<ii', o, l) for o, l in segments)
write('wave bank.xwb', xwb + bank_data + entry + samples)

# Sound bank: one simple cue, jump, playing wave 0 of the bank above in category 0.
cue_names = b'jump\0'
head = header(b'SDBK', 43) + struct.pack('<HHHHBHHH', 1, 0, 0, 1, 1, 1, len(cue_names), 0)
body_start = len(head) + 10 * 4 + 64
simple_cue_at = body_start
bank_names_at = simple_cue_at + 5
cue_names_at = bank_names_at + 64
sound_at = cue_names_at + len(cue_names)
offsets = struct.pack('<10I', simple_cue_at, 0, cue_names_at, 0, 0, 0, bank_names_at, 0, 0, sound_at)
sound = struct.pack('<BHBhBHHB', 0, 0, 180, 0, 0, 0, 0, 0)
xsb = (head + offsets + b'sound bank'.ljust(64, b'\0') + struct.pack('<BI', 0, sound_at)
       + BANK.ljust(64, b'\0') + cue_names + sound)
write('sound bank.xsb', xsb)
