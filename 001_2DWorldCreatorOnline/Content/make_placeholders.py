#!/usr/bin/env python3
"""Writes the blank placeholder content the game loads (no real art exists), from assets.txt.

usage: make_placeholders.py OUTPUT_FOLDER

texture -> NAME.png (ContentManager loads a .png when no .xnb exists), sound -> NAME.xnb,
song -> NAME.xnb beside a silent NAME.ogg, effect -> NAME.xnb (MGFX 10, OpenGL GLSL).
Fonts are built by MGCB from Content.mgcb and are skipped here.
"""
import math
import os
import struct
import sys
import zlib

HERE = os.path.dirname(os.path.abspath(__file__))


# ---- XNB container (DesktopGL, uncompressed) ----

def string(s):
    data = s.encode("utf-8")
    return varint(len(data)) + data


def varint(n):
    out = b""
    while n >= 0x80:
        out += bytes([n & 0x7F | 0x80])
        n >>= 7
    return out + bytes([n])


def xnb(readers, payload):
    body = varint(len(readers))
    for reader in readers:
        body += string("Microsoft.Xna.Framework.Content." + reader) + struct.pack("<i", 0)
    body += varint(0) + varint(1) + payload
    return b"XNBd" + bytes([5, 0]) + struct.pack("<I", 10 + len(body)) + body


# ---- Texture2D: flat-colour PNG ----

def png(width, height, rgba):
    def chunk(kind, data):
        return struct.pack(">I", len(data)) + kind + data + struct.pack(">I", zlib.crc32(kind + data))
    row = b"\0" + bytes(rgba) * width
    header = struct.pack(">IIBBBBB", width, height, 8, 6, 0, 0, 0)
    return (b"\x89PNG\r\n\x1a\n" + chunk(b"IHDR", header)
            + chunk(b"IDAT", zlib.compress(row * height, 9)) + chunk(b"IEND", b""))


# ---- SoundEffect: a short quiet tone ----

def sound(name):
    rate, seconds = 22050, 0.15
    pitch = 300 + zlib.crc32(name.encode()) % 600
    count = int(rate * seconds)
    pcm = b"".join(struct.pack("<h", int(1500 * math.sin(2 * math.pi * pitch * i / rate)
                                         * min(1.0, (count - i) / 500.0)))
                   for i in range(count))
    wave = struct.pack("<hhiihhh", 1, 1, rate, rate * 2, 2, 16, 0)
    payload = (struct.pack("<i", len(wave)) + wave + struct.pack("<i", len(pcm)) + pcm
               + struct.pack("<iii", 0, count, int(seconds * 1000)))
    return xnb(["SoundEffectReader"], payload)


# ---- Song: XNB naming a silent Ogg Vorbis file ----

