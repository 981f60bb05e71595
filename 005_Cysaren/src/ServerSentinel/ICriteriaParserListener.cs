using System;
using Antlr4.Runtime;
using Antlr4.Runtime.Misc;
using IParseTreeListener = Antlr4.Runtime.Tree.IParseTreeListener;

namespace Cysaren.ServerSentinel
{
    /// <summary>
    /// This interface defines a complete listener for a parse tree produced by
    /// <see cref="CriteriaParser"/>.
    /// </summary>
    [System.CodeDom.Compiler.GeneratedCode("ANTLR", "4.6.5-beta002")]
    [System.CLSCompliant(false)]
    public interface ICriteriaParserListener : IParseTreeListener {
      /// <summary>
      /// Enter a parse tree produced by <see cref="CriteriaParser.conditionalOrExpression"/>.
      /// </summary>
      /// <param name="context">The parse tree.</param>
      void EnterConditionalOrExpression([NotNull] CriteriaParser.ConditionalOrExpressionContext context);
      /// <summary>
      /// Exit a parse tree produced by <see cref="CriteriaParser.conditionalOrExpression"/>.
      /// </summary>
      /// <param name="context">The parse tree.</param>
      void ExitConditionalOrExpression([NotNull] CriteriaParser.ConditionalOrExpressionContext context);
      /// <summary>
      /// Enter a parse tree produced by <see cref="CriteriaParser.conditionalAndExpression"/>.
      /// </summary>
      /// <param name="context">The parse tree.</param>
      void EnterConditionalAndExpression([NotNull] CriteriaParser.ConditionalAndExpressionContext context);
      /// <summary>
      /// Exit a parse tree produced by <see cref="CriteriaParser.conditionalAndExpression"/>.
      /// </summary>
      /// <param name="context">The parse tree.</param>
      void ExitConditionalAndExpression([NotNull] CriteriaParser.ConditionalAndExpressionContext context);
      /// <summary>
      /// Enter a parse tree produced by <see cref="CriteriaParser.logicalXorExpression"/>.
      /// </summary>
      /// <param name="context">The parse tree.</param>
      void EnterLogicalXorExpression([NotNull] CriteriaParser.LogicalXorExpressionContext context);
      /// <summary>
      /// Exit a parse tree produced by <see cref="CriteriaParser.logicalXorExpression"/>.
      /// </summary>
      /// <param name="context">The parse tree.</param>
      void ExitLogicalXorExpression([NotNull] CriteriaParser.LogicalXorExpressionContext context);
      /// <summary>
      /// Enter a parse tree produced by <see cref="CriteriaParser.equalityExpression"/>.
      /// </summary>
      /// <param name="context">The parse tree.</param>
      void EnterEqualityExpression([NotNull] CriteriaParser.EqualityExpressionContext context);
      /// <summary>
      /// Exit a parse tree produced by <see cref="CriteriaParser.equalityExpression"/>.
      /// </summary>
      /// <param name="context">The parse tree.</param>
      void ExitEqualityExpression([NotNull] CriteriaParser.EqualityExpressionContext context);
      /// <summary>
      /// Enter a parse tree produced by <see cref="CriteriaParser.relationalExpression"/>.
      /// </summary>
      /// <param name="context">The parse tree.</param>
      void EnterRelationalExpression([NotNull] CriteriaParser.RelationalExpressionContext context);
      /// <summary>
      /// Exit a parse tree produced by <see cref="CriteriaParser.relationalExpression"/>.
      /// </summary>
      /// <param name="context">The parse tree.</param>
      void ExitRelationalExpression([NotNull] CriteriaParser.RelationalExpressionContext context);
      /// <summary>
      /// Enter a parse tree produced by <see cref="CriteriaParser.primaryExpr"/>.
      /// </summary>
      /// <param name="context">The parse tree.</param>
      void EnterPrimaryExpression([NotNull] CriteriaParser.PrimaryExpressionContext context);
      /// <summary>
      /// Exit a parse tree produced by <see cref="CriteriaParser.primaryExpr"/>.
      /// </summary>
      /// <param name="context">The parse tree.</param>
      void ExitPrimaryExpression([NotNull] CriteriaParser.PrimaryExpressionContext context);
      /// <summary>
      /// Enter a parse tree produced by <see cref="CriteriaParser.trueExpr"/>.
      /// </summary>
      /// <param name="context">The parse tree.</param>
      void EnterTrueExpression([NotNull] CriteriaParser.TrueExpressionContext context);
      /// <summary>
      /// Exit a parse tree produced by <see cref="CriteriaParser.trueExpr"/>.
      /// </summary>
      /// <param name="context">The parse tree.</param>
      void ExitTrueExpression([NotNull] CriteriaParser.TrueExpressionContext context);
      /// <summary>
      /// Enter a parse tree produced by <see cref="CriteriaParser.unaryExpression"/>.
      /// </summary>
      /// <param name="context">The parse tree.</param>
      void EnterUnaryExpression([NotNull] CriteriaParser.UnaryExpressionContext context);
      /// <summary>
      /// Exit a parse tree produced by <see cref="CriteriaParser.unaryExpression"/>.
      /// </summary>
      /// <param name="context">The parse tree.</param>
      void ExitUnaryExpression([NotNull] CriteriaParser.UnaryExpressionContext context);
      /// <summary>
      /// Enter a parse tree produced by <see cref="CriteriaParser.methodAccess"/>.
      /// </summary>
      /// <param name="context">The parse tree.</param>
      void EnterMethodAccess([NotNull] CriteriaParser.MethodAccessContext context);
      /// <summary>
      /// Exit a parse tree produced by <see cref="CriteriaParser.methodAccess"/>.
      /// </summary>
      /// <param name="context">The parse tree.</param>
      void ExitMethodAccess([NotNull] CriteriaParser.MethodAccessContext context);
      /// <summary>
      /// Enter a parse tree produced by <see cref="CriteriaParser.stringLiteral"/>.
      /// </summary>
      /// <param name="context">The parse tree.</param>
      void EnterStringLiteral([NotNull] CriteriaParser.StringLiteralContext context);
      /// <summary>
      /// Exit a parse tree produced by <see cref="CriteriaParser.stringLiteral"/>.
      /// </summary>
      /// <param name="context">The parse tree.</param>
      void ExitStringLiteral([NotNull] CriteriaParser.StringLiteralContext context);
      /// <summary>
      /// Enter a parse tree produced by <see cref="CriteriaParser.conditional_expression"/>.
      /// </summary>
      /// <param name="context">The parse tree.</param>
      void EnterConditional_expression([NotNull] CriteriaParser.Conditional_expressionContext context);
      /// <summary>
      /// Exit a parse tree produced by <see cref="CriteriaParser.conditional_expression"/>.
      /// </summary>
      /// <param name="context">The parse tree.</param>
      void ExitConditional_expression([NotNull] CriteriaParser.Conditional_expressionContext context);
      /// <summary>
      /// Enter a parse tree produced by <see cref="CriteriaParser.conditional_or_expression"/>.
      /// </summary>
      /// <param name="context">The parse tree.</param>
      void EnterConditional_or_expression([NotNull] CriteriaParser.Conditional_or_expressionContext context);
      /// <summary>
      /// Exit a parse tree produced by <see cref="CriteriaParser.conditional_or_expression"/>.
      /// </summary>
      /// <param name="context">The parse tree.</param>
      void ExitConditional_or_expression([NotNull] CriteriaParser.Conditional_or_expressionContext context);
      /// <summary>
      /// Enter a parse tree produced by <see cref="CriteriaParser.conditional_and_expression"/>.
      /// </summary>
      /// <param name="context">The parse tree.</param>
      void EnterConditional_and_expression([NotNull] CriteriaParser.Conditional_and_expressionContext context);
      /// <summary>
      /// Exit a parse tree produced by <see cref="CriteriaParser.conditional_and_expression"/>.
      /// </summary>
      /// <param name="context">The parse tree.</param>
      void ExitConditional_and_expression([NotNull] CriteriaParser.Conditional_and_expressionContext context);
      /// <summary>
      /// Enter a parse tree produced by <see cref="CriteriaParser.exclusive_or_expression"/>.
      /// </summary>
      /// <param name="context">The parse tree.</param>
      void EnterExclusive_or_expression([NotNull] CriteriaParser.Exclusive_or_expressionContext context);
      /// <summary>
      /// Exit a parse tree produced by <see cref="CriteriaParser.exclusive_or_expression"/>.
      /// </summary>
      /// <param name="context">The parse tree.</param>
      void ExitExclusive_or_expression([NotNull] CriteriaParser.Exclusive_or_expressionContext context);
      /// <summary>
      /// Enter a parse tree produced by <see cref="CriteriaParser.equality_expression"/>.
      /// </summary>
      /// <param name="context">The parse tree.</param>
      void EnterEquality_expression([NotNull] CriteriaParser.Equality_expressionContext context);
      /// <summary>
      /// Exit a parse tree produced by <see cref="CriteriaParser.equality_expression"/>.
      /// </summary>
      /// <param name="context">The parse tree.</param>
      void ExitEquality_expression([NotNull] CriteriaParser.Equality_expressionContext context);
      /// <summary>
      /// Enter a parse tree produced by <see cref="CriteriaParser.relational_expression"/>.
      /// </summary>
      /// <param name="context">The parse tree.</param>
      void EnterRelational_expression([NotNull] CriteriaParser.Relational_expressionContext context);
      /// <summary>
      /// Exit a parse tree produced by <see cref="CriteriaParser.relational_expression"/>.
      /// </summary>
      /// <param name="context">The parse tree.</param>
      void ExitRelational_expression([NotNull] CriteriaParser.Relational_expressionContext context);
      /// <summary>
      /// Enter a parse tree produced by <see cref="CriteriaParser.unary_expression"/>.
      /// </summary>
      /// <param name="context">The parse tree.</param>
      void EnterUnary_expression([NotNull] CriteriaParser.Unary_expressionContext context);
      /// <summary>
      /// Exit a parse tree produced by <see cref="CriteriaParser.unary_expression"/>.
      /// </summary>
      /// <param name="context">The parse tree.</param>
      void ExitUnary_expression([NotNull] CriteriaParser.Unary_expressionContext context);
      /// <summary>
      /// Enter a parse tree produced by <see cref="CriteriaParser.primary_expression"/>.
      /// </summary>
      /// <param name="context">The parse tree.</param>
      void EnterPrimary_expression([NotNull] CriteriaParser.Primary_expressionContext context);
      /// <summary>
      /// Exit a parse tree produced by <see cref="CriteriaParser.primary_expression"/>.
      /// </summary>
      /// <param name="context">The parse tree.</param>
      void ExitPrimary_expression([NotNull] CriteriaParser.Primary_expressionContext context);
      /// <summary>
      /// Enter a parse tree produced by <see cref="CriteriaParser.method_access"/>.
      /// </summary>
      /// <param name="context">The parse tree.</param>
      void EnterMethod_access([NotNull] CriteriaParser.Method_accessContext context);
      /// <summary>
      /// Exit a parse tree produced by <see cref="CriteriaParser.method_access"/>.
      /// </summary>
      /// <param name="context">The parse tree.</param>
      void ExitMethod_access([NotNull] CriteriaParser.Method_accessContext context);
      /// <summary>
      /// Enter a parse tree produced by <see cref="CriteriaParser.method_invocation"/>.
      /// </summary>
      /// <param name="context">The parse tree.</param>
      void EnterMethod_invocation([NotNull] CriteriaParser.Method_invocationContext context);
      /// <summary>
      /// Exit a parse tree produced by <see cref="CriteriaParser.method_invocation"/>.
      /// </summary>
      /// <param name="context">The parse tree.</param>
      void ExitMethod_invocation([NotNull] CriteriaParser.Method_invocationContext context);
      /// <summary>
      /// Enter a parse tree produced by <see cref="CriteriaParser.argument_list"/>.
      /// </summary>
      /// <param name="context">The parse tree.</param>
      void EnterArgument_list([NotNull] CriteriaParser.Argument_listContext context);
      /// <summary>
      /// Exit a parse tree produced by <see cref="CriteriaParser.argument_list"/>.
      /// </summary>
      /// <param name="context">The parse tree.</param>
      void ExitArgument_list([NotNull] CriteriaParser.Argument_listContext context);
      /// <summary>
      /// Enter a parse tree produced by <see cref="CriteriaParser.argument"/>.
      /// </summary>
      /// <param name="context">The parse tree.</param>
      void EnterArgument([NotNull] CriteriaParser.ArgumentContext context);
      /// <summary>
      /// Exit a parse tree produced by <see cref="CriteriaParser.argument"/>.
      /// </summary>
      /// <param name="context">The parse tree.</param>
      void ExitArgument([NotNull] CriteriaParser.ArgumentContext context);
      /// <summary>
      /// Enter a parse tree produced by <see cref="CriteriaParser.string_literal"/>.
      /// </summary>
      /// <param name="context">The parse tree.</param>
      void EnterString_literal([NotNull] CriteriaParser.String_literalContext context);
      /// <summary>
      /// Exit a parse tree produced by <see cref="CriteriaParser.string_literal"/>.
      /// </summary>
      /// <param name="context">The parse tree.</param>
      void ExitString_literal([NotNull] CriteriaParser.String_literalContext context);
      /// <summary>
      /// Enter a parse tree produced by <see cref="CriteriaParser.variable"/>.
      /// </summary>
      /// <param name="context">The parse tree.</param>
      void EnterVariable([NotNull] CriteriaParser.VariableContext context);
      /// <summary>
      /// Exit a parse tree produced by <see cref="CriteriaParser.variable"/>.
      /// </summary>
      /// <param name="context">The parse tree.</param>
      void ExitVariable([NotNull] CriteriaParser.VariableContext context);
      /// <summary>
      /// Enter a parse tree produced by <see cref="CriteriaParser.identifier"/>.
      /// </summary>
      /// <param name="context">The parse tree.</param>
      void EnterIdentifier([NotNull] CriteriaParser.IdentifierContext context);
      /// <summary>
      /// Exit a parse tree produced by <see cref="CriteriaParser.identifier"/>.
      /// </summary>
      /// <param name="context">The parse tree.</param>
      void ExitIdentifier([NotNull] CriteriaParser.IdentifierContext context);
    }
}
