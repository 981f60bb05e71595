using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Text;

namespace Briderix.Snmp
{
	/// <summary>
	/// Represents the variable-binding list of a PDU: an ordered SEQUENCE of <see cref="Variable"/> instances.
	/// </summary>
	[Serializable]
	public class VariableCollection : TaggedType, IEnumerable<Variable>
	{
		/// <summary>
		/// The variables, in order.
		/// </summary>
		public readonly List<Variable> List = new List<Variable>();

		/// <summary>
		/// Creates an empty list.
		/// </summary>
		public VariableCollection() { }

		/// <summary>
		/// Decodes a variable-binding list at <paramref name="index"/> and moves the index past it.
		/// </summary>
		internal VariableCollection(byte[] buffer, ref int index, MibNodes mib)
		{
			int start = index;
			this.DecodeTagAndLength(buffer, ref index);
			int end = index + this.contentLength;
			while (index < end)
			{
				if ((TagByte)buffer[index] != TagByte.Sequence)
				{
					throw new DecodingException(ErrorCode.InvalidTag, "A variable binding must be a sequence.", null, buffer, index, (System.Net.IPEndPoint)null, 0);
				}
				Variable variable = new Variable(buffer, ref index, mib);
				this.List.Add(variable);
				if (this.decodingError == null && variable.decodingError != null)
				{
					this.decodingError = variable.decodingError;
				}
			}
			if (index != end)
			{
				throw new DecodingException(ErrorCode.InvalidLength, "A variable binding runs past the end of its list.", null, buffer, start, (System.Net.IPEndPoint)null, 0);
			}
		}

		/// <summary>
		/// Gets or sets the variable at <paramref name="index"/>.
		/// </summary>
		public Variable this[int index]
		{
			get { return this.List[index]; }
			set { this.List[index] = value; }
		}

		/// <summary>
		/// The number of variables.
		/// </summary>
		public int Count
		{
			get { return this.List.Count; }
		}

		/// <summary>
		/// Appends a variable.
		/// </summary>
		public void Add(Variable variable)
		{
			if (variable == null)
			{
				throw new ArgumentNullException("variable");
			}
			this.List.Add(variable);
		}

		/// <summary>
		/// Inserts a variable at <paramref name="index"/>.
		/// </summary>
		public void Insert(int index, Variable variable)
		{
			if (variable == null)
			{
				throw new ArgumentNullException("variable");
			}
			this.List.Insert(index, variable);
		}

		/// <summary>
		/// Removes a variable; returns false when it is not in the list.
		/// </summary>
		public bool Remove(Variable variable)
		{
			return this.List.Remove(variable);
		}

		/// <summary>
		/// Removes the variable at <paramref name="index"/>.
		/// </summary>
		public void RemoveAt(int index)
		{
			this.List.RemoveAt(index);
		}

		/// <summary>
		/// Removes every variable.
		/// </summary>
		public void Clear()
		{
			this.List.Clear();
		}

		/// <summary>
		/// Tells whether the list holds the variable.
		/// </summary>
		public bool Contains(Variable variable)
		{
			return this.List.Contains(variable);
		}

		internal override TagByte TagByte
		{
			get { return TagByte.Sequence; }
		}

		internal override void EncodeValue(MemoryStream memStream)
		{
			long start = memStream.Length;
			for (int i = this.List.Count - 1; i >= 0; i--)
			{
				this.List[i].EncodeValue(memStream);
			}
			this.EncodeLengthAndTag(memStream, (int)(memStream.Length - start));
		}

		internal override TaggedType CopyTagged()
		{
			VariableCollection copy = new VariableCollection();
			foreach (Variable variable in this.List)
			{
				copy.List.Add((Variable)variable.CopyTagged());
			}
			return copy;
		}

		/// <summary>
		/// Returns an enumerator over the variables.
		/// </summary>
		public IEnumerator<Variable> GetEnumerator()
		{
			return this.List.GetEnumerator();
		}

		IEnumerator IEnumerable.GetEnumerator()
		{
			return this.List.GetEnumerator();
		}

		/// <summary>
		/// Returns one line per variable.
		/// </summary>
		public override string ToString()
		{
			StringBuilder builder = new StringBuilder();
			foreach (Variable variable in this.List)
			{
				builder.AppendLine(variable.ToString());
			}
			return builder.ToString();
		}
	}
}