class Bits:
    """Vorbis packs header fields least significant bit first."""
    def __init__(self):
        self.value, self.count = 0, 0

    def put(self, value, count):
        self.value |= value << self.count
        self.count += count
        return self

    def bytes(self):
        return self.value.to_bytes((self.count + 7) // 8, "little")


def ogg_crc(data):
    crc = 0
    for byte in data:
        crc ^= byte << 24
        for _ in range(8):
            crc = (crc << 1) ^ 0x04C11DB7 if crc & 0x80000000 else crc << 1
        crc &= 0xFFFFFFFF
    return crc


def ogg_page(flags, granule, sequence, packets):
    lacing = b""
    for packet in packets:
        lacing += b"\xff" * (len(packet) // 255) + bytes([len(packet) % 255])
    page = (b"OggS" + struct.pack("<BBqIII", 0, flags, granule, 0x57434F, sequence, 0)
            + bytes([len(lacing)]) + lacing + b"".join(packets))
    return page[:22] + struct.pack("<I", ogg_crc(page)) + page[26:]


def silent_ogg(seconds, rate=22050):
    ident = b"\x01vorbis" + struct.pack("<IBIiiiBB", 0, 1, rate, 0, 0, 0, 0xBB, 1)  # 2048/2048
    vendor = b"placeholder"
    comment = b"\x03vorbis" + struct.pack("<I", len(vendor)) + vendor + struct.pack("<IB", 0, 1)
    setup = Bits()
    setup.put(0, 8).put(0x564342, 24).put(1, 16).put(2, 24)       # one codebook: 1 dimension, 2 entries
    setup.put(0, 1).put(0, 1).put(0, 5).put(0, 5).put(0, 4)        # lengths 1 and 1, no lookup
    setup.put(0, 6).put(0, 16)                                     # one time-domain placeholder
    setup.put(0, 6).put(1, 16).put(0, 5).put(0, 2).put(10, 4)      # one floor 1: no partitions
    setup.put(0, 6).put(0, 16).put(0, 24).put(0, 24).put(0, 24)    # one residue 0: empty range
    setup.put(0, 6).put(0, 8).put(0, 3).put(0, 1)
    setup.put(0, 6).put(0, 16).put(0, 1).put(0, 1).put(0, 2)       # one mapping: one submap, no coupling
    setup.put(0, 8).put(0, 8).put(0, 8)
    setup.put(0, 6).put(0, 1).put(0, 16).put(0, 16).put(0, 8)      # one mode: short blocks
    setup.put(1, 1)
    pages = [ogg_page(2, 0, 0, [ident]), ogg_page(0, 0, 1, [comment, b"\x05vorbis" + setup.bytes()])]
    blocks = int(seconds * rate) // 1024 + 1    # each audio packet (floor unused: silence) adds 1024 samples
    done = 0
    while done < blocks:
        count = min(255, blocks - done)
        done += count
        last = done == blocks
        pages.append(ogg_page(4 if last else 0, (done - 1) * 1024, len(pages), [b"\0"] * count))
    return b"".join(pages)


def song(name, folder):
    seconds = 10
    file_name = os.path.basename(name) + ".ogg"
    with open(os.path.join(folder, os.path.dirname(name), file_name), "wb") as f:
        f.write(silent_ogg(seconds))
    return xnb(["SongReader", "Int32Reader"], string(file_name) + varint(2) + struct.pack("<i", seconds * 1000))


# ---- Effect: MGFX version 10, OpenGL profile, one pixel-shader-only pass ----
# SpriteBatch keeps SpriteEffect's vertex shader (pass vertex shader -1), whose varyings are
# vFrontColor and vTexCoord0.

BLUR_GLSL = """uniform vec4 ps_uniforms_vec4[30];
uniform sampler2D ps_s0;
varying vec4 vFrontColor;
varying vec4 vTexCoord0;
void main()
{
    vec4 colour = vec4(0.0);
    for (int i = 0; i < 15; i++)
        colour += texture2D(ps_s0, vTexCoord0.xy + ps_uniforms_vec4[15 + i].xy) * ps_uniforms_vec4[i].x;
    gl_FragColor = colour * vFrontColor;
}
"""

# The displacement map is GraphicsDevice.Textures[1]: it stays out of the sampler table (EffectPass.Apply
# would write a null parameter into Textures[1]) and takes texture unit 1 from the GLSL itself.
REFRACTION_GLSL = """#extension GL_ARB_shading_language_420pack : enable
uniform sampler2D ps_s0;
layout(binding = 1) uniform sampler2D ps_s1;
varying vec4 vFrontColor;
varying vec4 vTexCoord0;
void main()
{
    vec2 displacement = texture2D(ps_s1, vTexCoord0.xy / 3.0).xy - 0.5;
    gl_FragColor = texture2D(ps_s0, vTexCoord0.xy + displacement * 0.1) * vFrontColor;
}
"""


def parameter(klass, kind, name, rows, columns, elements=0):
    """class 0 scalar / 1 vector / 3 object; type 3 single / 7 texture2D."""
    out = bytes([klass, kind]) + string(name) + string("") + struct.pack("<i", 0) + bytes([rows, columns])
    if elements:
        element = parameter(klass, kind, "", rows, columns)
        return out + struct.pack("<i", elements) + element * elements + struct.pack("<i", 0)
    out += struct.pack("<ii", 0, 0)
    return out + (struct.pack("<f", 0.0) * rows * columns if kind == 3 else b"")


def mgfx(key, glsl, buffers, parameters):
    i32 = lambda n: struct.pack("<i", n)
    out = b"MGFX" + bytes([10, 0]) + i32(key) + i32(len(buffers))
    for size, entries in buffers:
        out += string("ps_uniforms_vec4") + struct.pack("<h", size) + i32(len(entries))
        out += b"".join(struct.pack("<iH", index, offset) for index, offset in entries)
    code = glsl.encode()
    out += i32(1) + b"\0" + i32(len(code)) + code
    out += bytes([1, 0, 0, 0, 0]) + string("ps_s0") + bytes([len(parameters) - 1])   # ps_s0 -> Texture
    out += bytes([len(buffers)]) + bytes(range(len(buffers))) + b"\0"
    out += i32(len(parameters)) + b"".join(parameters)
    out += i32(1) + string("Technique1") + i32(0) + i32(1) + string("Pass1") + i32(0) + i32(-1) + i32(0) + b"\0\0\0"
    return out + b"MGFX"


def effect(name):
    texture = parameter(3, 7, "Texture", 0, 0)
    if name == "GaussianBlur":
        code = mgfx(0x47426C72, BLUR_GLSL, [(480, [(0, 0), (1, 240)])],
                    [parameter(0, 3, "SampleWeights", 1, 1, 15), parameter(1, 3, "SampleOffsets", 1, 2, 15), texture])
    elif name == "refraction":
        code = mgfx(0x52667261, REFRACTION_GLSL, [], [texture])
    else:
        raise SystemExit("no effect named " + name)
    return xnb(["EffectReader"], struct.pack("<i", len(code)) + code)


def main():
    folder = sys.argv[1]
    for line in open(os.path.join(HERE, "assets.txt")):
        fields = line.split("#")[0].split()
        if not fields or fields[0] == "font":
            continue
        kind, name = fields[0], fields[1]
        os.makedirs(os.path.join(folder, os.path.dirname(name)), exist_ok=True)
        if kind == "texture":
            colour = bytes.fromhex(fields[4] if len(fields[4]) == 8 else fields[4] + "ff")
            data, file_name = png(int(fields[2]), int(fields[3]), colour), name + ".png"
        elif kind == "sound":
            data, file_name = sound(name), name + ".xnb"
        elif kind == "song":
            data, file_name = song(name, folder), name + ".xnb"
        elif kind == "effect":
            data, file_name = effect(name), name + ".xnb"
        else:
            raise SystemExit("unknown kind in assets.txt: " + line)
        with open(os.path.join(folder, file_name), "wb") as f:
            f.write(data)


if __name__ == "__main__":
    main()
