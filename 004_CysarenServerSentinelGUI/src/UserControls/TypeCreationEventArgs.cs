/*
 * Event arguments carry a reference to a created object, with ActionCreationEventArgs fixing the
 * type to Action.
 */
using System;

namespace Cysaren.ServerSentinel.GUI.UserControls
{
    public class TypeCreationEventArgs<T> : EventArgs where T : class
    {
        /// <summary>
        /// The field is readonly, so the reference never changes after construction; null is
        /// accepted unchecked.
        /// </summary>
        private readonly T ObjectReference;
        public TypeCreationEventArgs(T pObjectReference)
        {
            ObjectReference = pObjectReference;
        }

        public T Object
        {
            get { return ObjectReference; }
        }
    }

    public class ActionCreationEventArgs : TypeCreationEventArgs<Actions.Action>
    {
        public ActionCreationEventArgs(Cysaren.ServerSentinel.Actions.Action pAction) : base(pAction)
        {
        }
    }
}
