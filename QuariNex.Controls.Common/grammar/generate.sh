#!/bin/sh
# Makes src/CalbetoSimpleFormulaLexer.cs from CalbetoSimpleFormula.g with Debian's antlr3 (3.5.3, CSharp3
# target, which fits the Antlr3.Runtime 3.5.1 package). The generated parser is not kept: the shipped
# src/CalbetoSimpleFormulaParser.cs took only its DFA tables (decisions 8 and 13).
# The vocabulary written first keeps the token numbers of the shipped parser.
set -e
cd "$(dirname "$0")"
out=$(mktemp -d)
printf 'LPAREN=4\nRPAREN=5\nPLUS=6\nMINUS=7\nMULT=8\nDIV=9\nWHITESPACE=10\nNEWLINE=11\nNUMBER=12\nOPERAND=13\nSEPERATOR=14\n' > "$out/CalbetoSimpleFormulaVocab.tokens"
antlr3 -lib "$out" -o "$out" CalbetoSimpleFormula.g 2>/dev/null
sed -e 's/public void mOPERAND()/public virtual void mOPERAND()/' \
    -e 's/public void mSEPERATOR()/public virtual void mSEPERATOR()/' \
    "$out/CalbetoSimpleFormulaLexer.cs" > ../src/CalbetoSimpleFormulaLexer.cs
rm -rf "$out"
