using System;
using System.Collections.Generic;

namespace Cysaren.ExtensionMethods
{
    /// <summary>
    /// Extensions to exceptions
    /// </summary>
    public static class ExceptionExtensions
    {
        /// <summary>
        /// The messages of the exception and of its inner exceptions, joined with the separator.
        /// </summary>
        public static string GetExceptionMessage(this Exception pException, string pSeparator)
        {
            var lMessages = new List<string>();
            for (var lException = pException; lException != null; lException = lException.InnerException)
                lMessages.Add(lException.Message);
            return string.Join(pSeparator, lMessages);
        }
    }
}
