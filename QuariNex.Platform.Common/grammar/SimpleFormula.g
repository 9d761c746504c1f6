// Grammar of the simple formulas (operands, numbers, + - * /, parentheses), written after the parser
// src/SimpleFormulaParser.cs (its rules, token numbers and decision descriptions).
// generate.sh makes src/SimpleFormulaLexer.cs from it; the DFA tables of the parser come from
// the same run. The vocabulary that generate.sh writes keeps the parser's token numbers.
// OPERAND and SEPERATOR are public (and made virtual by generate.sh): SimpleFormulaLexerEx
// overrides them to match the given operand names and the culture's decimal separator.
grammar SimpleFormula;

options {
    language = CSharp3;
    output = AST;
    ASTLabelType = CommonTree;
    tokenVocab = SimpleFormulaVocab;
}

@lexer::namespace { QuariNex.Platform.Common }
@parser::namespace { QuariNex.Platform.Common }

prog returns [double value]
    : ( (WHITESPACE) | (NEWLINE) )* term {$value = $term.value;} ( (WHITESPACE) | (NEWLINE) )*
    ;

term returns [double value]
    : ( MINUS a=multExpr {$value = -$a.value;} | a=multExpr {$value = $a.value;} ) ( ( (WHITESPACE) | (NEWLINE) )* ( PLUS ( (WHITESPACE) | (NEWLINE) )* b=multExpr {$value = $value + $b.value;} | MINUS ( (WHITESPACE) | (NEWLINE) )* b=multExpr {$value = $value - $b.value;} ) )*
    ;

multExpr returns [double value]
    : a=atom {$value = $a.value;} ( ( (WHITESPACE) | (NEWLINE) )* ( MULT ( (WHITESPACE) | (NEWLINE) )* b=atom {$value = $value * $b.value;} | DIV ( (WHITESPACE) | (NEWLINE) )* b=atom {$value = $value / $b.value;} ) )*
    ;

atom returns [double value]
    : NUMBER {$value = double.Parse($NUMBER.text, System.Globalization.CultureInfo.InvariantCulture.NumberFormat);}
    | OPERAND {$value = 0;}
    | LPAREN ( (WHITESPACE) | (NEWLINE) )* term ( (WHITESPACE) | (NEWLINE) )* RPAREN {$value = $term.value;}
    ;

LPAREN : '(' ;
RPAREN : ')' ;
PLUS : '+' ;
MINUS : '-' ;
MULT : '*' ;
DIV : '/' ;
WHITESPACE : ( ' ' | '\t' )+ ;
NEWLINE : '\r'? '\n' ;
NUMBER : ( '0'..'9' )+ ( SEPERATOR ( '0'..'9' )+ )? ;
public OPERAND : '[' ( ~( '[' | ']' | '\r' | '\n' ) )+ ']' ;
public SEPERATOR : '.' | ',' ;
