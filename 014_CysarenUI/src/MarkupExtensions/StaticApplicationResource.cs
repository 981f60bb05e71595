/*
 * A XAML markup extension that looks up its key in the current application's resources at the
 * moment the markup is evaluated.
 */
using System;
using System.Windows;
using System.Windows.Markup;

namespace Cysaren.UI.MarkupExtensions
{
    [MarkupExtensionReturnType(typeof(object))]
    public class StaticApplicationResource : MarkupExtension
    {
        // Private Fields

        private object resourceKey;

        // Construction/Destruction

        public StaticApplicationResource(object pResourceKey)
        {
            ResourceKey = pResourceKey;
        }

        // Properties

        [ConstructorArgument("pResourceKey")]
        public object ResourceKey
        {
            get { return resourceKey; }
            set { resourceKey = value; }
        }

        // Base Class Overrides

        public override object ProvideValue(IServiceProvider pServiceProvider)
        {
            // A null key returns null without a lookup. A key that is not found also yields null,
            // because TryFindResource returns null rather than throwing.
            if (ResourceKey == null)
                return null;

            return Application.Current.TryFindResource(ResourceKey);
        }
    }
}
