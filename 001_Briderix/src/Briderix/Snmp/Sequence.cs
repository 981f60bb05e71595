using System;
using System.Collections.Generic;
using System.IO;
using System.Text;

namespace Briderix.Snmp
{
	/// <summary>
	/// Represents an ASN.1 SEQUENCE: an ordered list of values.
	/// </summary>
	[Serializable]
	public class Sequence : TaggedType
	{
		/// <summary>
		/// The values of the sequence, in order.
		/// </summary>
		public readonly List<TaggedType> Items = new List<TaggedType>();

		/// <summary>
		/// Creates an empty sequence.
		/// </summary>
		public Sequence() { }

		/// <summary>
		/// Decodes the sequence at <paramref name="index"/> and moves the index past it.
		/// </summary>
		/// <param name="buffer">The encoded data.</param>
		/// <param name="index">The position of the SEQUENCE tag; on return the position after the sequence.</param>
		/// <param name="mib">The MIB used to attach definitions to decoded variables; may be null.</param>
		public Sequence(byte[] buffer, ref int index, MibNodes mib)
		{
			this.Decode(buffer, ref index, mib);
		}

		/// <summary>
		/// The values of the sequence (the same list as <see cref="Items"/>).
		/// </summary>
		internal List<TaggedType> Data
		{
			get { return this.Items; }
		}

		/// <summary>
		/// Gets or sets the value at <paramref name="index"/>.
		/// </summary>
		public TaggedType this[int index]
		{
			get { return this.Items[index]; }
			set { this.Items[index] = value; }
		}

		/// <summary>
		/// Appends a value.
		/// </summary>
		public void Add(TaggedType item)
		{
			this.Items.Add(item);
		}

		internal override TagByte TagByte
		{
			get { return TagByte.Sequence; }
		}

		/// <summary>
		/// Reads the header and every item up to the end of the contents.
		/// </summary>
		internal void Decode(byte[] buffer, ref int index, MibNodes mib)
		{
			int start = index;
			this.DecodeTagAndLength(buffer, ref index);
			int end = index + this.contentLength;
			while (index < end)
			{
				TaggedType item = this.DecodeItem(buffer, ref index, mib);
				this.Items.Add(item);
				if (this.decodingError == null && item.decodingError != null)
				{
					this.decodingError = item.decodingError;
				}
			}
			if (index != end)
			{
				throw new DecodingException(ErrorCode.InvalidLength, "An item runs past the end of its sequence.", null, buffer, start, (System.Net.IPEndPoint)null, 0);
			}
		}

		/// <summary>
		/// Decodes one item; subclasses choose their own item types.
		/// </summary>
		internal virtual TaggedType DecodeItem(byte[] buffer, ref int index, MibNodes mib)
		{
			return TaggedType.Decode(buffer, ref index, mib);
		}

		internal override void EncodeValue(MemoryStream memStream)
		{
			long start = memStream.Length;
			for (int i = this.Items.Count - 1; i >= 0; i--)
			{
				TaggedType.EncodeItem(memStream, this.Items[i]);
			}
			this.EncodeLengthAndTag(memStream, (int)(memStream.Length - start));
		}

		/// <summary>
		/// Copies every item into <paramref name="copy"/>.
		/// </summary>
		internal void CopyItemsTo(Sequence copy)
		{
			foreach (TaggedType item in this.Items)
			{
				copy.Items.Add(item == null ? null : item.CopyTagged());
			}
		}

		internal override TaggedType CopyTagged()
		{
			Sequence copy = new Sequence();
			this.CopyItemsTo(copy);
			return copy;
		}

		/// <summary>
		/// Returns the items as a comma-separated list in braces.
		/// </summary>
		public override string ToString()
		{
			StringBuilder builder = new StringBuilder("{");
			for (int i = 0; i < this.Items.Count; i++)
			{
				if (i > 0)
				{
					builder.Append(", ");
				}
				builder.Append(this.Items[i] == null ? "null" : this.Items[i].ToString());
			}
			builder.Append("}");
			return builder.ToString();
		}
	}
}
