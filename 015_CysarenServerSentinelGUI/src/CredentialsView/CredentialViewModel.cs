/*
 * Wraps a credential for display, exposing its name and username, its last-change time converted
 * from UTC to local time, and a list of objects that refer to it. The constructor fills that list
 * from the supplied referencing objects, then watches it so that a bindable flag always says
 * whether any entries remain. The same credential is also offered as the editable object of the
 * editable view model interface.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using NHibernate.Linq;
using Cysaren.DataModel.Interfaces;
using Cysaren.ExtensionMethods;
using Jam.Observables;
using Cysaren.ServerSentinel.GUI.Commands;
using Cysaren.ServerSentinel.Net;

namespace Cysaren.ServerSentinel.GUI.CredentialsView
{
    public sealed class CredentialViewModel : ObservableObject, IEditableViewModel<CredentialBase>
    {
        private readonly CredentialBase mCredential;
        public CredentialBase Credential
        {
            get
            {
                return mCredential;
            }
        }
        public string DisplayName
        {
            get
            {
                return Credential.DisplayName;
            }
        }
        public bool HasReferencingObjects
        {
            get
            {
                // Kept in the base class's keyed value store under the property name; the setter
                // is private so only the collection tracking here changes it.
                return GetValue<bool>("HasReferencingObjects");
            }
            private set
            {
                SetValue(value, "HasReferencingObjects");
            }
        }
        public DateTime LastChangedLocal
        {
            get
            {
                // Converted on every read rather than stored.
                return Credential.LastChangedUtc.ToLocalTime();
            }
        }
        public ObservableCollection<ReferencingObjectViewModel> ReferencingObjects
        {
            get
            {
                return mReferencingObjects;
            }
        }
        public string Username
        {
            get
            {
                return Credential.Username;
            }
        }
        private readonly ObservableCollection<ReferencingObjectViewModel> mReferencingObjects = new ObservableCollection<ReferencingObjectViewModel>();
        public CredentialViewModel(CredentialBase pCredential, IEnumerable<IDescriptive> pReferencingObjects)
        {
            mCredential = pCredential;
            pReferencingObjects
                .Select(pItem => new ReferencingObjectViewModel(pItem))
                .ForEach(ReferencingObjects.Add);
            // Computed once after the initial fill; the handler is attached only afterwards, so
            // adding the starting items does not trigger a recalculation for each one.
            HasReferencingObjects = ReferencingObjects.Any();
            ReferencingObjects.CollectionChanged += ReferencingObjectsOnCollectionChanged;
        }
        private void ReferencingObjectsOnCollectionChanged(object pSender, System.Collections.Specialized.NotifyCollectionChangedEventArgs pArgs)
        {
            // Recomputed on every add, remove or reset, so clearing the list sets the flag to
            // false.
            HasReferencingObjects = ReferencingObjects.Any();
        }
        /// <summary>
        /// Explicit implementation, so this property is reachable only through the interface and
        /// returns the same credential as the public property.
        /// </summary>
        CredentialBase IEditableViewModel<CredentialBase>.EditableObject
        {
            get
            {
                return Credential;
            }
        }
    }
}
