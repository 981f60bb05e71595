/*
 * Serves as the base for validators that combine other validators of the same value type. It keeps
 * them in a private ordered list, filled from the constructor arguments. That list is exposed as a
 * full ICollection, so validators can be added or removed later, and through the protected
 * Validators property that subclasses iterate in Validate. How the results combine is left to each
 * subclass.
 */
using System.Collections;
using System.Collections.Generic;
using Cysaren.ExtensionMethods;
using Jam.Validation;

namespace Cysaren.ServerSentinel.Validation
{
    public abstract class ValidatorChainBase<TValue> : ValidatorBase<TValue>, ICollection<IValidator<TValue>>
    {
        #region Properties

        /// <summary>
        /// The abstract re-declaration makes every subclass supply its own combining rule.
        /// </summary>
        public abstract override ValidationResult Validate(TValue pValue);
        protected IList<IValidator<TValue>> Validators
        {
            get { return fValidators; }
        }

        /// <summary>
        /// Created at field initialisation, so the list exists before the constructor body adds to
        /// it. Only the reference is readonly; the list stays mutable.
        /// </summary>
        private readonly IList<IValidator<TValue>> fValidators = new List<IValidator<TValue>>();

        #endregion Properties

        #region Methods

        protected ValidatorChainBase(params IValidator<TValue>[] pValidators)
        {
            // AddRange is not a member of IList, so this relies on an extension from
            // Cysaren.ExtensionMethods.
            Validators.AddRange(pValidators);
        }

        #region ICollection, IEnumerable Implementation

        public int Count
        {
            get { return Validators.Count; }
        }

        public bool IsReadOnly
        {
            // This is false for the List that backs this class.
            get { return Validators.IsReadOnly; }
        }

        public IEnumerator<IValidator<TValue>> GetEnumerator()
        {
            return Validators.GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }

        /// <summary>
        /// List.Add appends, so a validator added here runs after those given to the constructor.
        /// </summary>
        public void Add(IValidator<TValue> pItem)
        {
            Validators.Add(pItem);
        }

        public void Clear()
        {
            Validators.Clear();
        }

        public bool Contains(IValidator<TValue> pItem)
        {
            return Validators.Contains(pItem);
        }

        public void CopyTo(IValidator<TValue>[] pArray, int pArrayIndex)
        {
            Validators.CopyTo(pArray, pArrayIndex);
        }

        public bool Remove(IValidator<TValue> pItem)
        {
            return Validators.Remove(pItem);
        }

        #endregion ICollection, IEnumerable Implementation

        #endregion Methods
    }
}
