/*
 * Maps a Criterion to one NHibernate string column named "Text" of length 1024, storing its
 * ToString output and rebuilding it with Criterion.Parse. Loading, saving and copying all rely on
 * that text round trip.
 */
using Cysaren.ExtensionMethods;
using NHibernate.Type;
using System.Collections.Generic;

namespace Cysaren.ServerSentinel.Conditions
{
	[System.Serializable]
	public class CriterionUserType : UserTypeBase<Criterion>
	{
		public override bool IsMutable => true;

		public CriterionUserType()
		{
			RegisterProperty("Text", TypeFactory.GetStringType(1024));
		}

		protected override Criterion CreateInstance(IDictionary<string, object> pPropertyValues)
		{
			// An empty set of column values loads as a null criterion.
			if (pPropertyValues.IsEmpty())
			{
				return null;
			}

			string lText = (string)pPropertyValues["Text"];
			return Criterion.Parse(lText);
		}

		public override Criterion DeepCopy(Criterion pCriterion)
		{
			// The copy is a fresh object parsed from the text, so the original and the copy share
			// no state.
			return pCriterion != null ? Criterion.Parse(pCriterion.ToString()) : null;
		}

		protected override IDictionary<string, object> GetValues(Criterion pCriterion)
		{
			var lDict = new Dictionary<string, object>() { { "Text", pCriterion != null ? pCriterion.ToString() : (string)null } };
			return lDict;
		}
	}
}
