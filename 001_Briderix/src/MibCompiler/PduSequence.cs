using System;
using Briderix.Snmp;

namespace MibCompiler
{
	/// <summary>
	/// Represents an SNMP PDU: a context-tagged sequence (request id, error status, error index and the
	/// variable bindings; or, for an SNMPv1 trap, enterprise, agent address, generic and specific trap,
	/// time stamp and the variable bindings). The variable-binding list decodes as a <see cref="VariableCollection"/>.
	/// </summary>
	[Serializable]
	public class PduSequence : Sequence
	{
		private readonly TagByte tagByte;

		/// <summary>
		/// Creates an empty PDU of the given type.
		/// </summary>
		/// <param name="tagByte">The PDU tag, such as <see cref="Briderix.Snmp.TagByte.Get"/>.</param>
		public PduSequence(TagByte tagByte)
		{
			this.tagByte = tagByte;
		}

		/// <summary>
		/// Decodes the PDU at <paramref name="index"/> and moves the index past it.
		/// </summary>
		internal PduSequence(byte[] buffer, ref int index, MibNodes mib)
		{
			this.tagByte = (TagByte)buffer[index];
			this.Decode(buffer, ref index, mib);
		}

		/// <summary>
		/// The first error met while decoding the PDU, or null.
		/// </summary>
		public DecodingException DecodingException
		{
			get { return this.decodingError; }
		}

		internal override TagByte TagByte
		{
			get { return this.tagByte; }
		}

		internal override TaggedType DecodeItem(byte[] buffer, ref int index, MibNodes mib)
		{
			if ((TagByte)buffer[index] == TagByte.Sequence)
			{
				return new VariableCollection(buffer, ref index, mib);
			}
			return base.DecodeItem(buffer, ref index, mib);
		}

		internal override TaggedType CopyTagged()
		{
			PduSequence copy = new PduSequence(this.tagByte);
			this.CopyItemsTo(copy);
			return copy;
		}
	}
}
