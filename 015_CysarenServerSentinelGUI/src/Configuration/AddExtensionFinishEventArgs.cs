/*
 * Carries the result of adding an extension to event handlers. Each constructor sets one value,
 * either the assembly filename or an exception, and the properties only read it back.
 */
using System;

namespace Cysaren.ServerSentinel.GUI.Configuration
{
    public class AddExtensionFinishEventArgs : EventArgs
    {
        #region Instance Fields

        private readonly Exception m_Exception;
        private readonly string m_AssemblyFilename;

        #endregion

        #region Instance Properties

        public Exception Exception
        {
            get { return m_Exception; }
        }

        public string AssemblyFilename
        {
            get { return m_AssemblyFilename; }
        }

        #endregion

        #region Constructors

        /// <summary>
        /// Leaves Exception null.
        /// </summary>
        public AddExtensionFinishEventArgs(string pAssemblyFilename)
        {
            m_AssemblyFilename = pAssemblyFilename;
        }

        /// <summary>
        /// Leaves AssemblyFilename null.
        /// </summary>
        public AddExtensionFinishEventArgs(Exception pException)
        {
            m_Exception = pException;
        }

        #endregion
    }
}
