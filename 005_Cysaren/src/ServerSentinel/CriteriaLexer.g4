/*
 * The tokens of the criteria language; the language and the command that generates CriteriaLexer.cs
 * from this file are in the header of CriteriaParser.g4. The actions below are C#.
 */
lexer grammar CriteriaLexer;

WS
    : [ \t\r\n]+ -> skip
    ;

AND
    : 'And' | 'AND'
    ;

OR
    : 'Or' | 'OR'
    ;

XOR
    : 'Xor' | 'XOR'
    ;

NOT
    : 'NOT'
    ;

FUNCTION
    : 'Contains'
    | 'EndsWith'
    | 'IsNull'
    | 'IsNullOrEmpty'
    | 'IsOlder'
    | 'IsYounger'
    | 'Like'
    | 'StartsWith'
    ;

EQUAL           : '==' ;
NOT_EQUAL       : '!=' ;
GREATER         : '>' ;
GREATER_EQUAL   : '>=' ;
LESS            : '<' ;
LESS_EQUAL      : '<=' ;
LPAREN          : '(' ;
RPAREN          : ')' ;

/** Before VARIABLE, which would match the same text. */
TRUE
    : '{ TRUE }'
    ;

/** The token text is the name without the braces. */
VARIABLE
    : '{' ~[}]+ '}' { Text = Text.Substring(1, Text.Length - 2); }
    ;

/** The token text is the name without the brackets. */
PROPERTY
    : '[' ~[\]]+ ']' { Text = Text.Substring(1, Text.Length - 2); }
    ;

/** The quotes stay in the token text; doubled quotes stand for one. */
STRING
    : '"' (~'"' | '""')* '"'
    ;

/** Any other character, so that the parser reports it as a syntax error. */
ERROR_CHAR
    : .
    ;
