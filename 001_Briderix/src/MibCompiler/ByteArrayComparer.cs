/*
 * Compares byte arrays by content for hashed collections; a null on either side counts as unequal.
 */
using System;
using System.Collections.Generic;

namespace MibCompiler {
	[Serializable()]
	internal class ByteArrayComparer : EqualityComparer<byte[]> {
		public override bool Equals(byte[] x, byte[] y) {
			return ByteArrayComparer.AreEqual(x, y);
		}

		internal static bool AreEqual(byte[] a, byte[] b) {
			if (a == null || b == null) { return false; }
			if (a.Length != b.Length) { return false; }
			for (int i = 0; i < a.Length; i++) {
				if (a[i] != b[i]) { return false; }
			}
			return true;
		}

		/// <summary>
		/// Sums the bytes, so equal arrays hash alike while reordered arrays collide; a null array
		/// throws here.
		/// </summary>
		public override int GetHashCode(byte[] obj) {
			int sum = 0;
			for (int i = 0; i < obj.Length; i++) {
				sum += obj[i];
			}
			return sum;
		}
	}
}
