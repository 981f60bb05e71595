using System;
using System.IO;
using Briderix.Snmp.SimpleType;

namespace Briderix.Snmp
{
	/// <summary>
	/// The base of every ASN.1 value of an SNMP message: a BER tag, a length and the contents.
	/// </summary>
	/// <remarks>
	/// <para>Encoding runs backwards: <see cref="EncodeValue"/> writes the contents last byte first into a
	/// stream, then <see cref="EncodeLengthAndTag"/> appends the length and the tag, also reversed. A constructed value
	/// writes its items last to first the same way, so every length is known when it is written.
	/// <see cref="Encode"/> turns the finished stream round into the BER octets.</para>
	/// <para>Decoding runs forwards: <see cref="DecodeTagAndLength"/> reads the tag and the length, leaving the index at the
	/// first content octet and the content length in <see cref="contentLength"/>.</para>
	/// </remarks>
	[Serializable]
	public abstract class TaggedType
	{
		/// <summary>
		/// The content length read by <see cref="DecodeTagAndLength"/> when the value was decoded.
		/// </summary>
		internal int contentLength;

		/// <summary>
		/// An error found while decoding this value (or, for a constructed value, the first error
		/// of its items); decoding goes on past it. Null when the value decoded cleanly.
		/// </summary>
		internal DecodingException decodingError;

		internal TaggedType() { }

		/// <summary>
		/// The BER tag of the value.
		/// </summary>
		internal abstract TagByte TagByte { get; }

		/// <summary>
		/// Returns a deep copy of the value.
		/// </summary>
		internal abstract TaggedType CopyTagged();

		/// <summary>
		/// Writes the whole encoding (contents, length and tag) backwards into <paramref name="memStream"/>.
		/// The default writes a value without contents, as NULL and the SNMPv2 exceptions have.
		/// </summary>
		internal virtual void EncodeValue(MemoryStream memStream)
		{
			this.EncodeLengthAndTag(memStream, 0);
		}

		/// <summary>
		/// Completes a backwards encoding: appends the length of the <paramref name="length"/> content
		/// octets just written (short form below 128, long form above) and then the tag.
		/// </summary>
		internal void EncodeLengthAndTag(MemoryStream memStream, int length)
		{
			if (length < 0x80)
			{
				memStream.WriteByte((byte)length);
			}
			else
			{
				// Long form: the length octets least significant first (the stream is reversed
				// later), then 0x80 | number of length octets.
				int count = 0;
				while (length > 0)
				{
					memStream.WriteByte((byte)length);
					length >>= 8;
					count++;
				}
				memStream.WriteByte((byte)(0x80 | count));
			}
			memStream.WriteByte((byte)this.TagByte);
		}

		/// <summary>
		/// Reads the tag and the length at <paramref name="index"/>; on return the index is at the first
		/// content octet and <see cref="contentLength"/> holds the content length.
		/// </summary>
		/// <exception cref="DecodingException">The length is malformed or runs past the end of the data.</exception>
		internal void DecodeTagAndLength(byte[] buffer, ref int index)
		{
			int start = index;
			if (buffer == null || index + 2 > buffer.Length)
			{
				throw new DecodingException(ErrorCode.InvalidLength, buffer, start, (System.Net.IPEndPoint)null);
			}
			index++; // the tag, which chose the type of this instance
			int first = buffer[index++];
			if (first < 0x80)
			{
				this.contentLength = first;
			}
			else
			{
				int count = first & 0x7f;
				// The indefinite form (0x80) is not allowed in SNMP, and more than four length
				// octets cannot describe a UDP datagram.
				if (count == 0 || count > 4 || index + count > buffer.Length)
				{
					throw new DecodingException(ErrorCode.InvalidLength, buffer, start, (System.Net.IPEndPoint)null);
				}
				long length = 0;
				for (int i = 0; i < count; i++)
				{
					length = (length << 8) | buffer[index++];
				}
				if (length > int.MaxValue)
				{
					throw new DecodingException(ErrorCode.InvalidLength, buffer, start, (System.Net.IPEndPoint)null);
				}
				this.contentLength = (int)length;
			}
			if (index + this.contentLength > buffer.Length)
			{
				throw new DecodingException(ErrorCode.InvalidLength, buffer, start, (System.Net.IPEndPoint)null);
			}
		}

