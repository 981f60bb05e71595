using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using System.Reflection;
using Jam.Observables;
using Jam.ResourceUtils;
using Jam.Validation;

namespace Cysaren.ServerSentinel.Metadata
{
  /// <summary>
  /// Metadata of one property of the edited object: its value (read from and written to the edited
  /// object), whether it is enabled and editable, the choices offered for it, the extra settings of
  /// its editor and its validation rules. Properties nested in it are enabled while
  /// AreChildrenEnabled is true (for a boolean property: while it is checked).
  /// </summary>
  public class PropertyMetadata<TClass, TProperty> : MemberMetadataBase<TClass>, IPropertyMetadata<TClass, TProperty>
  {
    private readonly PropertyInfo _PropertyInfo;

    public PropertyMetadata(PropertyInfo pPropertyInfo, IHasMemberMetadata pParent, TClass pEditObject)
      : base(ResourceProviderExtensions.GetDisplayName(pPropertyInfo), pParent, pEditObject)
    {
      if (pPropertyInfo == null) { throw new ArgumentNullException(@"pPropertyInfo"); }

      _PropertyInfo = pPropertyInfo;
      IsEnabled = true;
      IsEditable = pPropertyInfo.CanWrite;
      AreChildrenEnabled = true;
    }

    #region Properties

    public PropertyInfo PropertyInfo { get { return _PropertyInfo; } }

    public Type PropertyType { get { return typeof(TProperty); } }

    public IAdditionalPropertyMetadataSettings AdditionalSettings
    {
      get { return GetValue<IAdditionalPropertyMetadataSettings>("AdditionalSettings"); }
      set { SetValue(value, "AdditionalSettings"); }
    }

    public bool IsEnabled { get { return GetValue<bool>("IsEnabled"); } set { SetValue(value, "IsEnabled"); } }

    public bool IsEditable { get { return GetValue<bool>("IsEditable"); } set { SetValue(value, "IsEditable"); } }

    public bool AreChildrenEnabled
    {
      get { return GetValue<bool>("AreChildrenEnabled"); }
      set
      {
        if (!SetValue(value, "AreChildrenEnabled")) { return; }
        foreach (var lChild in MemberMetadata.OfType<IPropertyMetadata>())
        {
          lChild.IsEnabled = value;
        }
      }
    }

    /// <summary>
    /// Computes AreChildrenEnabled from the value each time the value changes.
    /// </summary>
    public Func<TProperty, bool> AreChildrenEnabledFunc { get; set; }

    public IEnumerable<IDisplayNameValuePair<TProperty>> ItemsSource
    {
      get { return GetValue<IEnumerable<IDisplayNameValuePair<TProperty>>>("ItemsSource"); }
      set { SetValue(value, "ItemsSource"); }
    }

    IEnumerable<IDisplayNameValuePair<object>> IPropertyMetadata.ItemsSource
    {
      get
      {
        var lItems = ItemsSource;
        return lItems == null ? null : lItems.Select(i => (IDisplayNameValuePair<object>)new DisplayNameValuePair<object>(i.Value, i.DisplayName)).ToList();
      }
    }

    public Action UpdateItemsSourceAction { get; set; }

    /// <summary>
    /// The value of the property on the edited object.
    /// </summary>
    public TProperty Value
    {
      get { return (TProperty)_PropertyInfo.GetValue(EditObject, null); }
      set
      {
        if (Equals(Value, value)) { return; }

        _PropertyInfo.SetValue(EditObject, value, null);
        OnPropertyChanged("Value");

        if (AreChildrenEnabledFunc != null) { AreChildrenEnabled = AreChildrenEnabledFunc(value); }
      }
    }

    object IValueMetadata.Value
    {
      get { return Value; }
      set { Value = (TProperty)value; }
    }

    #endregion

    /// <summary>
    /// Hands on to the class metadata this property belongs to (through its groups), which calls
    /// pAction with the other property's value now and on each of its changes.
    /// </summary>
    public void OnPropertyChanged<TOther>(Expression<Func<TClass, TOther>> pPropertySelector, Action<TOther> pAction)
    {
      var lParent = Parent;
      while (!(lParent is IClassMetadata<TClass>) && lParent is IMemberMetadata) { lParent = ((IMemberMetadata)lParent).Parent; }

      var lClassMetadata = lParent as IClassMetadata<TClass>;
      if (lClassMetadata == null) { throw new InvalidOperationException(@"The property metadata belongs to no class metadata."); }
      lClassMetadata.OnPropertyChanged(pPropertySelector, pAction);
    }

    #region Validation

    public void AddValidation(Func<TProperty, bool> pValidationFunc, string pMessage, ValidationSeverity pValidationSeverity = ValidationSeverity.Medium)
    {
      if (pValidationFunc == null) { throw new ArgumentNullException(@"pValidationFunc"); }

      ValidationRules.Add(() => Value, pValidationFunc, pMessage, pValidationSeverity);
    }

    public void AddValidation(IValidator pValidator, ValidationSeverity pValidationSeverity = ValidationSeverity.Medium)
    {
      AddValidation(pValidator, null, pValidationSeverity);
    }

    /// <summary>
    /// Without a message, the message of the validator's result is not known in advance, so the
    /// rule reports the property's display name.
    /// </summary>
    public void AddValidation(IValidator pValidator, string pMessage, ValidationSeverity pValidationSeverity = ValidationSeverity.Medium)
    {
      if (pValidator == null) { throw new ArgumentNullException(@"pValidator"); }

      ValidationRules.Add(() => Value, i => pValidator.Validate(i).IsValid, pMessage ?? DisplayName, pValidationSeverity);
    }

    public void AddValidation(Func<object, bool> pValidationFunc, string pMessage, ValidationSeverity pValidationSeverity = ValidationSeverity.Medium)
    {
      if (pValidationFunc == null) { throw new ArgumentNullException(@"pValidationFunc"); }

      ValidationRules.Add(() => Value, i => pValidationFunc(i), pMessage, pValidationSeverity);
    }

    /// <summary>
    /// Checks the rules of this property and of the properties nested in it; the result is shown
    /// through IDataErrorInfo.
    /// </summary>
    public void Validate()
    {
      OnPropertyChanged("Value");
      foreach (var lChild in MemberMetadata.OfType<IPropertyMetadata>())
      {
        lChild.Validate();
      }
    }

    #endregion
  }
}
