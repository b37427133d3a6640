#!/usr/bin/env python3
"""Writes PostprocessEffect.xnb, the title's sketch effect, in MonoGame 3.8.6's DesktopGL effect
format (an XNB around an MGFX body, layout in ../shared/FORMATS.md), because MGCB cannot compile an
effect for OpenGL on Linux. Technique ColorSketch has one pass whose pixel shader (GLSL) multiplies
the sprite's colour by SketchTexture sampled at the sprite's coordinates shifted by SketchJitter.
Run it from anywhere; the output lands beside this script."""
import os, struct

PIXEL_SHADER = """uniform vec4 ps_uniforms_vec4[1];
uniform sampler2D ps_s0;
uniform sampler2D ps_s1;
varying vec4 vFrontColor;
varying vec4 vTexCoord0;
void main()
{
    vec4 color = texture2D(ps_s0, vTexCoord0.xy) * vFrontColor;
    vec4 sketch = texture2D(ps_s1, vTexCoord0.xy + ps_uniforms_vec4[0].xy);
    gl_FragColor = color * sketch;
}
"""

def v7(n):
    out = b''
    while n >= 0x80:
        out += bytes([(n & 0x7f) | 0x80])
        n >>= 7
    return out + bytes([n])

def s(text):
    data = text.encode('utf-8')
    return v7(len(data)) + data

def i32(n): return struct.pack('<i', n)
def u8(n): return struct.pack('<B', n)

def sampler(slot, name, parameter):
    return u8(0) + u8(slot) + u8(slot) + u8(0) + s(name) + u8(parameter)

def parameter(class_, type_, name, rows, cols, defaults=()):
    return (u8(class_) + u8(type_) + s(name) + s('') + i32(0) + u8(rows) + u8(cols) + i32(0) + i32(0)
            + b''.join(struct.pack('<f', d) for d in defaults))

glsl = PIXEL_SHADER.encode('ascii')
body = (
    # one constant buffer: SketchJitter (parameter 0) at offset 0 of 16 bytes
    i32(1) + s('ps_uniforms_vec4') + struct.pack('<h', 16) + i32(1) + i32(0) + struct.pack('<H', 0)
    # one shader: the pixel shader, sampling the sprite (slot 0) and the sketch texture (slot 1)
    + i32(1) + u8(0) + s('PostprocessEffect.fx') + s('ColorSketchPS') + i32(len(glsl)) + glsl
    + u8(2) + sampler(0, 'ps_s0', 2) + sampler(1, 'ps_s1', 1)
    + u8(1) + u8(0) + u8(0)
    # parameters: SketchJitter (float2), SketchTexture, and the sprite's own texture
    + i32(3) + parameter(1, 3, 'SketchJitter', 1, 2, (0.0, 0.0)) + parameter(3, 7, 'SketchTexture', 0, 0)
    + parameter(3, 7, 'Texture', 0, 0)
    # technique ColorSketch, one pass, no vertex shader (SpriteBatch's stays bound), no state blocks
    + i32(1) + s('ColorSketch') + i32(0) + i32(1) + s('P0') + i32(0) + i32(-1) + i32(0) + u8(0) * 3
)

def effect_key(data):
    h = 2166136261
    for b in data:
        h = ((h * 16777619) & 0xffffffff) ^ b
    def signed(x):
        x &= 0xffffffff
        return x - (1 << 32) if x & 0x80000000 else x
    h = signed(h)
    h = signed(h + (h << 13)); h = signed(h ^ (h >> 7)); h = signed(h + (h << 3))
    h = signed(h ^ (h >> 17)); h = signed(h + (h << 5))
    return h

mgfx = b'MGFX' + u8(11) + u8(0) + i32(effect_key(body)) + body + b'MGFX'
reader = 'Microsoft.Xna.Framework.Content.EffectReader, MonoGame.Framework, Version=3.8.6.0, Culture=neutral, PublicKeyToken=null'
content = v7(1) + s(reader) + i32(0) + v7(0) + v7(1) + i32(len(mgfx)) + mgfx
header = b'XNB' + b'd' + u8(5) + u8(0)
xnb = header + struct.pack('<I', len(header) + 4 + len(content)) + content
with open(os.path.join(os.path.dirname(os.path.abspath(__file__)), 'PostprocessEffect.xnb'), 'wb') as f:
    f.write(xnb)
