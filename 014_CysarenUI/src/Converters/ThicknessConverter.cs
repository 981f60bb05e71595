using System;

using System.Linq;
using System.Windows;
using System.Windows.Data;

namespace Cysaren.UI.Converters
{
    /// <summary>
    /// ThicknessConverter is an <see cref="IValueConverter"/> that converts from a <see
    /// cref="Thickness"/> to a different one.
    /// </summary>
    public class ThicknessConverter : IValueConverter
    {
        /// <summary>
        /// Gets or sets the bottom offest.
        /// </summary>
        ///
        /// <value>
        /// The bottom offest.
        /// </value>
        public double Bottom { get; set; }

        /// <summary>
        /// Gets or sets the left offset.
        /// </summary>
        ///
        /// <value>
        /// The left offset.
        /// </value>
        public double Left { get; set; }

        /// <summary>
        /// Gets or sets the right offset.
        /// </summary>
        ///
        /// <value>
        /// The right offset.
        /// </value>
        public double Right { get; set; }

        /// <summary>
        /// Gets or sets the top eoffest.
        /// </summary>
        ///
        /// <value>
        /// The top coordinates offest.
        /// </value>
        public double Top { get; set; }

        /// <summary>
        /// Converts a value.
        /// </summary>
        ///
        /// <param name="pValue">
        /// The value that is produced by the binding source.
        /// </param>
        /// <param name="pTargetType">
        /// The type to convert to.
        /// </param>
        /// <param name="pParameter">
        /// The converter parameter to use.
        /// </param>
        /// <param name="pCulture">
        /// The culture to use in the converter.
        /// </param>
        ///
        /// <returns>
        /// A converted value.
        /// </returns>
        public object Convert(object pValue, Type pTargetType, object pParameter, System.Globalization.CultureInfo pCulture)
        {
            // The unboxing cast throws if the bound value is null or not a Thickness, so this
            // converter only fits Thickness-typed sources.
            Thickness thickness = (Thickness)pValue;

            // Thickness is a struct, so these additions change the unboxed copy and leave the
            // source value untouched. For example, a source of 5,5,5,5 with Left set to 10 yields
            // 15,5,5,5.
            thickness.Left += this.Left;
            thickness.Top += this.Top;
            thickness.Right += this.Right;
            thickness.Bottom += this.Bottom;

            // The offsets are added, not assigned, so negative offsets shrink the margin and can
            // make a side negative.
            return thickness;
        }

        /// <summary>
        /// Not supported.
        /// </summary>
        ///
        /// <param name="pValue">
        /// The value that is produced by the binding target.
        /// </param>
        /// <param name="pTargetType">
        /// The type to convert to.
        /// </param>
        /// <param name="pParameter">
        /// The converter parameter to use.
        /// </param>
        /// <param name="pCulture">
        /// The culture to use in the converter.
        /// </param>
        ///
        /// <returns>
        /// Nothing is returned, throws <see cref="InvalidOperationException"/>.
        /// </returns>
        public object ConvertBack(object pValue, Type pTargetType, object pParameter, System.Globalization.CultureInfo pCulture) 
        {
            throw new InvalidOperationException("Converter cannot convert back.");
        }
    }
}
