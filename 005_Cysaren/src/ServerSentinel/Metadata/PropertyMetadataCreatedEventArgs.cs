/*
 * Event payload that carries one property metadata; MetadataBase uses it for both the
 * PropertyMetadataCreated and the PropertyMetadataConfigured events.
 */
using System;
using Cysaren.ExtensionMethods;

namespace Cysaren.ServerSentinel.Metadata
{
  public class PropertyMetadataCreatedEventArgs<TClass> : EventArgs
  {
    private readonly IPropertyMetadata<TClass> _PropertyMetadata;
    public IPropertyMetadata<TClass> PropertyMetadata { get { return _PropertyMetadata; } }

    public PropertyMetadataCreatedEventArgs(IPropertyMetadata<TClass> pPropertyMetadata)
    {
      _PropertyMetadata = pPropertyMetadata;
    }
  }
}
