using Antlr4.Runtime;
using Antlr4.Runtime.Tree;
using Cysaren.ServerSentinel.Conditions.Parser;
using Jam.Diagnostics.Logging;
using System;
using System.Globalization;

namespace Cysaren.ServerSentinel.Conditions
{
    /// <summary>
    /// Provides a common base for matching logic.
    /// </summary>
    public abstract class Criterion
    {
        private static readonly ILog cLogger = LogManager.GetLogger<Criterion>();

        // Protected methods (2) 

        /// <summary>
        /// Determines if an object matches the current criterion.
        /// </summary>
        /// <param name="pData">The <see cref="ConditionSensorData"/> to check.</param>
        /// <param name="pVariableCallback">Callback to be used to resolve any variables</param>
        /// <returns><c>true</c> if data matches criterion; <c>false</c> otherwise.</returns>
        protected abstract bool IsMatchInternal(object pData, Func<string, object> pVariableCallback);

        /// <summary>
        /// Resolves any operand kind to a plain value; variables need a callback, and unknown
        /// operand types throw NotSupportedException.
        /// </summary>
        protected static object GetValue(IOperand pOperand, object pData, Func<string, object> pVariableCallback)
        {
            var constantOperand = pOperand as ConstantOperand;
            if (constantOperand != null)
            {
                return constantOperand.Value;
            }
            var propertyOperand = pOperand as PropertyOperand;
            if (propertyOperand != null)
            {
                return propertyOperand.GetValue(pData);
            }
            var variableOperand = pOperand as VariableOperand;
            if (variableOperand != null)
            {
                // Variables resolve only when the caller supplies a callback, as in the sensor
                // path; otherwise matching fails with InvalidOperationException.
                if (pVariableCallback == null)
                {
                    throw new InvalidOperationException(ConditionResources.OnlySensorCriteriaSupportsVariablesMessage);
                }
                return variableOperand.GetValue(pVariableCallback);
            }
            throw new NotSupportedException(String.Format(CultureInfo.CurrentCulture, ConditionResources.NotSupportedOperandTypeMessage, pOperand.GetType()));
        }

        // Public methods (2) 

        /// <summary>
        /// Determines if an object matches the current criterion.
        /// </summary>
        /// <param name="pData">The data to check.</param>
        /// <param name="pVariableCallback">Callback to be used to resolve any variables</param>
        /// <returns><c>true</c> if data matches criterion; <c>false</c> otherwise.</returns>
        public bool IsMatch(object pData, Func<string, object> pVariableCallback = null)
        {
            // Null data is rejected here, so IsMatchInternal implementations may assume a non-null
            // pData.
            if (pData == null)
            {
                throw new ArgumentNullException("pData");
            }
            return IsMatchInternal(pData, pVariableCallback);
        }


        /// <summary>
        /// Parses the specified condition string and returns a condition.
        /// </summary>
        /// <param name="pCriterionString">Condition string to parse.</param>
        /// <returns>The <see cref="Criterion"/> if parsed successfully, <c>null</c> otherwise.</returns>
        /// <exception cref="FormatException">If <paramref name="pCriterionString"/> could not be parsed.</exception>
        public static Criterion Parse(string pCriterionString)
        {
            // A null string yields null rather than an exception; any other unparseable text ends
            // in FormatException.
            if (pCriterionString == null)
            {
                return null;
            }
            var input = new AntlrInputStream(pCriterionString);
            var lexer = new CriteriaLexer(input);
            // The lexer and parser report errors to the shared logger; the listener leaves Result
            // null when the tree could not be turned into a criterion.
            lexer.AddLogger(cLogger);
            var commonTokenStream = new CommonTokenStream(lexer);
            var parser = new CriteriaParser(commonTokenStream)
            {
                BuildParseTree = true
            };
            parser.AddLogger(cLogger);
            // Parsing starts at the conditional_expression rule, which is the root of a whole
            // criterion string.
            var tree = parser.conditional_expression();
            // A syntax error leaves a repaired tree that may not describe the text, so it is not
            // turned into a criterion.
            if (parser.NumberOfSyntaxErrors > 0)
            {
                throw new FormatException();
            }
            // Walk the tree created during the parse, trigger callbacks
            var listener = new CriterionBuilderListener();
            ParseTreeWalker.Default.Walk(listener, tree);
            var criterion = listener.Criterion;
            if (criterion == null)
            {
                throw new FormatException();
            }
            return criterion;
        }
    }
}
