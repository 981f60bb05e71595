using System;
using Antlr4.Runtime.Misc;
using Antlr4.Runtime.Tree;

namespace Cysaren.ServerSentinel
{
    /// <summary>
    /// This interface defines a complete generic visitor for a parse tree produced
    /// by <see cref="CriteriaParser"/>.
    /// </summary>
    /// <typeparam name="Result">
    /// The return type of the visit operation. Use <see cref="VoidResult"/> for
    /// operations with no return type.
    /// </typeparam>
    [System.CodeDom.Compiler.GeneratedCode("ANTLR", "4.6.5-beta002")]
    [System.CLSCompliant(false)]
    public interface ICriteriaParserVisitor<Result> : IParseTreeVisitor<Result> {
      /// <summary>
      /// Visit a parse tree produced by <see cref="CriteriaParser.conditionalOrExpression"/>.
      /// </summary>
      /// <param name="context">The parse tree.</param>
      /// <return>The visitor result.</return>
      Result VisitConditionalOrExpression([NotNull] CriteriaParser.ConditionalOrExpressionContext context);
      /// <summary>
      /// Visit a parse tree produced by <see cref="CriteriaParser.conditionalAndExpression"/>.
      /// </summary>
      /// <param name="context">The parse tree.</param>
      /// <return>The visitor result.</return>
      Result VisitConditionalAndExpression([NotNull] CriteriaParser.ConditionalAndExpressionContext context);
      /// <summary>
      /// Visit a parse tree produced by <see cref="CriteriaParser.logicalXorExpression"/>.
      /// </summary>
      /// <param name="context">The parse tree.</param>
      /// <return>The visitor result.</return>
      Result VisitLogicalXorExpression([NotNull] CriteriaParser.LogicalXorExpressionContext context);
      /// <summary>
      /// Visit a parse tree produced by <see cref="CriteriaParser.equalityExpression"/>.
      /// </summary>
      /// <param name="context">The parse tree.</param>
      /// <return>The visitor result.</return>
      Result VisitEqualityExpression([NotNull] CriteriaParser.EqualityExpressionContext context);
      /// <summary>
      /// Visit a parse tree produced by <see cref="CriteriaParser.relationalExpression"/>.
      /// </summary>
      /// <param name="context">The parse tree.</param>
      /// <return>The visitor result.</return>
      Result VisitRelationalExpression([NotNull] CriteriaParser.RelationalExpressionContext context);
      /// <summary>
      /// Visit a parse tree produced by <see cref="CriteriaParser.primaryExpr"/>.
      /// </summary>
      /// <param name="context">The parse tree.</param>
      /// <return>The visitor result.</return>
      Result VisitPrimaryExpression([NotNull] CriteriaParser.PrimaryExpressionContext context);
      /// <summary>
      /// Visit a parse tree produced by <see cref="CriteriaParser.trueExpr"/>.
      /// </summary>
      /// <param name="context">The parse tree.</param>
      /// <return>The visitor result.</return>
      Result VisitTrueExpression([NotNull] CriteriaParser.TrueExpressionContext context);
      /// <summary>
      /// Visit a parse tree produced by <see cref="CriteriaParser.unaryExpression"/>.
      /// </summary>
      /// <param name="context">The parse tree.</param>
      /// <return>The visitor result.</return>
      Result VisitUnaryExpression([NotNull] CriteriaParser.UnaryExpressionContext context);
      /// <summary>
      /// Visit a parse tree produced by <see cref="CriteriaParser.methodAccess"/>.
      /// </summary>
      /// <param name="context">The parse tree.</param>
      /// <return>The visitor result.</return>
      Result VisitMethodAccess([NotNull] CriteriaParser.MethodAccessContext context);
      /// <summary>
      /// Visit a parse tree produced by <see cref="CriteriaParser.stringLiteral"/>.
      /// </summary>
      /// <param name="context">The parse tree.</param>
      /// <return>The visitor result.</return>
      Result VisitStringLiteral([NotNull] CriteriaParser.StringLiteralContext context);
      /// <summary>
      /// Visit a parse tree produced by <see cref="CriteriaParser.conditional_expression"/>.
      /// </summary>
      /// <param name="context">The parse tree.</param>
      /// <return>The visitor result.</return>
      Result VisitConditional_expression([NotNull] CriteriaParser.Conditional_expressionContext context);
      /// <summary>
      /// Visit a parse tree produced by <see cref="CriteriaParser.conditional_or_expression"/>.
      /// </summary>
      /// <param name="context">The parse tree.</param>
      /// <return>The visitor result.</return>
      Result VisitConditional_or_expression([NotNull] CriteriaParser.Conditional_or_expressionContext context);
      /// <summary>
      /// Visit a parse tree produced by <see cref="CriteriaParser.conditional_and_expression"/>.
      /// </summary>
      /// <param name="context">The parse tree.</param>
      /// <return>The visitor result.</return>
      Result VisitConditional_and_expression([NotNull] CriteriaParser.Conditional_and_expressionContext context);
      /// <summary>
      /// Visit a parse tree produced by <see cref="CriteriaParser.exclusive_or_expression"/>.
      /// </summary>
      /// <param name="context">The parse tree.</param>
      /// <return>The visitor result.</return>
      Result VisitExclusive_or_expression([NotNull] CriteriaParser.Exclusive_or_expressionContext context);
      /// <summary>
      /// Visit a parse tree produced by <see cref="CriteriaParser.equality_expression"/>.
      /// </summary>
      /// <param name="context">The parse tree.</param>
      /// <return>The visitor result.</return>
      Result VisitEquality_expression([NotNull] CriteriaParser.Equality_expressionContext context);
      /// <summary>
      /// Visit a parse tree produced by <see cref="CriteriaParser.relational_expression"/>.
      /// </summary>
      /// <param name="context">The parse tree.</param>
      /// <return>The visitor result.</return>
      Result VisitRelational_expression([NotNull] CriteriaParser.Relational_expressionContext context);
      /// <summary>
      /// Visit a parse tree produced by <see cref="CriteriaParser.unary_expression"/>.
      /// </summary>
      /// <param name="context">The parse tree.</param>
      /// <return>The visitor result.</return>
      Result VisitUnary_expression([NotNull] CriteriaParser.Unary_expressionContext context);
      /// <summary>
      /// Visit a parse tree produced by <see cref="CriteriaParser.primary_expression"/>.
      /// </summary>
      /// <param name="context">The parse tree.</param>
      /// <return>The visitor result.</return>
      Result VisitPrimary_expression([NotNull] CriteriaParser.Primary_expressionContext context);
      /// <summary>
      /// Visit a parse tree produced by <see cref="CriteriaParser.method_access"/>.
      /// </summary>
      /// <param name="context">The parse tree.</param>
      /// <return>The visitor result.</return>
      Result VisitMethod_access([NotNull] CriteriaParser.Method_accessContext context);
      /// <summary>
      /// Visit a parse tree produced by <see cref="CriteriaParser.method_invocation"/>.
      /// </summary>
      /// <param name="context">The parse tree.</param>
      /// <return>The visitor result.</return>
      Result VisitMethod_invocation([NotNull] CriteriaParser.Method_invocationContext context);
      /// <summary>
      /// Visit a parse tree produced by <see cref="CriteriaParser.argument_list"/>.
      /// </summary>
      /// <param name="context">The parse tree.</param>
      /// <return>The visitor result.</return>
      Result VisitArgument_list([NotNull] CriteriaParser.Argument_listContext context);
      /// <summary>
      /// Visit a parse tree produced by <see cref="CriteriaParser.argument"/>.
      /// </summary>
      /// <param name="context">The parse tree.</param>
      /// <return>The visitor result.</return>
      Result VisitArgument([NotNull] CriteriaParser.ArgumentContext context);
      /// <summary>
      /// Visit a parse tree produced by <see cref="CriteriaParser.string_literal"/>.
      /// </summary>
      /// <param name="context">The parse tree.</param>
      /// <return>The visitor result.</return>
      Result VisitString_literal([NotNull] CriteriaParser.String_literalContext context);
      /// <summary>
      /// Visit a parse tree produced by <see cref="CriteriaParser.variable"/>.
      /// </summary>
      /// <param name="context">The parse tree.</param>
      /// <return>The visitor result.</return>
      Result VisitVariable([NotNull] CriteriaParser.VariableContext context);
      /// <summary>
      /// Visit a parse tree produced by <see cref="CriteriaParser.identifier"/>.
      /// </summary>
      /// <param name="context">The parse tree.</param>
      /// <return>The visitor result.</return>
      Result VisitIdentifier([NotNull] CriteriaParser.IdentifierContext context);
    }
}
