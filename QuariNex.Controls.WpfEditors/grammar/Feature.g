// Grammar of the formula conditions of CALBETOFormulaEditor, written after the parser src/FeatureParser.cs
// (its rules, shown in its comments, and its token numbers) and the editor's operator list
// (== != > >= < <= && || and brackets). generate.sh makes src/FeatureLexer.cs from it; the generated
// parser is not kept (the shipped src/FeatureParser.cs holds the actions that build the conditions).
// The vocabulary that generate.sh writes keeps the parser's token numbers.
grammar Feature;

options {
    language = CSharp3;
    output = AST;
    tokenVocab = FeatureVocab;
}

@lexer::namespace { QuariNex.Controls.WpfEditors }
@parser::namespace { QuariNex.Controls.WpfEditors }

imulticondition : ( icondition | ipcondition ) ( BOOLS ( icondition | ipcondition ) )* ;
ipcondition : LPAREN icondition ( BOOLS icondition )* RPAREN ;
icondition : VAR COMPARES NUMBER | NUMBER COMPARES VAR ;

smulticondition : ( scondition | spcondition ) ( BOOLS ( scondition | spcondition ) )* ;
spcondition : LPAREN scondition ( BOOLS scondition )* RPAREN ;
scondition : VAR COMPARES STRING | STRING COMPARES VAR ;

dmulticondition : ( dcondition | dpcondition ) ( BOOLS ( dcondition | dpcondition ) )* ;
dpcondition : LPAREN dcondition ( BOOLS dcondition )* RPAREN ;
dcondition : VAR COMPARES DATETIME | DATETIME COMPARES VAR ;

fmulticondition : ( fcondition | fpcondition ) ( BOOLS ( fcondition | fpcondition ) )* ;
fpcondition : LPAREN fcondition ( BOOLS fcondition )* RPAREN ;
fcondition : VAR COMPARES NUMBER | NUMBER COMPARES VAR ;

bmulticondition : ( bcondition | bpcondition ) ( BOOLS ( bcondition | bpcondition ) )* ;
bpcondition : LPAREN bcondition ( BOOLS bcondition )* RPAREN ;
bcondition : VAR COMPARES BOOLEAN | BOOLEAN COMPARES VAR ;

BOOLS : '&&' | '||' | 'AND' | 'OR' | 'and' | 'or' ;
COMPARES : '==' | '!=' | '<=' | '<' | '>=' | '>' ;
LPAREN : '(' ;
RPAREN : ')' ;
WS : ( ' ' | '\t' | '\r' | '\n' )+ { $channel = Hidden; } ;
NUMBER : '-'? DIGIT+ ( '.' DIGIT+ )? ;
DATETIME : DIGIT+ ( '-' | '/' ) DIGIT+ ( '-' | '/' ) DIGIT+ ( 'T' DIGIT+ ':' DIGIT+ ( ':' DIGIT+ )? )? ;
BOOLEAN : 'true' | 'false' | 'True' | 'False' | 'TRUE' | 'FALSE' ;
VAR : ( LETTER | '_' ) ( LETTER | DIGIT | '_' )* ;
STRING : '"' ( ~'"' )* '"' | '\'' ( ~'\'' )* '\'' ;

fragment DIGIT : '0'..'9' ;
fragment LETTER : 'a'..'z' | 'A'..'Z' ;
