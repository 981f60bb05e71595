/*
 * Turns a member metadata into a left margin of 21 units per nesting level, where a member
 * directly under another member gets none.
 */
using System;
using System.Globalization;
using System.Windows;
using System.Windows.Data;
using Cysaren.ServerSentinel.Metadata;

namespace Cysaren.ServerSentinel.GUI.Controls
{
    public class RowIndentConverter : IValueConverter
    {
        public object Convert(object pValue, Type pTargetType, object pParameter, CultureInfo pCulture)
        {
            var indentLevel = 0;
            IMemberMetadata child = (IMemberMetadata) pValue;
            // Counts ancestors that are member metadata, stopping at the first parent that is not,
            // such as class metadata or null.
            while (child.Parent is IMemberMetadata parent)
            {
                indentLevel++;
                child = parent;
            }

            // Two member ancestors give 1 after this step, so the margin is 21; one member
            // ancestor gives 0.
            if (indentLevel > 0) indentLevel--;

            const double indentSize = 21d;
            return new Thickness(indentLevel * indentSize, 0, 0, 0);
        }

        public object ConvertBack(object pValue, Type pTargetType, object pParameter, CultureInfo pCulture)
        {
            // Conversion is one-way only, because a margin cannot be turned back into metadata.
            throw new NotSupportedException();
        }
    }
}
