using System.Collections;
using System.Collections.Generic;
using Cysaren.ExtensionMethods;
using Jam.Validation;

namespace Cysaren.ServerSentinel.Sensors
{
	/// <remarks>
	/// seg ref: https://dotnettutorials.net/lesson/chain-responsibility-design-pattern/
	/// </remarks>
	public abstract class ValidatorChainBase<TValue> : ValidatorBase<TValue>, ICollection<IValidator<TValue>>
	{
		/// <summary>
		/// Each subclass decides how the results of the contained validators combine.
		/// </summary>
		public abstract override ValidationResult Validate(TValue pValue);

		/// <summary>
		/// Order of insertion is the order in which the chain runs its validators.
		/// </summary>
		protected IList<IValidator<TValue>> Validators { get; } = new List<IValidator<TValue>>();

		/// <summary>
		/// Validators passed here come first; later calls to Add append after them.
		/// </summary>
		protected ValidatorChainBase(params IValidator<TValue>[] pValidators)
		{
			Validators.AddRange(pValidators);
		}

		#region Implementation of ICollection<IValidator<TValue>>

		/// <summary>Returns an enumerator that iterates through the collection.</summary>
		/// <returns>A <see cref="T:System.Collections.Generic.IEnumerator`1" /> that can be used to iterate through the collection.</returns>
		public IEnumerator<IValidator<TValue>> GetEnumerator()
		{
			// Enumerates the live list, so changing the chain while enumerating throws.
			return Validators.GetEnumerator();
		}

		IEnumerator IEnumerable.GetEnumerator()
		{
			return GetEnumerator();
		}

		/// <summary>Gets the number of elements contained in the <see cref="T:System.Collections.Generic.ICollection`1" />.</summary>
		/// <returns>The number of elements contained in the <see cref="T:System.Collections.Generic.ICollection`1" />.</returns>
		public int Count => Validators.Count;

		/// <summary>Gets a value indicating whether the <see cref="T:System.Collections.Generic.ICollection`1" /> is read-only.</summary>
		/// <returns>true if the <see cref="T:System.Collections.Generic.ICollection`1" /> is read-only; otherwise, false.</returns>
		public bool IsReadOnly => Validators.IsReadOnly;

		/// <summary>Adds an item to the <see cref="T:System.Collections.Generic.ICollection`1" />.</summary>
		/// <param name="pItem">The object to add to the <see cref="T:System.Collections.Generic.ICollection`1" />.</param>
		/// <exception cref="T:System.NotSupportedException">The <see cref="T:System.Collections.Generic.ICollection`1" /> is read-only.</exception>
		public void Add(IValidator<TValue> pItem)
		{
			// Duplicates are allowed, and the same validator then runs twice.
			Validators.Add(pItem);
		}

		/// <summary>Removes all items from the <see cref="T:System.Collections.Generic.ICollection`1" />.</summary>
		/// <exception cref="T:System.NotSupportedException">The <see cref="T:System.Collections.Generic.ICollection`1" /> is read-only.</exception>
		public void Clear()
		{
			Validators.Clear();
		}

		/// <summary>Determines whether the <see cref="T:System.Collections.Generic.ICollection`1" /> contains a specific value.</summary>
		/// <returns>true if <paramref name="pItem" /> is found in the <see cref="T:System.Collections.Generic.ICollection`1" />; otherwise, false.</returns>
		/// <param name="pItem">The object to locate in the <see cref="T:System.Collections.Generic.ICollection`1" />.</param>
		public bool Contains(IValidator<TValue> pItem)
		{
			// Uses the validators' own equality, by reference unless they override it.
			return Validators.Contains(pItem);
		}

		/// <summary>Copies the elements of the <see cref="T:System.Collections.Generic.ICollection`1" /> to an <see cref="T:System.Array" />, starting at a particular <see cref="T:System.Array" /> index.</summary>
		/// <param name="pArray">The one-dimensional <see cref="T:System.Array" /> that is the destination of the elements copied from <see cref="T:System.Collections.Generic.ICollection`1" />. The <see cref="T:System.Array" /> must have zero-based indexing.</param>
		/// <param name="pArrayIndex">The zero-based index in <paramref name="pArray" /> at which copying begins.</param>
		/// <exception cref="T:System.ArgumentOutOfRangeException">
		///   <paramref name="pArrayIndex" /> is less than 0.</exception>
		/// <exception cref="T:System.ArgumentNullException">
		///   <paramref name="pArray" /> is null.</exception>
		/// <exception cref="T:System.ArgumentException">The number of elements in the source <see cref="T:System.Collections.Generic.ICollection`1" /> is greater than the available space from <paramref name="pArrayIndex" /> to the end of the destination <paramref name="pArray" />.</exception>
		public void CopyTo(IValidator<TValue>[] pArray, int pArrayIndex)
		{
			// Copies references, not validators.
			Validators.CopyTo(pArray, pArrayIndex);
		}

		/// <summary>Removes the first occurrence of a specific object from the <see cref="T:System.Collections.Generic.ICollection`1" />.</summary>
		/// <returns>true if <paramref name="pItem" /> was successfully removed from the <see cref="T:System.Collections.Generic.ICollection`1" />; otherwise, false. This method also returns false if <paramref name="pItem" /> is not found in the original <see cref="T:System.Collections.Generic.ICollection`1" />.</returns>
		/// <param name="pItem">The object to remove from the <see cref="T:System.Collections.Generic.ICollection`1" />.</param>
		/// <exception cref="T:System.NotSupportedException">The <see cref="T:System.Collections.Generic.ICollection`1" /> is read-only.</exception>
		public bool Remove(IValidator<TValue> pItem)
		{
			// Removes only the first match when duplicates exist.
			return Validators.Remove(pItem);
		}

		#endregion
	}
}
