#!/usr/bin/env python3
"""Writes the .resx that a Resources.Designer.cs reads: one string entry per property, its text taken
from the Designer's "similar to" comment. Usage: resx-from-designer.py Designer.cs out.resx"""
import html, re, sys
from xml.sax.saxutils import escape

src = open(sys.argv[1], encoding='utf-8-sig').read()
entries = []
for m in re.finditer(r'Looks up a localized string similar to (.*?)\n\s*/// </summary>\s*\n\s*(?:public|internal) static string (\w+)', src, re.S):
    text = re.sub(r'\n\s*///', '\n', m.group(1))
    if text.endswith('.'):
        text = text[:-1]
    entries.append((m.group(2), html.unescape(text)))
got = {n for n, _ in entries}
entries += [(n, '') for n in re.findall(r'static string (\w+) \{', src) if n not in got]
with open(sys.argv[2], 'w', encoding='utf-8') as f:
    f.write('<?xml version="1.0" encoding="utf-8"?>\n<root>\n'
            '  <resheader name="resmimetype"><value>text/microsoft-resx</value></resheader>\n'
            '  <resheader name="version"><value>2.0</value></resheader>\n'
            '  <resheader name="reader"><value>System.Resources.ResXResourceReader, System.Windows.Forms, Version=4.0.0.0, Culture=neutral, PublicKeyToken=b77a5c561934e089</value></resheader>\n'
            '  <resheader name="writer"><value>System.Resources.ResXResourceWriter, System.Windows.Forms, Version=4.0.0.0, Culture=neutral, PublicKeyToken=b77a5c561934e089</value></resheader>\n')
    for name, text in entries:
        f.write('  <data name="%s" xml:space="preserve"><value>%s</value></data>\n' % (name, escape(text)))
    f.write('</root>\n')
print('%d strings' % len(entries))
