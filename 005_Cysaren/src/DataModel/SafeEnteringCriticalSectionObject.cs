/*
 * Wraps an ISynchronizeSession together with a flag recording whether it was entered, and disposes
 * that session when the wrapper is disposed, so it can be used in a using block; the finalizer
 * path disposes nothing and only marks the wrapper as disposed.
 */
using System;

namespace Cysaren.DataModel
{
    public sealed class SafeEnteringCriticalSectionObject : IDisposable
    {
        private ISynchronizeSession mLockObject;
        private bool mEntered;
        private bool mDisposed;
        public ISynchronizeSession LockObject
        {
            get { return mLockObject; }
            set { mLockObject = value; }
        }
        public bool Entered
        {
            get { return mEntered; }
            set { mEntered = value; }
        }

        public SafeEnteringCriticalSectionObject(ISynchronizeSession pLockObject, bool pEntered)
        {
            LockObject = pLockObject;
            Entered = pEntered;
        }

        ~SafeEnteringCriticalSectionObject()
        {
            Dispose(false);
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Only an explicit Dispose call (disposing true) releases the session, and only the first
        /// time; later calls find mDisposed set and do nothing.
        /// </summary>
        private void Dispose(bool disposing)
        {
            if (!mDisposed && disposing)
            {
                LockObject.Dispose();
            }
            mDisposed = true;
        }
    }

}
