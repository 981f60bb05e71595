/*
 * Builds a Criterion tree from a parse of the criteria grammar by reacting to rule exits, which a
 * tree walk delivers children first. Leaf rules push operands (property names, variables, string
 * constants) onto one stack. Comparison, function and true rules pop operands and push criteria
 * onto a second stack. Unary and And/Or/Xor rules pop criteria and push the combined node, so
 * after a complete walk a single criterion is expected to remain for the Criterion property.
 */
using System.Collections.Generic;
using System.Linq;

using Cysaren.ServerSentinel;
using Cysaren.ServerSentinel.Conditions;


namespace Cysaren.ServerSentinel.Conditions.Parser
{
    /// <summary>
    /// A listener that constructs a criterion as the
    /// grammar is being parsed
    /// </summary>
    internal class CriterionBuilderListener
      :
      CriteriaParserBaseListener
    {
        #region Private data member

        /// <summary>
        /// Operands waiting for a comparison or function rule to consume them.
        /// </summary>
        private readonly Stack<IOperand> mOperands = new Stack<IOperand>();
        private readonly Stack<Criterion> mCriteria = new Stack<Criterion>();
        #endregion

        #region Public properties

        public Criterion Criterion
        {
            get
            {
                // Returns null when nothing was built. SingleOrDefault throws
                // InvalidOperationException if more than one criterion is left.
                return mCriteria.SingleOrDefault();
            }
        }
        #endregion

        #region Private methods

        private void BuildBinaryCriterion(string pOperator)
        {
            // The right operand was pushed last, so it is popped first. The left one must be a
            // property, so a constant or variable on the left fails the cast with
            // InvalidCastException.
            IOperand vRightOperand = mOperands.Pop();
            PropertyOperand vLeftOperand = (PropertyOperand)mOperands.Pop();
            Cysaren.ServerSentinel.Conditions.BinaryOperator vOperator = EqualityOperator.Parse(pOperator);

            var vCriterion = new BinaryCriterion(
              vLeftOperand,
              vOperator,
              vRightOperand
            );

            mCriteria.Push(vCriterion);
        }

        private void BuildConditionalCriterion(
          Cysaren.ServerSentinel.Conditions.ConditionalOperator pConditionalOperator,
          int pClauseCount
        )
        {
            var vClauseCount = 0;
            var vClauses = new List<Criterion>();

            // Each popped clause is inserted at the front, so the list keeps source order. For a
            // && b && c, c is popped first but ends up last.
            while(vClauseCount < pClauseCount)
            {
                vClauses.Insert(0, mCriteria.Pop());
                vClauseCount++;
            }

            var vConditionCriterion = new ConditionalCriterion(
              pConditionalOperator,
              vClauses
            );

            mCriteria.Push(vConditionCriterion);
        }

        private void BuildFunctionCriterion(string pFunction, int pArgumentCount)
        {
            var vArgumentCount = pArgumentCount;
            var vRightOperand = default(IOperand);

            // With two arguments the second is on top of the stack; with one, the right operand
            // stays null.
            if(vArgumentCount == 2)
            {
                vRightOperand = mOperands.Pop();
            }

            var vLeftOperand = (PropertyOperand)mOperands.Pop();
            // Enum.Parse here is case-sensitive and throws ArgumentException for a name that is
            // not a Function member.
            var vFunction = (Function)System.Enum.Parse(typeof(Function), pFunction);

            var vCriterion = new FunctionCriterion(
              vLeftOperand,
              vFunction,
              vRightOperand
            );

            mCriteria.Push(vCriterion);
        }

        private void BuildTrueCriterion()
        {
            var vCriterion = new TrueCriterion();
            mCriteria.Push(vCriterion);
        }

        private void BuildUnaryCriterion(string pOperator)
        {
            // Takes its operand from the criteria stack, leaving the operand stack untouched.
            Criterion vRightOperand = mCriteria.Pop();
            Cysaren.ServerSentinel.Conditions.UnaryOperator vOperator = LogicalOperator.Parse(pOperator);
            var vUnaryCriterion = new UnaryCriterion(vOperator, vRightOperand);

            mCriteria.Push(vUnaryCriterion);
        }
        #endregion

        #region Public overriden methods

        public override void ExitConditionalAndExpression(CriteriaParser.ConditionalAndExpressionContext pContext)
        {
            base.ExitConditionalAndExpression(pContext);

            // Fewer than three children means a single clause passes through unchanged. Children
            // alternate clause and operator, so ChildCount / 2 + 1 counts the clauses: a && b && c
            // has 5 children, giving 5 / 2 + 1 = 3.
            if(pContext.ChildCount >= 3)
            {
                BuildConditionalCriterion(
                  Cysaren.ServerSentinel.Conditions.ConditionalOperator.And,
                  pContext.ChildCount / 2 + 1
                );
            }
        }

        public override void ExitConditionalOrExpression(CriteriaParser.ConditionalOrExpressionContext pContext)
        {
            base.ExitConditionalOrExpression(pContext);

            if(pContext.ChildCount >= 3)
            {
                BuildConditionalCriterion(
                  Cysaren.ServerSentinel.Conditions.ConditionalOperator.Or,
                  pContext.ChildCount / 2 + 1
                );
            }
        }

        public override void ExitLogicalXorExpression(CriteriaParser.LogicalXorExpressionContext pContext)
        {
            base.ExitLogicalXorExpression(pContext);

            if(pContext.ChildCount >= 3)
            {
                BuildConditionalCriterion(
                  Cysaren.ServerSentinel.Conditions.ConditionalOperator.Xor,
                  pContext.ChildCount / 2 + 1
                );
            }
        }

        public override void ExitEqualityExpression(CriteriaParser.EqualityExpressionContext pContext)
        {
            base.ExitEqualityExpression(pContext);

            // Only the left, operator, right form builds a comparison. A single child leaves
            // whatever its subrule pushed in place.
            if(pContext.ChildCount == 3)
            {
                BuildBinaryCriterion(pContext.Operator.Text);
            }
        }

        public override void ExitIdentifier(CriteriaParser.IdentifierContext pContext)
        {
            base.ExitIdentifier(pContext);
            mOperands.Push(new PropertyOperand(pContext.Identifier.Text));
        }

        public override void ExitMethodAccess(CriteriaParser.MethodAccessContext pContext)
        {
            base.ExitMethodAccess(pContext);
            int vArgCount = pContext.MethodInvocation.Arguments.argument().Length;

            // Calls with zero or more than two arguments build nothing, and any operands they
            // pushed stay on the stack.
            if((vArgCount == 1) || (vArgCount == 2))
            {
                BuildFunctionCriterion(pContext.Function.Text, vArgCount);
            }
        }

        public override void ExitRelationalExpression(CriteriaParser.RelationalExpressionContext pContext)
        {
            base.ExitRelationalExpression(pContext);

            if(pContext.ChildCount == 3)
            {
                BuildBinaryCriterion(pContext.Operator.Text);
            }
        }

        public override void ExitStringLiteral(CriteriaParser.StringLiteralContext pContext)
        {
            base.ExitStringLiteral(pContext);
            // Strips the first and last characters, which are the quotes, then collapses doubled
            // quotes. The token 'it''s' becomes it's.
            string vValue = pContext.RegularString.Text.Substring(1, pContext.RegularString.Text.Length - 2);
            vValue = vValue.Replace("\"\"", "\"");
            vValue = vValue.Replace("''", "'");
            mOperands.Push(new ConstantOperand(vValue));
        }

        public override void ExitTrueExpression(CriteriaParser.TrueExpressionContext pContext)
        {
            base.ExitTrueExpression(pContext);
            BuildTrueCriterion();
        }

        public override void ExitUnaryExpression(CriteriaParser.UnaryExpressionContext pContext)
        {
            base.ExitUnaryExpression(pContext);

            // Two children means an operator applied to one operand, while a single child passes
            // through.
            if(pContext.ChildCount == 2)
            {
                BuildUnaryCriterion(pContext.Operator.Text);
            }
        }

        public override void ExitVariable(CriteriaParser.VariableContext pContext)
        {
            base.ExitVariable(pContext);
            // Pushed like an identifier but as a VariableOperand, so it can only stand on the
            // right of a comparison or as a function's second argument.
            mOperands.Push(new VariableOperand(pContext.Identifier.Text));
        }
        #endregion
    }
}
