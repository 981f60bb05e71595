/*
 * Reports failures of condition evaluation in one of two forms: a single condition with the error
 * that caused it, or an aggregate holding a list of such exceptions. Message and ToLocalizedString
 * each check which form is present and build their text from it. Serialization writes and reads
 * the condition and the child list under matching keys.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Globalization;
using System.Text;
using System.Runtime.Serialization;
using Cysaren.ServerSentinel.Properties;

namespace Cysaren.ServerSentinel.Conditions
{
	// Resources in this namespace is the Properties.Resources class, not the namespace Cysaren.ServerSentinel.Resources.
	using Resources = Cysaren.ServerSentinel.Properties.Resources;

	[Serializable]
	public class ConditionEvaluationException : Exception
	{
		public Condition Condition
		{
			get
			{
				return this._condition;
			}
		}

		public override string Message
		{
			get
			{
                // In the aggregate form, each child's Message is followed by a line break, so two
                // children give "a", break, "b", break. An empty list falls through to the base
                // message.
                if ((this._exceptions != null) && (this._exceptions.Any<ConditionEvaluationException>()))
                {
                    string fullMessage = String.Empty;

                    foreach (ConditionEvaluationException exception in _exceptions)
                    {
                        fullMessage += exception.Message;
                        fullMessage += Environment.NewLine;
                    }

                    return fullMessage;
                }
                else
                {
                    return base.Message;
                }
			}
		}

		/// <summary>
		/// Both arguments are required. The base message is a fixed key string, and
		/// ToLocalizedString gives the formatted text.
		/// </summary>
		public ConditionEvaluationException(Condition pCondition, Exception pInnerException)
			: base("condition-evaluation-exception", pInnerException)
		{
			if (pCondition == null)
			{
				throw new ArgumentNullException("pCondition");
			}

			if (pInnerException == null)
			{
				throw new ArgumentNullException("pInnerException");
			}

			this._condition = pCondition;
			this._exceptions = null;
		}

		/// <summary>
		/// In the aggregate form Condition stays null. ToLocalizedString tests that to choose the
		/// list path, and Message tests the list itself.
		/// </summary>
		public ConditionEvaluationException(List<ConditionEvaluationException> pExceptions)
		{
			this._condition = null;
			this._exceptions = pExceptions;
		}

        public ConditionEvaluationException()
            : base()
        {
        }

        public ConditionEvaluationException(String pMessage)
            : base(pMessage)
        {
        }

        public ConditionEvaluationException(String pMessage, Exception pException)
            : base(pMessage, pException)
        {
        }

		protected ConditionEvaluationException(SerializationInfo pInfo, StreamingContext pContext)
			: base(pInfo, pContext)
		{
			if (pInfo == null)
			{
				return;
			}

			// These keys must match the ones written in GetObjectData. The as casts leave a field
			// null when the stored value has another type.
			this._condition = pInfo.GetValue("pCondition", typeof(Condition)) as Condition;
			this._exceptions = pInfo.GetValue("pExceptions", typeof(IList<ConditionEvaluationException>)) as IList<ConditionEvaluationException>;
		}

		public override void GetObjectData(SerializationInfo pInfo, StreamingContext pContext)
		{
			base.GetObjectData(pInfo, pContext);
			pInfo.AddValue("pCondition", this.Condition);
			pInfo.AddValue("pExceptions", this._exceptions);
		}

		public string ToLocalizedString()
		{
			if (this.Condition != null)
			{
				// The placeholders receive, in order, the condition's name, its id and the inner
				// exception's message.
				return String.Format(CultureInfo.CurrentCulture, Resources.ConditionEvaluationFailedConditionMessage, this.Condition.Name, this.Condition.Id, this.InnerException.Message);
			}
			else
			{
				StringBuilder message = new StringBuilder();

				// Each child is prefixed with the failure text and rendered recursively. Breaks go
				// only between entries, so three children give no trailing break.
				for (int i = 0; i < this._exceptions.Count; i++)
				{
					if (i > 0)
                    {
						message.Append(Environment.NewLine);
					}

					message.Append(Resources.ConditionEvaluationFailedMessage);
					message.Append(this._exceptions[i].ToLocalizedString());
				}

				return message.ToString();
			}
		}

		[NonSerialized]
		private readonly Condition _condition;
		/// <summary>
		/// Holds the child exceptions of the aggregate form; it is null in the single-condition
		/// form.
		/// </summary>
		private readonly IList<ConditionEvaluationException> _exceptions;
	}
}
