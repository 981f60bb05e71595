using System;
using Antlr4.Runtime;
using Antlr4.Runtime.Misc;
using DFA = Antlr4.Runtime.Dfa.DFA;
using Antlr4.Runtime.Tree;
using IToken = Antlr4.Runtime.IToken;

namespace Cysaren.ServerSentinel {
/// <summary>
/// This class provides an empty implementation of <see cref="ICriteriaParserListener"/>,
/// which can be extended to create a listener which only needs to handle a subset
/// of the available methods.
/// </summary>
[System.CodeDom.Compiler.GeneratedCode("ANTLR", "4.6.5-beta002")]
[System.CLSCompliant(false)]
public class CriteriaParserBaseListener : ICriteriaParserListener {
	/// <summary>
	/// Enter a parse tree produced by the <c>conditionalOrExpression</c>
	/// labeled alternative in <see cref="CriteriaParser.expression"/>.
	/// <para>The default implementation does nothing.</para>
	/// </summary>
	/// <param name="context">The parse tree.</param>
	public virtual void EnterConditionalOrExpression([NotNull] CriteriaParser.ConditionalOrExpressionContext context) { }
	/// <summary>
	/// Exit a parse tree produced by the <c>conditionalOrExpression</c>
	/// labeled alternative in <see cref="CriteriaParser.expression"/>.
	/// <para>The default implementation does nothing.</para>
	/// </summary>
	/// <param name="context">The parse tree.</param>
	public virtual void ExitConditionalOrExpression([NotNull] CriteriaParser.ConditionalOrExpressionContext context) { }
	/// <summary>
	/// Enter a parse tree produced by the <c>conditionalAndExpression</c>
	/// labeled alternative in <see cref="CriteriaParser.expression"/>.
	/// <para>The default implementation does nothing.</para>
	/// </summary>
	/// <param name="context">The parse tree.</param>
	public virtual void EnterConditionalAndExpression([NotNull] CriteriaParser.ConditionalAndExpressionContext context) { }
	/// <summary>
	/// Exit a parse tree produced by the <c>conditionalAndExpression</c>
	/// labeled alternative in <see cref="CriteriaParser.expression"/>.
	/// <para>The default implementation does nothing.</para>
	/// </summary>
	/// <param name="context">The parse tree.</param>
	public virtual void ExitConditionalAndExpression([NotNull] CriteriaParser.ConditionalAndExpressionContext context) { }
	/// <summary>
	/// Enter a parse tree produced by the <c>logicalXorExpression</c>
	/// labeled alternative in <see cref="CriteriaParser.expression"/>.
	/// <para>The default implementation does nothing.</para>
	/// </summary>
	/// <param name="context">The parse tree.</param>
	public virtual void EnterLogicalXorExpression([NotNull] CriteriaParser.LogicalXorExpressionContext context) { }
	/// <summary>
	/// Exit a parse tree produced by the <c>logicalXorExpression</c>
	/// labeled alternative in <see cref="CriteriaParser.expression"/>.
	/// <para>The default implementation does nothing.</para>
	/// </summary>
	/// <param name="context">The parse tree.</param>
	public virtual void ExitLogicalXorExpression([NotNull] CriteriaParser.LogicalXorExpressionContext context) { }
	/// <summary>
	/// Enter a parse tree produced by the <c>equalityExpression</c>
	/// labeled alternative in <see cref="CriteriaParser.expression"/>.
	/// <para>The default implementation does nothing.</para>
	/// </summary>
	/// <param name="context">The parse tree.</param>
	public virtual void EnterEqualityExpression([NotNull] CriteriaParser.EqualityExpressionContext context) { }
	/// <summary>
	/// Exit a parse tree produced by the <c>equalityExpression</c>
	/// labeled alternative in <see cref="CriteriaParser.expression"/>.
	/// <para>The default implementation does nothing.</para>
	/// </summary>
	/// <param name="context">The parse tree.</param>
	public virtual void ExitEqualityExpression([NotNull] CriteriaParser.EqualityExpressionContext context) { }
	/// <summary>
	/// Enter a parse tree produced by the <c>relationalExpression</c>
	/// labeled alternative in <see cref="CriteriaParser.expression"/>.
	/// <para>The default implementation does nothing.</para>
	/// </summary>
	/// <param name="context">The parse tree.</param>
	public virtual void EnterRelationalExpression([NotNull] CriteriaParser.RelationalExpressionContext context) { }
	/// <summary>
	/// Exit a parse tree produced by the <c>relationalExpression</c>
	/// labeled alternative in <see cref="CriteriaParser.expression"/>.
	/// <para>The default implementation does nothing.</para>
	/// </summary>
	/// <param name="context">The parse tree.</param>
	public virtual void ExitRelationalExpression([NotNull] CriteriaParser.RelationalExpressionContext context) { }
	/// <summary>
	/// Enter a parse tree produced by the <c>primaryExpression</c>
	/// labeled alternative in <see cref="CriteriaParser.expression"/>.
	/// <para>The default implementation does nothing.</para>
	/// </summary>
	/// <param name="context">The parse tree.</param>
	public virtual void EnterPrimaryExpression([NotNull] CriteriaParser.PrimaryExpressionContext context) { }
	/// <summary>
	/// Exit a parse tree produced by the <c>primaryExpression</c>
	/// labeled alternative in <see cref="CriteriaParser.expression"/>.
	/// <para>The default implementation does nothing.</para>
	/// </summary>
	/// <param name="context">The parse tree.</param>
	public virtual void ExitPrimaryExpression([NotNull] CriteriaParser.PrimaryExpressionContext context) { }
	/// <summary>
	/// Enter a parse tree produced by the <c>trueExpression</c>
	/// labeled alternative in <see cref="CriteriaParser.expression"/>.
	/// <para>The default implementation does nothing.</para>
	/// </summary>
	/// <param name="context">The parse tree.</param>
	public virtual void EnterTrueExpression([NotNull] CriteriaParser.TrueExpressionContext context) { }
	/// <summary>
	/// Exit a parse tree produced by the <c>trueExpression</c>
	/// labeled alternative in <see cref="CriteriaParser.expression"/>.
	/// <para>The default implementation does nothing.</para>
	/// </summary>
	/// <param name="context">The parse tree.</param>
	public virtual void ExitTrueExpression([NotNull] CriteriaParser.TrueExpressionContext context) { }
	/// <summary>
	/// Enter a parse tree produced by the <c>unaryExpression</c>
	/// labeled alternative in <see cref="CriteriaParser.unary_expression"/>.
	/// <para>The default implementation does nothing.</para>
	/// </summary>
	/// <param name="context">The parse tree.</param>
	public virtual void EnterUnaryExpression([NotNull] CriteriaParser.UnaryExpressionContext context) { }
	/// <summary>
	/// Exit a parse tree produced by the <c>unaryExpression</c>
	/// labeled alternative in <see cref="CriteriaParser.unary_expression"/>.
	/// <para>The default implementation does nothing.</para>
	/// </summary>
	/// <param name="context">The parse tree.</param>
	public virtual void ExitUnaryExpression([NotNull] CriteriaParser.UnaryExpressionContext context) { }
	/// <summary>
	/// Enter a parse tree produced by the <c>methodAccess</c>
	/// labeled alternative in <see cref="CriteriaParser.primary_expression"/>.
	/// <para>The default implementation does nothing.</para>
	/// </summary>
	/// <param name="context">The parse tree.</param>
	public virtual void EnterMethodAccess([NotNull] CriteriaParser.MethodAccessContext context) { }
	/// <summary>
	/// Exit a parse tree produced by the <c>methodAccess</c>
	/// labeled alternative in <see cref="CriteriaParser.primary_expression"/>.
	/// <para>The default implementation does nothing.</para>
	/// </summary>
	/// <param name="context">The parse tree.</param>
	public virtual void ExitMethodAccess([NotNull] CriteriaParser.MethodAccessContext context) { }
	/// <summary>
	/// Enter a parse tree produced by the <c>stringLiteral</c>
	/// labeled alternative in <see cref="CriteriaParser.primary_expression"/>.
	/// <para>The default implementation does nothing.</para>
	/// </summary>
	/// <param name="context">The parse tree.</param>
	public virtual void EnterStringLiteral([NotNull] CriteriaParser.StringLiteralContext context) { }
	/// <summary>
	/// Exit a parse tree produced by the <c>stringLiteral</c>
	/// labeled alternative in <see cref="CriteriaParser.primary_expression"/>.
	/// <para>The default implementation does nothing.</para>
	/// </summary>
	/// <param name="context">The parse tree.</param>
	public virtual void ExitStringLiteral([NotNull] CriteriaParser.StringLiteralContext context) { }
	/// <summary>
	/// Enter a parse tree produced by <see cref="CriteriaParser.conditional_expression"/>.
	/// <para>The default implementation does nothing.</para>
	/// </summary>
	/// <param name="context">The parse tree.</param>
	public virtual void EnterConditional_expression([NotNull] CriteriaParser.Conditional_expressionContext context) { }
	/// <summary>
	/// Exit a parse tree produced by <see cref="CriteriaParser.conditional_expression"/>.
	/// <para>The default implementation does nothing.</para>
	/// </summary>
	/// <param name="context">The parse tree.</param>
	public virtual void ExitConditional_expression([NotNull] CriteriaParser.Conditional_expressionContext context) { }
	/// <summary>
	/// Enter a parse tree produced by <see cref="CriteriaParser.conditional_or_expression"/>.
	/// <para>The default implementation does nothing.</para>
	/// </summary>
	/// <param name="context">The parse tree.</param>
	public virtual void EnterConditional_or_expression([NotNull] CriteriaParser.Conditional_or_expressionContext context) { }
	/// <summary>
	/// Exit a parse tree produced by <see cref="CriteriaParser.conditional_or_expression"/>.
	/// <para>The default implementation does nothing.</para>
	/// </summary>
	/// <param name="context">The parse tree.</param>
	public virtual void ExitConditional_or_expression([NotNull] CriteriaParser.Conditional_or_expressionContext context) { }
	/// <summary>
	/// Enter a parse tree produced by <see cref="CriteriaParser.conditional_and_expression"/>.
	/// <para>The default implementation does nothing.</para>
	/// </summary>
	/// <param name="context">The parse tree.</param>
	public virtual void EnterConditional_and_expression([NotNull] CriteriaParser.Conditional_and_expressionContext context) { }
	/// <summary>
	/// Exit a parse tree produced by <see cref="CriteriaParser.conditional_and_expression"/>.
	/// <para>The default implementation does nothing.</para>
	/// </summary>
	/// <param name="context">The parse tree.</param>
	public virtual void ExitConditional_and_expression([NotNull] CriteriaParser.Conditional_and_expressionContext context) { }
	/// <summary>
	/// Enter a parse tree produced by <see cref="CriteriaParser.exclusive_or_expression"/>.
	/// <para>The default implementation does nothing.</para>
	/// </summary>
	/// <param name="context">The parse tree.</param>
	public virtual void EnterExclusive_or_expression([NotNull] CriteriaParser.Exclusive_or_expressionContext context) { }
	/// <summary>
	/// Exit a parse tree produced by <see cref="CriteriaParser.exclusive_or_expression"/>.
	/// <para>The default implementation does nothing.</para>
	/// </summary>
	/// <param name="context">The parse tree.</param>
	public virtual void ExitExclusive_or_expression([NotNull] CriteriaParser.Exclusive_or_expressionContext context) { }
	/// <summary>
	/// Enter a parse tree produced by <see cref="CriteriaParser.equality_expression"/>.
	/// <para>The default implementation does nothing.</para>
	/// </summary>
	/// <param name="context">The parse tree.</param>
	public virtual void EnterEquality_expression([NotNull] CriteriaParser.Equality_expressionContext context) { }
	/// <summary>
	/// Exit a parse tree produced by <see cref="CriteriaParser.equality_expression"/>.
	/// <para>The default implementation does nothing.</para>
	/// </summary>
	/// <param name="context">The parse tree.</param>
	public virtual void ExitEquality_expression([NotNull] CriteriaParser.Equality_expressionContext context) { }
	/// <summary>
	/// Enter a parse tree produced by <see cref="CriteriaParser.relational_expression"/>.
	/// <para>The default implementation does nothing.</para>
	/// </summary>
	/// <param name="context">The parse tree.</param>
	public virtual void EnterRelational_expression([NotNull] CriteriaParser.Relational_expressionContext context) { }
	/// <summary>
	/// Exit a parse tree produced by <see cref="CriteriaParser.relational_expression"/>.
	/// <para>The default implementation does nothing.</para>
	/// </summary>
	/// <param name="context">The parse tree.</param>
	public virtual void ExitRelational_expression([NotNull] CriteriaParser.Relational_expressionContext context) { }
	/// <summary>
	/// Enter a parse tree produced by <see cref="CriteriaParser.unary_expression"/>.
	/// <para>The default implementation does nothing.</para>
	/// </summary>
	/// <param name="context">The parse tree.</param>
	public virtual void EnterUnary_expression([NotNull] CriteriaParser.Unary_expressionContext context) { }
	/// <summary>
	/// Exit a parse tree produced by <see cref="CriteriaParser.unary_expression"/>.
	/// <para>The default implementation does nothing.</para>
	/// </summary>
	/// <param name="context">The parse tree.</param>
	public virtual void ExitUnary_expression([NotNull] CriteriaParser.Unary_expressionContext context) { }
	/// <summary>
	/// Enter a parse tree produced by <see cref="CriteriaParser.primary_expression"/>.
	/// <para>The default implementation does nothing.</para>
	/// </summary>
	/// <param name="context">The parse tree.</param>
	public virtual void EnterPrimary_expression([NotNull] CriteriaParser.Primary_expressionContext context) { }
	/// <summary>
	/// Exit a parse tree produced by <see cref="CriteriaParser.primary_expression"/>.
	/// <para>The default implementation does nothing.</para>
	/// </summary>
	/// <param name="context">The parse tree.</param>
	public virtual void ExitPrimary_expression([NotNull] CriteriaParser.Primary_expressionContext context) { }
	/// <summary>
	/// Enter a parse tree produced by <see cref="CriteriaParser.method_access"/>.
	/// <para>The default implementation does nothing.</para>
	/// </summary>
	/// <param name="context">The parse tree.</param>
	public virtual void EnterMethod_access([NotNull] CriteriaParser.Method_accessContext context) { }
	/// <summary>
	/// Exit a parse tree produced by <see cref="CriteriaParser.method_access"/>.
	/// <para>The default implementation does nothing.</para>
	/// </summary>
	/// <param name="context">The parse tree.</param>
	public virtual void ExitMethod_access([NotNull] CriteriaParser.Method_accessContext context) { }
	/// <summary>
	/// Enter a parse tree produced by <see cref="CriteriaParser.method_invocation"/>.
	/// <para>The default implementation does nothing.</para>
	/// </summary>
	/// <param name="context">The parse tree.</param>
	public virtual void EnterMethod_invocation([NotNull] CriteriaParser.Method_invocationContext context) { }
	/// <summary>
	/// Exit a parse tree produced by <see cref="CriteriaParser.method_invocation"/>.
	/// <para>The default implementation does nothing.</para>
	/// </summary>
	/// <param name="context">The parse tree.</param>
	public virtual void ExitMethod_invocation([NotNull] CriteriaParser.Method_invocationContext context) { }
	/// <summary>
	/// Enter a parse tree produced by <see cref="CriteriaParser.argument_list"/>.
	/// <para>The default implementation does nothing.</para>
	/// </summary>
	/// <param name="context">The parse tree.</param>
	public virtual void EnterArgument_list([NotNull] CriteriaParser.Argument_listContext context) { }
	/// <summary>
	/// Exit a parse tree produced by <see cref="CriteriaParser.argument_list"/>.
	/// <para>The default implementation does nothing.</para>
	/// </summary>
	/// <param name="context">The parse tree.</param>
	public virtual void ExitArgument_list([NotNull] CriteriaParser.Argument_listContext context) { }
	/// <summary>
	/// Enter a parse tree produced by <see cref="CriteriaParser.argument"/>.
	/// <para>The default implementation does nothing.</para>
	/// </summary>
	/// <param name="context">The parse tree.</param>
	public virtual void EnterArgument([NotNull] CriteriaParser.ArgumentContext context) { }
	/// <summary>
	/// Exit a parse tree produced by <see cref="CriteriaParser.argument"/>.
	/// <para>The default implementation does nothing.</para>
	/// </summary>
	/// <param name="context">The parse tree.</param>
	public virtual void ExitArgument([NotNull] CriteriaParser.ArgumentContext context) { }
	/// <summary>
	/// Enter a parse tree produced by <see cref="CriteriaParser.string_literal"/>.
	/// <para>The default implementation does nothing.</para>
	/// </summary>
	/// <param name="context">The parse tree.</param>
	public virtual void EnterString_literal([NotNull] CriteriaParser.String_literalContext context) { }
	/// <summary>
	/// Exit a parse tree produced by <see cref="CriteriaParser.string_literal"/>.
	/// <para>The default implementation does nothing.</para>
	/// </summary>
	/// <param name="context">The parse tree.</param>
	public virtual void ExitString_literal([NotNull] CriteriaParser.String_literalContext context) { }
	/// <summary>
	/// Enter a parse tree produced by <see cref="CriteriaParser.variable"/>.
	/// <para>The default implementation does nothing.</para>
	/// </summary>
	/// <param name="context">The parse tree.</param>
	public virtual void EnterVariable([NotNull] CriteriaParser.VariableContext context) { }
	/// <summary>
	/// Exit a parse tree produced by <see cref="CriteriaParser.variable"/>.
	/// <para>The default implementation does nothing.</para>
	/// </summary>
	/// <param name="context">The parse tree.</param>
	public virtual void ExitVariable([NotNull] CriteriaParser.VariableContext context) { }
	/// <summary>
	/// Enter a parse tree produced by <see cref="CriteriaParser.identifier"/>.
	/// <para>The default implementation does nothing.</para>
	/// </summary>
	/// <param name="context">The parse tree.</param>
	public virtual void EnterIdentifier([NotNull] CriteriaParser.IdentifierContext context) { }
	/// <summary>
	/// Exit a parse tree produced by <see cref="CriteriaParser.identifier"/>.
	/// <para>The default implementation does nothing.</para>
	/// </summary>
	/// <param name="context">The parse tree.</param>
	public virtual void ExitIdentifier([NotNull] CriteriaParser.IdentifierContext context) { }

	/// <summary>
	/// The default implementation does nothing.
	/// </summary>
	/// <inheritdoc/>
	public virtual void EnterEveryRule([NotNull] ParserRuleContext context) { }
	/// <summary>
	/// The default implementation does nothing.
	/// </summary>
	/// <inheritdoc/>
	public virtual void ExitEveryRule([NotNull] ParserRuleContext context) { }

	/// <summary>
	/// The default implementation does nothing.
	/// </summary>
	/// <inheritdoc/>
	public virtual void VisitTerminal([NotNull] ITerminalNode node) { }
	/// <summary>
	/// The default implementation does nothing.
	/// </summary>
	/// <inheritdoc/>
	public virtual void VisitErrorNode([NotNull] IErrorNode node) { }
}
}
