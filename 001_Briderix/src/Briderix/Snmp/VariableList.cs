using System;
using System.Collections;
using System.Collections.Generic;

namespace Briderix.Snmp
{
	/// <summary>
	/// A set of variables keyed by instance identifier and kept in OID order (1.3.6.1.2 before
	/// 1.3.6.1.10), as an agent's MIB view or the result of a walk.
	/// </summary>
	/// <remarks>
	/// The list is not synchronised; lock <see cref="SyncRoot"/> around compound operations, as the
	/// agent does while it answers a request.
	/// </remarks>
	[Serializable]
	public class VariableList : SortedList<string, Variable>
	{
		/// <summary>
		/// Creates an empty list.
		/// </summary>
		public VariableList()
			: base(new MibCompiler.OidComparer())
		{
		}

		/// <summary>
		/// Adds a variable under its own <see cref="Variable.Id"/>.
		/// </summary>
		/// <exception cref="ArgumentException">A variable with that id is already in the list.</exception>
		public void Add(Variable variable)
		{
			if (variable == null)
			{
				throw new ArgumentNullException("variable");
			}
			this.Add(variable.Id, variable);
		}

		/// <summary>
		/// The object to lock for thread-safe access to the list.
		/// </summary>
		public object SyncRoot
		{
			get { return ((ICollection)this).SyncRoot; }
		}

		/// <summary>
		/// Returns the first variable whose id follows <paramref name="id"/> in OID order (the
		/// lexicographic successor a GetNext request asks for), or null when there is none.
		/// </summary>
		/// <param name="id">An instance identifier; it need not be in the list.</param>
		public Variable GetNext(string id)
		{
			IList<string> keys = this.Keys;
			IComparer<string> comparer = this.Comparer;
			int low = 0, high = keys.Count;
			// Binary search for the first key greater than id.
			while (low < high)
			{
				int middle = low + (high - low) / 2;
				if (comparer.Compare(keys[middle], id) <= 0)
				{
					low = middle + 1;
				}
				else
				{
					high = middle;
				}
			}
			return low < keys.Count ? this.Values[low] : null;
		}
	}
}
