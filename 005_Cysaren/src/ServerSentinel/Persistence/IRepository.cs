#region Using Directives

using System.Collections.Generic;

#endregion

namespace Cysaren.ServerSentinel.Persistence {
    /// <summary>
    ///     Represents a repository, i.e. a collection of objects in memory where we always can query for the
    ///     complete state.
    /// </summary>
    ///
    /// <typeparam name="T">    Base type of the repository's entities. </typeparam>
    public interface IRepository< T > : IEnumerable< T > where T : IGuid {
        /// <summary>   Returns the object with the given GUID. </summary>
        ///
        /// <param name="pGuid">    The object's GUID. </param>
        ///
        /// <returns>   The object instance or null. </returns>
        T this[ System.Guid pGuid ] { get; }

        /// <summary>   Adds the given object. </summary>
        ///
        /// <param name="pObject">  The object to add. </param>
        void Add( T pObject );

        /// <summary>   Query if this object contains the given object. </summary>
        ///
        /// <param name="pObject">  The object to check. </param>
        ///
        /// <returns>   true if the object is in the collection, false if not. </returns>
        bool Contains( T pObject );

        /// <summary>   Query if this object contains the given object's GUID. </summary>
        ///
        /// <param name="pGuid">    The object's GUID to check. </param>
        ///
        /// <returns>   true if an object with the GUID is in the collection, false if not. </returns>
        bool ContainsGuid( System.Guid pGuid );

        /// <summary>   Deletes the given object. </summary>
        ///
        /// <param name="pObject">  The object to delete. </param>
        void Delete( T pObject );

        /// <summary>
        ///     Replaces the object 'pSourceObject' with the object 'pTargetObject' in the
        ///     repository.
        /// </summary>
        ///
        /// <param name="pSourceObject">    The source object. </param>
        /// <param name="pTargetObject">    The target object. </param>
        void Merge( T pSourceObject, T pTargetObject );

        /// <summary>   Updates the given object. </summary>
        ///
        /// <param name="pObject">  The object to update. </param>
        void Update( T pObject );
    }

    #region Event Action

    /// <summary>   Values that represent repository changed actions. </summary>
    public enum RepositoryChangedAction {
        /// <summary>
        /// Add is value 0 and so the default: an action field left unset reads as Add, not as "no
        /// change". The members pair with IRepository's Add, Delete and Update, and Merge has no
        /// value of its own.
        /// </summary>
        Add,

        Delete,

        /// <summary>
        /// Values are implicit, so inserting a member before Update shifts the numbers of the
        /// members after it. Anything that stores or compares the numbers rather than the names
        /// then changes meaning.
        /// </summary>
        Update
    }

    #endregion
}
