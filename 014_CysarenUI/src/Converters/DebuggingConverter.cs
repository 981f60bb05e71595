using System;
using System.Windows.Data;
using System.Diagnostics;

namespace Cysaren.UI.Converters
{
	/// <summary>
	/// DebuggingConverter is an <see cref="IValueConverter"/> which performs a no operation and can
	/// be a placeholder to debug bindings.
	/// </summary>
	public class DebuggingConverter : IValueConverter
	{
        /// <summary>
        /// Gets or sets a value indicating whether [automatic break].
        /// </summary>
        ///
        /// <value>
        /// <c>true</c> if [automatic break]; otherwise, <c>false</c>.
        /// </value>
        public bool AutoBreak { get; set; }

        /// <summary>
        /// Converts the specified p value.
        /// </summary>
        ///
        /// <param name="pValue">
        /// The p value.
        /// </param>
        /// <param name="pTargetType">
        /// Type of the p target.
        /// </param>
        /// <param name="pParameter">
        /// The p parameter.
        /// </param>
        /// <param name="pCulture">
        /// The p culture.
        /// </param>
        ///
        /// <returns>
        /// The converted value.
        /// </returns>
        public object Convert(object pValue, Type pTargetType, object pParameter, System.Globalization.CultureInfo pCulture) 
		{
			// Debugger.Break runs only when AutoBreak is set, letting a binding be inspected on
			// each conversion.
			if (this.AutoBreak)
			{
				// With no debugger attached, Debugger.Break may prompt to attach one or stop the
				// process, so AutoBreak belongs only in debug sessions.
				Debugger.Break();
            }
			// A non-null parameter replaces the bound value, so the parameter can force a fixed
			// value while the binding is being debugged.
			return (pParameter != null) ? pParameter : pValue;
		}

        /// <summary>
        /// Converts the back.
        /// </summary>
        ///
        /// <param name="pValue">
        /// The p value.
        /// </param>
        /// <param name="pTargetType">
        /// Type of the p target.
        /// </param>
        /// <param name="pParameter">
        /// The p parameter.
        /// </param>
        /// <param name="pCulture">
        /// The p culture.
        /// </param>
        ///
        /// <returns>
        /// The <paramref name="pValue" />.
        /// </returns>
        public object ConvertBack(object pValue, Type pTargetType, object pParameter, System.Globalization.CultureInfo pCulture)
		{
            if (this.AutoBreak)
            {
                Debugger.Break();
            }
			// ConvertBack ignores the parameter and always passes the target value straight back.
			return pValue;
		}
	}
}
