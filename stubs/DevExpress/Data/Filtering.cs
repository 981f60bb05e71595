// Plain stand-in for DevExpress criteria operators (DevExpress.Data.Filtering, not served): the filter
// expression classes the product's WPF files build, enough to compile them.
using System.Collections.Generic;

namespace DevExpress.Data.Filtering
{
	/// <summary>
	/// Base of a filter criteria expression.
	/// </summary>
	public abstract class CriteriaOperator
	{
		public static CriteriaOperator Parse(string criteria, params object[] parameters)
		{
			return null;
		}

		public static string ToString(CriteriaOperator criteria)
		{
			return criteria?.ToString() ?? string.Empty;
		}

		public static CriteriaOperator And(params CriteriaOperator[] operands)
		{
			return new GroupOperator(GroupOperatorType.And, operands);
		}

		public static CriteriaOperator Or(params CriteriaOperator[] operands)
		{
			return new GroupOperator(GroupOperatorType.Or, operands);
		}

		public static CriteriaOperator And(IEnumerable<CriteriaOperator> operands)
		{
			return new GroupOperator(GroupOperatorType.And, operands);
		}

		public static CriteriaOperator Or(IEnumerable<CriteriaOperator> operands)
		{
			return new GroupOperator(GroupOperatorType.Or, operands);
		}
	}

	/// <summary>
	/// A constant value in a criteria.
	/// </summary>
	public class OperandValue : CriteriaOperator
	{
		public OperandValue()
		{
		}

		public OperandValue(object value)
		{
			this.Value = value;
		}

		public object Value { get; set; }
	}

	/// <summary>
	/// A property reference in a criteria.
	/// </summary>
	public class OperandProperty : CriteriaOperator
	{
		public OperandProperty()
		{
		}

		public OperandProperty(string propertyName)
		{
			this.PropertyName = propertyName;
		}

		public string PropertyName { get; set; }
	}

	/// <summary>
	/// Kinds of <see cref="BinaryOperator"/>.
	/// </summary>
	public enum BinaryOperatorType
	{
		Equal,
		NotEqual,
		Greater,
		Less,
		Like
	}

	/// <summary>
	/// A comparison of two operands.
	/// </summary>
	public class BinaryOperator : CriteriaOperator
	{
		public BinaryOperator()
		{
		}

		public BinaryOperator(CriteriaOperator leftOperand, CriteriaOperator rightOperand, BinaryOperatorType type)
		{
			this.LeftOperand = leftOperand;
			this.RightOperand = rightOperand;
			this.OperatorType = type;
		}

		public BinaryOperator(string propertyName, object value, BinaryOperatorType type)
			: this(new OperandProperty(propertyName), new OperandValue(value), type)
		{
		}

		public BinaryOperator(string propertyName, object value)
			: this(propertyName, value, BinaryOperatorType.Equal)
		{
		}

		public CriteriaOperator LeftOperand { get; set; }

		public CriteriaOperator RightOperand { get; set; }

		public BinaryOperatorType OperatorType { get; set; }
	}

	/// <summary>
	/// Kinds of <see cref="UnaryOperator"/>.
	/// </summary>
	public enum UnaryOperatorType
	{
		Not,
		IsNull
	}

	/// <summary>
	/// An operator with one operand.
	/// </summary>
	public class UnaryOperator : CriteriaOperator
	{
		public UnaryOperator()
		{
		}

		public UnaryOperator(UnaryOperatorType operatorType, CriteriaOperator operand)
		{
			this.OperatorType = operatorType;
			this.Operand = operand;
		}

		public UnaryOperator(UnaryOperatorType operatorType, string propertyName)
			: this(operatorType, new OperandProperty(propertyName))
		{
		}

		public UnaryOperatorType OperatorType { get; set; }

		public CriteriaOperator Operand { get; set; }
	}

	/// <summary>
	/// Kinds of <see cref="GroupOperator"/>.
	/// </summary>
	public enum GroupOperatorType
	{
		And,
		Or
	}

	/// <summary>
	/// A group of criteria joined by And or Or.
	/// </summary>
	public class GroupOperator : CriteriaOperator
	{
		public GroupOperator()
		{
		}

		public GroupOperator(GroupOperatorType type, IEnumerable<CriteriaOperator> operands)
		{
			this.OperatorType = type;
			this.Operands.AddRange(operands);
		}

		public GroupOperator(GroupOperatorType type, params CriteriaOperator[] operands)
			: this(type, (IEnumerable<CriteriaOperator>)operands)
		{
		}

		public GroupOperator(params CriteriaOperator[] operands)
			: this(GroupOperatorType.And, operands)
		{
		}

		public GroupOperatorType OperatorType { get; set; }

		public List<CriteriaOperator> Operands { get; } = new List<CriteriaOperator>();
	}

	/// <summary>
	/// A test that an operand is one of several values.
	/// </summary>
	public class InOperator : CriteriaOperator
	{
		public InOperator()
		{
		}

		public InOperator(CriteriaOperator leftOperand, IEnumerable<CriteriaOperator> operands)
		{
			this.LeftOperand = leftOperand;
			this.Operands.AddRange(operands);
		}

		public InOperator(string propertyName, System.Collections.IEnumerable values)
		{
			this.LeftOperand = new OperandProperty(propertyName);
			foreach (var value in values)
			{
				this.Operands.Add(new OperandValue(value));
			}
		}

		public CriteriaOperator LeftOperand { get; set; }

		public List<CriteriaOperator> Operands { get; } = new List<CriteriaOperator>();
	}

	/// <summary>
	/// Kinds of <see cref="FunctionOperator"/>.
	/// </summary>
	public enum FunctionOperatorType
	{
		None,
		Custom,
		Contains,
		StartsWith,
		EndsWith,
		Upper,
		Lower,
		IsNullOrEmpty	}

	/// <summary>
	/// A function call in a criteria.
	/// </summary>
	public class FunctionOperator : CriteriaOperator
	{
		public FunctionOperator()
		{
		}

		public FunctionOperator(FunctionOperatorType type, IEnumerable<CriteriaOperator> operands)
		{
			this.OperatorType = type;
			this.Operands.AddRange(operands);
		}

		public FunctionOperator(FunctionOperatorType type, params CriteriaOperator[] operands)
			: this(type, (IEnumerable<CriteriaOperator>)operands)
		{
		}

		public FunctionOperator(string customFunctionName, params CriteriaOperator[] operands)
			: this(FunctionOperatorType.Custom, operands)
		{
			this.Operands.Insert(0, new OperandValue(customFunctionName));
		}

		public FunctionOperatorType OperatorType { get; set; }

		public List<CriteriaOperator> Operands { get; } = new List<CriteriaOperator>();
	}
}

namespace DevExpress.Data.Filtering.Helpers
{
	using System.ComponentModel;

	/// <summary>
	/// Evaluates a criteria against objects.
	/// </summary>
	public class ExpressionEvaluator
	{
		public ExpressionEvaluator(PropertyDescriptorCollection properties, CriteriaOperator criteria)
		{
		}

		public ExpressionEvaluator(PropertyDescriptorCollection properties, CriteriaOperator criteria, bool caseSensitive)
		{
		}

		public bool Fit(object theObject)
		{
			return true;
		}

		public object Evaluate(object theObject)
		{
			return null;
		}
	}
}
