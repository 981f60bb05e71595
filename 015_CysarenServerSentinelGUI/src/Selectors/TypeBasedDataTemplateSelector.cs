/*
 * Chooses a WPF DataTemplate by the runtime type of a value read from each item through Path,
 * falling back to DefaultTemplate. XAML fills TypeTemplatePairCollection as content, and on the
 * first SelectTemplate call the pairs are copied into a Type-keyed dictionary that every later
 * call reuses.
 */
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Markup;
using Cysaren.ExtensionMethods;

namespace Cysaren.ServerSentinel.GUI.Selectors
{
    [ContentProperty("TypeTemplatePairCollection")]
    public class TypeBasedDataTemplateSelector : DataTemplateSelector
    {
        private readonly TypeTemplatePairCollection _TypeTemplatePairCollection = 
            new TypeTemplatePairCollection();
        private System.Collections.Generic.IDictionary<System.Type, DataTemplate> _Dictionary;
        private DataTemplate _DefaultTemplate;
        private PropertyPath _Path;

        public DataTemplate DefaultTemplate
        {
            get { return this._DefaultTemplate; }
            set { this._DefaultTemplate = value; }
        }

        public PropertyPath Path
        {
            get { return this._Path; }
            set { this._Path = value; }
        }

        public TypeTemplatePairCollection TypeTemplatePairCollection
        {
            get { return this._TypeTemplatePairCollection; }
        }

        public override DataTemplate SelectTemplate(object pItem, DependencyObject pContainer)
        {
            // The dictionary is built only once, so pairs added after the first selection are
            // never seen; ToDictionary throws ArgumentException if two pairs share a Type or a
            // Type is null.
            if (this._Dictionary == null)
            {
                this._Dictionary = this._TypeTemplatePairCollection.ToDictionary(ttp => ttp.Type,
                                                                                 ttp => ttp.DataTemplate);
            }

            var lValue = this.Path.GetValue(pItem);
            // A null value yields no template at all, not DefaultTemplate.
            if (lValue == null)
                return null;

            // Lookup is by exact type, so a value of a derived class does not match a pair whose
            // Type is its base class and gets the DefaultTemplate fallback instead.
            var lKey = lValue.GetType();
            return this._Dictionary.GetOrDefault(lKey, this.DefaultTemplate);
        }
    }

    public class TypeTemplatePair
    {
        private DataTemplate _DataTemplate;
        private System.Type _Type;

        public DataTemplate DataTemplate
        {
            get { return this._DataTemplate; }
            set { this._DataTemplate = value; }
        }

        public System.Type Type
        {
            get { return this._Type; }
            set { this._Type = value; }
        }
    }

    public class TypeTemplatePairCollection : System.Collections.ObjectModel.Collection<TypeTemplatePair>
    {
    }
}
