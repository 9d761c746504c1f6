#!/bin/sh
# Makes src/FeatureLexer.cs from Feature.g with Debian's antlr3 (3.5.3, CSharp3 target, which fits the
# Antlr3.Runtime 3.5.1 package). The generated parser is not kept.
# The vocabulary written first keeps the token numbers of the shipped parser.
set -e
cd "$(dirname "$0")"
out=$(mktemp -d)
printf 'BOOLS=4\nCOMPARES=5\nLPAREN=6\nRPAREN=7\nWS=8\nNUMBER=9\nDATETIME=10\nBOOLEAN=11\nVAR=12\nSTRING=13\n' > "$out/FeatureVocab.tokens"
antlr3 -lib "$out" -o "$out" Feature.g 2>/dev/null
cp "$out/FeatureLexer.cs" ../src/FeatureLexer.cs
rm -rf "$out"
