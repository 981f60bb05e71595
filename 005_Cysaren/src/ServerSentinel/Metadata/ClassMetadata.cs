/*
 * Root metadata for one edited object that indexes each created property metadata by property name
 * and lets callers react to that property's value. OnPropertyChanged works whether it is called
 * before or after the property is declared. If the property is already indexed, it subscribes at
 * once; otherwise it waits for PropertyMetadataCreated to report a matching name. Validate runs
 * validation on every indexed property.
 */
using System;
using System.Collections.Generic;
using System.Linq.Expressions;
using Cysaren.ExtensionMethods;
using Jam.Observables;

namespace Cysaren.ServerSentinel.Metadata
{
  public class ClassMetadata<TClass> : MetadataBase<TClass>, IClassMetadata<TClass>
  {
    private readonly IDictionary<string, IPropertyMetadata> _Metadata = new Dictionary<string, IPropertyMetadata>();
    public ClassMetadata(TClass pEditObject) : base(pEditObject) { }

    public void OnPropertyChanged<TProperty>(Expression<Func<TClass, TProperty>> pPropertySelector, Action<TProperty> pAction)
    {
      IPropertyMetadata _PropertyMetadata;
      var _PropertyInfo = pPropertySelector.GetPropertyName();
      if (_Metadata.TryGetValue(_PropertyInfo, out _PropertyMetadata)) { OnPropertyChanged(_PropertyMetadata, pAction); return; }

      // The handler stays attached after it matches, and it compares by name against each later
      // created property, including properties created inside groups.
      PropertyMetadataCreated += (i, x) =>
      {
        if (!x.PropertyMetadata.PropertyInfo.Name.Equals(_PropertyInfo)) { return; }
        OnPropertyChanged(x.PropertyMetadata, pAction);
      };
    }

    protected override void OnPropertyMetadataCreated(IPropertyMetadata<TClass> pPropertyMetadata)
    {
      base.OnPropertyMetadataCreated(pPropertyMetadata);
      // The base call raises PropertyMetadataCreated before this Add, so pending subscribers
      // attach first; Add throws on a duplicate name, so each property name can be declared once.
      _Metadata.Add(pPropertyMetadata.PropertyInfo.Name, pPropertyMetadata);
    }

    private static void OnPropertyChanged<T>(IPropertyMetadata i, Action<T> x)
    {
      i.PropertyChanged += (o, args) =>
      {
        if (!Equals(args.PropertyName, @"Value")) { return; }
        x(((IPropertyMetadata<TClass, T>)i).Value);
      };
      // The callback runs right away with the current value and then again on each "Value" change;
      // T must match the property type or the cast throws.
      x(((IPropertyMetadata<TClass, T>)i).Value);
    }

    public virtual void Validate()
    {
      _Metadata.Values.ForEach(i => i.Validate());
    }
  }
}