		/// <summary>
		/// Returns the BER encoding of the value: tag, length and contents.
		/// </summary>
		public byte[] Encode()
		{
			using (MemoryStream memStream = new MemoryStream())
			{
				this.EncodeValue(memStream);
				byte[] encoded = memStream.ToArray();
				Array.Reverse(encoded);
				return encoded;
			}
		}

		/// <summary>
		/// Writes the backwards encoding of <paramref name="item"/>; a missing value is written as NULL.
		/// </summary>
		internal static void EncodeItem(MemoryStream memStream, TaggedType item)
		{
			if (item == null)
			{
				memStream.WriteByte(0x00);
				memStream.WriteByte((byte)TagByte.Null);
			}
			else
			{
				item.EncodeValue(memStream);
			}
		}

		/// <summary>
		/// Decodes the value at <paramref name="index"/>, choosing its type by its tag, and moves the index
		/// past it. A SEQUENCE decodes as <see cref="Sequence"/> and a PDU as <see cref="MibCompiler.PduSequence"/>.
		/// </summary>
		/// <param name="buffer">The encoded data.</param>
		/// <param name="index">The position of the tag; on return the position after the value.</param>
		/// <param name="mib">The MIB used to attach definitions to decoded variables; may be null.</param>
		internal static TaggedType Decode(byte[] buffer, ref int index, MibNodes mib)
		{
			if (buffer == null || index >= buffer.Length)
			{
				throw new DecodingException(ErrorCode.InvalidLength, buffer, index, (System.Net.IPEndPoint)null);
			}
			switch ((TagByte)buffer[index])
			{
				case TagByte.Int:
					return new Integer(buffer, ref index);
				case TagByte.OctetString:
					return new OctetString(buffer, ref index);
				case TagByte.Null:
					return new Empty(buffer, ref index);
				case TagByte.Id:
					return new Id(buffer, ref index);
				case TagByte.Sequence:
					return new Sequence(buffer, ref index, mib);
				case TagByte.Application:
					return new IpAddress(buffer, ref index);
				case TagByte.Counter:
					return new Counter(buffer, ref index);
				case TagByte.GaugeOrUnsigned32:
					return new Gauge(buffer, ref index);
				case TagByte.TimeTicks:
					return new TimeTicks(buffer, ref index);
				case TagByte.Opaque:
					return new Opaque(buffer, ref index);
				case TagByte.NsapAddress:
					return new Nsap(buffer, ref index);
				case TagByte.Counter64:
					return new Counter64(buffer, ref index);
				case TagByte.UInteger32:
					return new UInteger(buffer, ref index);
				case TagByte.ContextSpecific:
					return new NoSuchObject(buffer, ref index);
				case TagByte.NoSuchInstance:
					return new NoSuchInstance(buffer, ref index);
				case TagByte.EndOfMibView:
					return new EndOfMibView(buffer, ref index);
				case TagByte.Get:
				case TagByte.GetNext:
				case TagByte.Response:
				case TagByte.Set:
				case TagByte.Trap:
				case TagByte.GetBulk:
				case TagByte.Inform:
				case TagByte.Trap2:
				case TagByte.Report:
					return new MibCompiler.PduSequence(buffer, ref index, mib);
				default:
					throw new DecodingException(ErrorCode.InvalidTag, "Unknown tag 0x" + buffer[index].ToString("x2") + " at offset " + index + ".", null, buffer, index, (System.Net.IPEndPoint)null, 0);
			}
		}
	}
}
