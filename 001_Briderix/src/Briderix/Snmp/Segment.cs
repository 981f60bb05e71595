/*
 * Describes a slice of a byte array by its start offset and length. The constructor keeps the
 * caller's array reference and checks no bounds, so Offset plus Count is not guaranteed to lie
 * within Buffer.
 */
using System;

namespace Briderix.Snmp
{
	public class Segment
	{
		private byte[] buffer;

		private int offset;

		private int count;

		public byte[] Buffer
		{
			get
			{
				return this.buffer;
			}
		}

		public int Offset
		{
			get
			{
				return this.offset;
			}
		}

		public int Count
		{
			get
			{
				return this.count;
			}
		}

		public Segment(byte[] buffer, int offset, int count)
		{
			this.buffer = buffer;
			this.offset = offset;
			this.count = count;
		}
	}
}
