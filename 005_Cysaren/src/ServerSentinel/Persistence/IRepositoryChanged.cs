#region Using Directives

using System;

#endregion

namespace Cysaren.ServerSentinel.Persistence {
    /// <summary>   Interface for a repository that notifies about its changes. </summary>
    ///
    /// <typeparam name="TEventArgs">   Type of the event arguments. </typeparam>
    public interface IRepositoryChanged< TEventArgs > where TEventArgs : EventArgs {
        /// <summary>   Occurs when the repository has changed. </summary>
        event EventHandler< TEventArgs > Changed;
    }
}
