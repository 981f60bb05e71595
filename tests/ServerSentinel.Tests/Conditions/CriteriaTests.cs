using System;
using Cysaren.ServerSentinel.Conditions;
using Xunit;

namespace ServerSentinel.Tests.Conditions
{
	/// <summary>
	/// The criteria language of the conditions (C3): what a criterion prints, Criterion.Parse reads back.
	/// </summary>
	public class CriteriaTests
	{
		public class Data
		{
			public string Name { get; set; }
			public int Load { get; set; }
			public DateTime Changed { get; set; }
			public string Empty { get; set; }
		}

		/// <summary>
		/// Both checks must hold: the parsed criterion equals the original, and it prints the same
		/// text again, so printing is stable across one round trip.
		/// </summary>
		private static void AssertRoundTrip(Criterion pCriterion)
		{
			string lText = pCriterion.ToString();
			Criterion lParsed = Criterion.Parse(lText);
			Assert.Equal(pCriterion, lParsed);
			Assert.Equal(lText, lParsed.ToString());
		}

		[Fact]
		public void C3_EveryCriterionKindPrintsAndParsesBack()
		{
			var lName = new PropertyOperand("Name");
			var lLoad = new PropertyOperand("Load");
			var lGreater = new BinaryCriterion(lLoad, BinaryOperator.GreaterThan, new ConstantOperand("5"));
			// The constant holds quotes, brackets, braces and the word "And", so its quoting must
			// keep them from being read back as a property, variable, group or connective.
			var lContains = new FunctionCriterion(lName, Function.Contains, new ConstantOperand("a \"quoted\" And [x] {y}"));
			var lVariable = new BinaryCriterion(lName, BinaryOperator.Inequality, new VariableOperand("LastValue"));
			foreach (Function lFunction in new[] { Function.EndsWith, Function.Like, Function.StartsWith, Function.IsOlder, Function.IsYounger })
				AssertRoundTrip(new FunctionCriterion(lName, lFunction, new ConstantOperand("1")));
			AssertRoundTrip(new FunctionCriterion(lName, Function.IsNull));
			AssertRoundTrip(new FunctionCriterion(lName, Function.IsNullOrEmpty));
			foreach (BinaryOperator lOperator in new[] { BinaryOperator.Equality, BinaryOperator.GreaterThanOrEqual, BinaryOperator.LessThan, BinaryOperator.LessThanOrEqual })
				AssertRoundTrip(new BinaryCriterion(lLoad, lOperator, new PropertyOperand("Empty")));
			AssertRoundTrip(new ConditionalCriterion(ConditionalOperator.And,
				new ConditionalCriterion(ConditionalOperator.Or, lGreater, new TrueCriterion()),
				new ConditionalCriterion(ConditionalOperator.Xor, lContains, lVariable),
				new UnaryCriterion(UnaryOperator.Not, lVariable)));
		}

		[Fact]
		public void NotOverAConnectivePrintsItsParentheses()
		{
			var lOr = new ConditionalCriterion(ConditionalOperator.Or,
				new BinaryCriterion(new PropertyOperand("Load"), BinaryOperator.GreaterThan, new ConstantOperand("5")), new TrueCriterion());

			AssertRoundTrip(new UnaryCriterion(UnaryOperator.Not, lOr));
		}

		[Fact]
		public void ParsedCriteriaMatchDataAndVariables()
		{
			var lData = new Data { Name = "server-error", Load = 7, Changed = DateTime.Now.AddHours(-2) };

			Assert.True(Criterion.Parse("[Load] > \"5\" AND Contains [Name] \"ERROR\"").IsMatch(lData));
			Assert.False(Criterion.Parse("NOT [Load] >= \"7\"").IsMatch(lData));
			// Changed is two hours back, and Xor is true only when exactly one of IsOlder and
			// IsYounger matches.
			Assert.True(Criterion.Parse("IsOlder [Changed] \"3600000\" Xor IsYounger [Changed] \"3600000\"").IsMatch(lData));
			// The resolver gives "old" for LastValue and null for any other variable;
			// "server-error" differs from "old", so != matches.
			Assert.True(Criterion.Parse("[Name] != {LastValue}").IsMatch(lData, pVariable => pVariable == "LastValue" ? "old" : null));
			Assert.True(Criterion.Parse("IsNullOrEmpty [Empty] And { TRUE }").IsMatch(lData));
		}

		[Fact]
		public void MalformedCriteriaAreRefused()
		{
			// Null text gives null rather than an exception; every other malformed text, the empty
			// one included, throws FormatException.
			Assert.Null(Criterion.Parse(null));
			foreach (string lBad in new[] { "", "[Load] ==", "[Load] == \"5\" junk", "\"5\" == [Load]", "Contains \"x\" [Name]", "Unknown [Name]", "([Load] == \"5\"" })
				Assert.Throws<FormatException>(() => Criterion.Parse(lBad));
		}

		[Fact]
		public void StoredCriteriaCopyThroughTheirText()
		{
			var lUserType = new CriterionUserType();
			var lStored = new UnaryCriterion(UnaryOperator.Not, new FunctionCriterion(new PropertyOperand("Name"), Function.Contains, new ConstantOperand("x")));

			// The copy must equal the stored criterion, including the NOT around the function.
			Assert.Equal(lStored, lUserType.DeepCopy(lStored));
		}
	}
}
