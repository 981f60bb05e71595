/*
 * Chooses a DataTemplate by comparing a bound value with the fixed values listed in
 * ValueTemplatePairCollection, and makes that choice again whenever the bound value changes.
 * SelectTemplate attaches the Binding to the container through a private attached property. When
 * that property changes, its callback clears and restores the ContentPresenter's Content, which
 * makes WPF call SelectTemplate again. The value-to-template dictionary is built on the first
 * selection and reused after that.
 */
using System.Globalization;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Markup;
using Cysaren.ExtensionMethods;

namespace Cysaren.ServerSentinel.GUI.Selectors
{
    [ContentProperty("ValueTemplatePairCollection")]
    public class ValueBasedDataTemplateSelector : DataTemplateSelector
    {
        /// <summary>
        /// Each container keeps its own bound value here, so one selector instance can serve many
        /// containers.
        /// </summary>
        private static readonly DependencyProperty _BindingProperty = DependencyProperty.RegisterAttached(
            "Value",
            typeof(object),
            typeof(ValueBasedDataTemplateSelector),
            new PropertyMetadata(OnBindingPropertyChanged));

        private readonly ValueTemplatePairCollection _ValueTemplatePairCollection =
            new ValueTemplatePairCollection();

        private Binding _Binding;
        private System.Collections.Generic.IDictionary<object, DataTemplate> _Dictionary;
        private DataTemplate _DefaultTemplate;

        public Binding Binding
        {
            get { return this._Binding; }
            set { this._Binding = value; }
        }

        public DataTemplate DefaultTemplate
        {
            get { return this._DefaultTemplate; }
            set { this._DefaultTemplate = value; }
        }

        public ValueTemplatePairCollection ValueTemplatePairCollection
        {
            get { return this._ValueTemplatePairCollection; }
        }

        private static void OnBindingPropertyChanged(DependencyObject pContentPresenter, DependencyPropertyChangedEventArgs pE)
        {
            UpdateContentPresenter(pContentPresenter);
        }

        public override DataTemplate SelectTemplate(object pItem, DependencyObject pContainer)
        {
            // The binding is attached only once per container, so repeated selections do not
            // rebind it.
            if (!BindingOperations.IsDataBound(pContainer, _BindingProperty))
            {
                BindingOperations.SetBinding(pContainer, _BindingProperty, this.Binding);
            }

            if(this._Dictionary == null)
            {
                // Keys are compared with the values' own Equals, so a boxed int 1 does not match a
                // long 1. Duplicate or null Values make ToDictionary throw.
                this._Dictionary = this._ValueTemplatePairCollection.ToDictionary(vtp => vtp.Value,
                                                                                  vtp => vtp.DataTemplate);
            }

            var lValue = pContainer.GetValue(_BindingProperty);
            if (lValue == null)
                return this.DefaultTemplate;

            // For example, with pairs Running→A and Stopped→B, a bound value of Stopped gives B.
            // Any other value is looked up with DefaultTemplate as the fallback.
            return this._Dictionary.GetOrDefault(lValue, this.DefaultTemplate);
        }

        private static void UpdateContentPresenter(DependencyObject pObject)
        {
            var lContentPresenter = pObject as ContentPresenter;
            if (lContentPresenter != null)
            {
                // Setting Content to null and then back to the same object makes the presenter
                // choose its template again, because assigning the same value alone raises no
                // change.
                object lContent = lContentPresenter.Content;
                lContentPresenter.Content = null;
                lContentPresenter.Content = lContent;
                return;
            }

            // Only ContentPresenter containers are supported, so any other container throws when
            // its bound value changes.
            throw new System.NotSupportedException(string.Format(
                CultureInfo.CurrentCulture, "Type '{0}' is not supported.", pObject.GetType()));
        }
    }

    public class ValueTemplatePair
    {
        private DataTemplate _DataTemplate;
        private object _Value;

        public DataTemplate DataTemplate
        {
            get { return this._DataTemplate; }
            set { this._DataTemplate = value; }
        }

        public object Value
        {
            get { return this._Value; }
            set { this._Value = value; }
        }
    }

    public class ValueTemplatePairCollection : System.Collections.ObjectModel.Collection<ValueTemplatePair>
    {
    }
}
