using System;
using System.Runtime.Serialization;
using Jam.Shell;

namespace Cysaren.ServerSentinel.Text.PatternMatching
{
	[DataContract]
	public class WildcardPattern : PatternBase
	{
		#region Properties

		/// <summary>
		/// Only a lone "*" counts as match-all; forms such as "**" still go through MatchPattern.
		/// </summary>
		const string PATTERN_MATCHES_ALL = "*";

		/// <summary>
		/// m_MatchesAll is a data member, so it is kept across serialization instead of being
		/// worked out again from Pattern.
		/// </summary>
		[DataMember]
		bool m_MatchesAll;

		/// <summary>
		///   Gets a value indicating whether this pattern matches all.
		/// </summary>
		/// <value>
		///   <c>true</c> if this instance matches all; otherwise, <c>false</c>.
		/// </value>
		public override bool MatchesAll => m_MatchesAll;

		#endregion

		/// <summary>
		///   Implements pattern matching logic.
		/// </summary>
		/// <param name="pInput"> The input. </param>
		/// <returns>
		///   True if input matches pattern.
		/// </returns>
		protected override bool InternalIsMatch(string pInput)
		{
			return ShellBrowser.MatchPattern(pInput, Pattern);
		}

		/// <summary>
		///   Called from the property Pattern.
		/// </summary>
		protected override void OnPatternChanged()
		{
			m_MatchesAll = PATTERN_MATCHES_ALL.Equals(Pattern, StringComparison.OrdinalIgnoreCase);
		}
	}
}
