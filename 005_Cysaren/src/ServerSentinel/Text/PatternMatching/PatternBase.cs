/*
 * Base for text patterns: it holds the serialised Active, Pattern and Type values, bases equality
 * and hashing on pattern text and type, and answers IsMatch through the subclass's MatchesAll
 * shortcut or its InternalIsMatch test.
 */
using System;
using System.Runtime.Serialization;
using System.Xml.Serialization;
using Cysaren.ExtensionMethods;

namespace Cysaren.ServerSentinel.Text.PatternMatching
{
	[Serializable]
	[XmlType("Pattern")]
	[DataContract]
	public abstract class PatternBase : IPattern
	{
		[DataMember]
		[XmlAttribute]
		public bool Active
		{
			get
			{
				return this.m_Active;
			}
			set
			{
				this.m_Active = value;
			}
		}

		[DataMember]
		[XmlText]
		public string Pattern
		{
			get
			{
				return this.m_Pattern;
			}
			set
			{
				this.m_Pattern = value;
				// Every assignment, including one made during deserialization, calls the
				// OnPatternChanged hook.
				this.OnPatternChanged();
			}
		}

		[DataMember]
		[XmlAttribute]
		public PatternType Type
		{
			get
			{
				return this.m_Type;
			}
			set
			{
				this.m_Type = value;
			}
		}

		public abstract bool MatchesAll { get; }

		protected abstract bool InternalIsMatch(string pInput);

		protected PatternBase()
		{
			this.Active = true;
			this.Type = PatternType.Include;
		}

		protected bool Equals(PatternBase pOther)
		{
			// Active is left out, so patterns that differ only in Active are equal; GetHashCode
			// uses the same two fields.
			return string.Equals(this.m_Pattern, pOther.m_Pattern) && this.Type == pOther.Type;
		}

		public override bool Equals(object pObj)
		{
			// The exact runtime types must match, so instances of different subclasses never
			// compare equal.
			return pObj != null && (this == pObj || (!(pObj.GetType() != base.GetType()) && this.Equals((PatternBase)pObj)));
		}

		public override int GetHashCode()
		{
			return ((this.m_Pattern != null) ? this.m_Pattern.GetHashCode() : 0) * 397 ^ (int)this.Type;
		}

		public bool IsMatch(string pInput)
		{
			// Null or empty input throws even for a match-all pattern; Active is not consulted
			// here.
			if (pInput.IsNullOrEmpty())
			{
				throw new ArgumentNullException("pInput");
			}
			return this.MatchesAll || this.InternalIsMatch(pInput);
		}

		protected virtual void OnPatternChanged()
		{
		}

		private string m_Pattern;

		private bool m_Active;

		private PatternType m_Type;
	}
}
