/*
 * Describes one editable property: its reflection info and type, switches for editing and enabling
 * it and its children, an optional list of choices, child entries, and validation. It also carries
 * a current value and raises change notifications through IValueMetadata.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using Jam.Validation;

namespace Cysaren.ServerSentinel.Metadata
{
    public interface IPropertyMetadata : IValueMetadata, IMemberMetadata, IHasMemberMetadata
    {
        IAdditionalPropertyMetadataSettings AdditionalSettings { get; set; }
        bool AreChildrenEnabled { get; set; }
        bool IsEditable { get; set; }
        bool IsEnabled { get; set; }
        /// <summary>
        /// The choices are label and value pairs typed as object, which relies on the pair
        /// interface's covariance for reference-typed values.
        /// </summary>
        IEnumerable<IDisplayNameValuePair<object>> ItemsSource { get; }
        PropertyInfo PropertyInfo { get; }
        Type PropertyType { get; }
        Action UpdateItemsSourceAction { get; set; }

        void Validate();
    }
}
