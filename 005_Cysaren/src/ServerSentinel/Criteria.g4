/*
 * The criteria language: the text that the criterion classes in Conditions print with ToString()
 * and that Criterion.Parse reads back (CriterionUserType and XmlCriterion store criteria this way).
 *
 *   [Name]                      a property of the data object            (PropertyOperand)
 *   "text"                      a constant, quotes doubled inside        (ConstantOperand)
 *   {Name}                      a variable resolved at match time        (VariableOperand)
 *   [Name] == "10"              ==, !=, >, >=, <, <=                     (BinaryCriterion)
 *   Contains [Name] "x"         a function, the property, an optional
 *                               parameter                                (FunctionCriterion)
 *   NOT criterion                                                        (UnaryCriterion)
 *   criterion And criterion     And, Or, Xor; nested ones in parentheses (ConditionalCriterion)
 *   { TRUE }                                                             (TrueCriterion)
 *
 * The parser is generated with the ANTLR tool of the Antlr4.CodeGenerator 4.6.6 package (C#
 * target, tools/antlr4-csharp-4.6.6-complete.jar), which matches Antlr4.Runtime 4.6.6. In this
 * folder:
 *   java -jar antlr4-csharp-4.6.6-complete.jar -Dlanguage=CSharp_v4_5 -package Cysaren.ServerSentinel
 *        -listener -visitor -encoding UTF-8 -o <dir> Criteria.g4
 * and the six .cs files from <dir> (CriteriaLexer, CriteriaParser, CriteriaListener,
 * CriteriaBaseListener, CriteriaVisitor, CriteriaBaseVisitor) are kept beside this file; the build
 * does not regenerate them. The actions and the predicate below are C#.
 */
grammar Criteria;

// Parser rules

/** A whole criterion string; nothing may follow it. */
conditional_expression
    : conditionalOrExpression EOF
    ;

conditionalOrExpression
    : conditionalAndExpression (OR conditionalAndExpression)*
    ;

conditionalAndExpression
    : logicalXorExpression (AND logicalXorExpression)*
    ;

logicalXorExpression
    : unaryExpression (XOR unaryExpression)*
    ;

unaryExpression
    : Operator=NOT unaryExpression
    | primaryExpression
    ;

primaryExpression
    : LPAREN conditionalOrExpression RPAREN
    | trueExpression
    | methodAccess
    | equalityExpression
    | relationalExpression
    ;

trueExpression
    : TRUE
    ;

equalityExpression
    : identifier Operator=(EQUAL | NOT_EQUAL) argument
    ;

relationalExpression
    : identifier Operator=(GREATER | GREATER_EQUAL | LESS | LESS_EQUAL) argument
    ;

methodAccess
    : Function=FUNCTION MethodInvocation=methodInvocation
    ;

methodInvocation
    : Arguments=argumentList
    ;

/** The property the function tests, then the optional parameter. */
argumentList
    : {_input.La(1) == PROPERTY}? argument argument?
    ;

argument
    : identifier
    | stringLiteral
    | variable
    ;

stringLiteral
    : RegularString=STRING
    ;

variable
    : Identifier=VARIABLE
    ;

identifier
    : Identifier=PROPERTY
    ;

// Lexer rules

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
