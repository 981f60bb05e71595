/*
 * Base for metadata containers that build an ordered member list for one edited object. Group and
 * Property create child metadata and forward the child's Created and Configured events up through
 * this instance, so events from nested groups reach the root. Each child is appended to
 * MemberMetadata only after its content or configuration callback has run.
 */
using System;
using System.Collections.Generic;
using System.Linq.Expressions;
using Cysaren.ExtensionMethods;
using Jam.Observables;

namespace Cysaren.ServerSentinel.Metadata
{
  public abstract class MetadataBase<TClass> : ObservableObject, IAddMetadata<TClass>, IHasMemberMetadata
  {
    public event EventHandler<PropertyMetadataCreatedEventArgs<TClass>> PropertyMetadataConfigured;
    public event EventHandler<PropertyMetadataCreatedEventArgs<TClass>> PropertyMetadataCreated;

    private readonly IList<IMemberMetadata> _MemberMetadata = new List<IMemberMetadata>();
    private readonly TClass _EditObject;

    public TClass EditObject { get { return _EditObject; } }
    public ICollection<IMemberMetadata> MemberMetadata { get { return _MemberMetadata; } }

    protected MetadataBase(TClass pEditObject)
    {
      _EditObject = pEditObject;
    }

    protected virtual void OnPropertyMetadataConfigured(IPropertyMetadata<TClass> pPropertyMetadata)
    {
      if (PropertyMetadataConfigured == null) { return; }
      PropertyMetadataConfigured(this, new PropertyMetadataCreatedEventArgs<TClass>(pPropertyMetadata));
    }
    protected virtual void OnPropertyMetadataCreated(IPropertyMetadata<TClass> pPropertyMetadata)
    {
      if (PropertyMetadataCreated == null) { return; }
      PropertyMetadataCreated(this, new PropertyMetadataCreatedEventArgs<TClass>(pPropertyMetadata));
    }

    public void Group(string pGroupName, Action<IAddMetadata<TClass>> pContent)
    {
      // Null or empty names are rejected before any child is created.
      if (string.IsNullOrEmpty(pGroupName)) { throw new ArgumentException(@"Group name", @"pGroupName"); }
      if (pContent == null) { throw new ArgumentNullException(@"pContent"); }

      var _Metadata = new GroupMetadata<TClass>(pGroupName, this, EditObject);
      // Forwarding makes properties declared inside the group visible to root listeners, such as
      // ClassMetadata's name index.
      _Metadata.PropertyMetadataConfigured += (i, x) => OnPropertyMetadataConfigured(x.PropertyMetadata);
      _Metadata.PropertyMetadataCreated += (i, x) => OnPropertyMetadataCreated(x.PropertyMetadata);

      // The content callback fills the group first; if it throws, the group is never added to the
      // list.
      pContent(_Metadata);
      _MemberMetadata.Add(_Metadata);
    }

    public void Property<TProperty>(Expression<Func<TClass, TProperty>> pPropertySelector, Action<IPropertyMetadata<TClass, TProperty>> pPropertyMetadata = null)
    {
      if (pPropertySelector == null) { throw new ArgumentNullException(@"pPropertySelector"); }
      var _Metadata = new PropertyMetadata<TClass, TProperty>(pPropertySelector.GetPropertyInfo(), this, EditObject);

      _Metadata.PropertyMetadataConfigured += (i, x) => OnPropertyMetadataConfigured(x.PropertyMetadata);
      _Metadata.PropertyMetadataCreated += (i, x) => OnPropertyMetadataCreated(x.PropertyMetadata);
      // Bool properties control whether their children are enabled: the func maps each new value,
      // and the current value sets the initial state, so true enables the children.
      if (typeof(TProperty) == typeof(bool))
      {
        _Metadata.AreChildrenEnabledFunc = i => (bool)(object)i;
        _Metadata.AreChildrenEnabled = (bool)(object)_Metadata.Value;
      }

      // Created fires before the caller's configure callback so listeners attach early; Configured
      // fires afterwards, so its listeners see the final settings.
      OnPropertyMetadataCreated(_Metadata);
      if (pPropertyMetadata != null) { pPropertyMetadata(_Metadata); }
      OnPropertyMetadataConfigured(_Metadata);
      _MemberMetadata.Add(_Metadata);
    }
  }
}
