using System;
using System.IO;
using System.Reflection;
using Briderix.Snmp.SimpleType;

namespace Briderix.Snmp
{
	/// <summary>
	/// Represents an SNMP variable binding: an instance identifier and its value, encoded as a
	/// SEQUENCE of an OBJECT IDENTIFIER and the value.
	/// </summary>
	[Serializable]
	public class Variable : Sequence
	{
		/// <summary>
		/// The MIB definition of the variable, when one is known (from the entity's <see cref="MibNodes"/>
		/// when the variable was received, or from the <see cref="MibNode"/> it was created with).
		/// </summary>
		[System.Xml.Serialization.XmlIgnore]
		public MibNode Definition;

		/// <summary>
		/// Creates a variable without a value (encoded as NULL), as used in Get, GetNext and GetBulk requests.
		/// </summary>
		/// <param name="id">The instance identifier in dotted form, such as "1.3.6.1.2.1.1.1.0".</param>
		public Variable(string id)
			: this(id, null)
		{
		}

		/// <summary>
		/// Creates a variable with a value.
		/// </summary>
		/// <param name="id">The instance identifier in dotted form.</param>
		/// <param name="value">The value; null is encoded as NULL.</param>
		public Variable(string id, SimpleTaggedType value)
		{
			if (id == null)
			{
				throw new ArgumentNullException("id");
			}
			this.Add(new Id(id));
			this.Add(value);
		}

		/// <summary>
		/// Creates a variable for a MIB node, converting <paramref name="value"/> to the node's value type.
		/// A scalar object gets its instance identifier (the node's OID followed by ".0").
		/// </summary>
		/// <param name="node">The MIB definition of the variable.</param>
		/// <param name="value">The value as text, as the value type's string constructor takes it; null for no value.</param>
		public Variable(MibNode node, string value)
			: this(node.Usage == Usage.Object ? node.GetIid() : node.Oid, CreateValue(node.ValueType, value))
		{
			this.Definition = node;
		}

		/// <summary>
		/// Decodes a variable binding at <paramref name="index"/> and moves the index past it.
		/// </summary>
		internal Variable(byte[] buffer, ref int index, MibNodes mib)
		{
			int start = index;
			this.Decode(buffer, ref index, mib);
			if (this.Items.Count != 2 || !(this.Items[0] is Id) || !(this.Items[1] is SimpleTaggedType))
			{
				throw new DecodingException(ErrorCode.InvalidEncoding, "A variable binding must hold an object identifier and a simple value.", null, buffer, start, (System.Net.IPEndPoint)null, 0);
			}
			if (mib != null)
			{
				this.Definition = mib.FindDefinition(this.Id);
			}
		}

		private Variable() { }

		/// <summary>
		/// The instance identifier in dotted form.
		/// </summary>
		public string Id
		{
			get { return this.Items[0].ToString(); }
		}

		/// <summary>
		/// The value, or null when the variable has none.
		/// </summary>
		public SimpleTaggedType Value
		{
			get { return this.Items[1] as SimpleTaggedType; }
			set { this.Items[1] = value; }
		}

		private static SimpleTaggedType CreateValue(Type valueType, string value)
		{
			if (value == null || valueType == null)
			{
				return null;
			}
			if (valueType == typeof(Empty))
			{
				return new Empty();
			}
			ConstructorInfo constructor = valueType.GetConstructor(new Type[] { typeof(string) });
			if (constructor == null)
			{
				throw new ArgumentException("The value type " + valueType.Name + " cannot be created from a string.", "value");
			}
			try
			{
				return (SimpleTaggedType)constructor.Invoke(new object[] { value });
			}
			catch (TargetInvocationException ex)
			{
				throw ex.InnerException;
			}
		}

		internal override TaggedType CopyTagged()
		{
			Variable copy = new Variable();
			this.CopyItemsTo(copy);
			copy.Definition = this.Definition;
			return copy;
		}

		/// <summary>
		/// Returns the identifier (with the MIB name when known), the value type and the value.
		/// </summary>
		public override string ToString()
		{
			string name = this.Definition == null ? string.Empty : " (" + this.Definition.Name + ")";
			if (this.Value == null)
			{
				return this.Id + name + ": null";
			}
			return this.Id + name + ": " + this.Value.GetType().Name + " = " + this.Value.ToString();
		}
	}
}
