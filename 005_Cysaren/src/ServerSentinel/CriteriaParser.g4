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
 * The tokens are in CriteriaLexer.g4. The lexer and parser are generated with the ANTLR tool of
 * the Antlr4.CodeGenerator 4.6.6 package (C# target, tools/antlr4-csharp-4.6.6-complete.jar),
 * which matches Antlr4.Runtime 4.6.6. In this folder:
 *   java -jar antlr4-csharp-4.6.6-complete.jar -Dlanguage=CSharp_v4_5 -package Cysaren.ServerSentinel
 *        -listener -visitor -encoding UTF-8 -o <dir> CriteriaLexer.g4 CriteriaParser.g4
 * and CriteriaLexer.cs and CriteriaParser.cs from <dir> are kept beside this file; the build does
 * not regenerate them. The listener and visitor the tool also writes (CriteriaParserListener.cs,
 * CriteriaParserBaseListener.cs, CriteriaParserVisitor.cs, CriteriaParserBaseVisitor.cs) name the
 * same types and members, in another order, as the first commit's ICriteriaParserListener.cs,
 * CriteriaParserBaseListener.cs, ICriteriaParserVisitor.cs and CriteriaParserBaseVisitor.cs, which
 * are the ones kept. Each labelled alternative (# name) gives the context class that
 * CriterionBuilderListener reads; every rule gives one too. The predicate below is C#.
 */
parser grammar CriteriaParser;

options { tokenVocab = CriteriaLexer; }

/** A whole criterion string; nothing may follow it. */
conditional_expression
    : conditional_or_expression EOF
    ;

conditional_or_expression
    : conditional_and_expression (OR conditional_and_expression)*      # conditionalOrExpression
    ;

conditional_and_expression
    : exclusive_or_expression (AND exclusive_or_expression)*           # conditionalAndExpression
    ;

exclusive_or_expression
    : unary_expression (XOR unary_expression)*                         # logicalXorExpression
    ;

equality_expression
    : identifier Operator=(EQUAL | NOT_EQUAL) argument                 # equalityExpression
    ;

relational_expression
    : identifier Operator=(GREATER | GREATER_EQUAL | LESS | LESS_EQUAL) argument
                                                                       # relationalExpression
    ;

unary_expression
    : primary_expression                                               # primaryExpression
    | TRUE                                                             # trueExpression
    | Operator=NOT unary_expression                                    # unaryExpression
    ;

primary_expression
    : LPAREN conditional_or_expression RPAREN
    | method_access
    | equality_expression
    | relational_expression
    ;

method_access
    : Function=FUNCTION MethodInvocation=method_invocation             # methodAccess
    ;

method_invocation
    : Arguments=argument_list
    ;

/** The property the function tests, then the optional parameter. */
argument_list
    : {_input.La(1) == PROPERTY}? argument argument?
    ;

argument
    : identifier
    | string_literal
    | variable
    ;

string_literal
    : RegularString=STRING                                             # stringLiteral
    ;

variable
    : Identifier=VARIABLE
    ;

identifier
    : Identifier=PROPERTY
    ;
