/*
 * A bar item that shows a check box with an icon and caption, and a hover tip, all driven by the
 * item's own properties. The constructor builds a tip whose header binds to Content and whose body
 * binds to Hint. It then gives the check editor a template that draws Glyph beside Content. Each
 * binding uses the item itself as its source, so later changes to Content or Glyph update the tip
 * and the editor without rebuilding them.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Media;
using DevExpress.Xpf.Bars;
using DevExpress.Xpf.Core;
using DevExpress.Xpf.Editors.Settings;

namespace Cysaren.DevExpressComponents.Controls {
    public class BarCheckBoxItem : BarEditItem {
        public BarCheckBoxItem() {
            EditHorizontalAlignment = HorizontalAlignment.Left;
            SuperTip = new SuperTip();
            SuperTipHeaderItem superTipHeaderItem = new SuperTipHeaderItem();
            // Setting Source to the item makes the path resolve on this item rather than on the
            // tip's data context.
            Binding binding1 = new Binding("Content") {Source = this};
            superTipHeaderItem.SetBinding(SuperTipItem.ContentProperty, binding1);
            SuperTipItem superTipItem2 = new SuperTipItem();
            Binding binding2 = new Binding("Hint") {Source = this};
            superTipItem2.SetBinding(SuperTipItem.ContentProperty, binding2);
            SuperTip.Items.Add(superTipHeaderItem);
            SuperTip.Items.Add(superTipItem2);

            // The template's bindings point at this item, not at the presented content, so the
            // placeholder object's value is never read and the caption comes from the item's
            // Content instead.
            EditSettings = new CheckEditSettings {
                Content = new object(),
                ContentTemplate = CreateTemplate()
            };
        }

        public object Content {
            get { return GetValue(ContentProperty); }
            set { SetValue(ContentProperty, value); }
        }

        public ImageSource Glyph {
            get { return (ImageSource) GetValue(GlyphProperty); }
            set { SetValue(GlyphProperty, value); }
        }

        /// <summary>
        /// The icon and caption sit side by side at their natural widths. With no Glyph,
        /// the image stays empty but still keeps its 3-unit right margin.
        /// </summary>
        DataTemplate CreateTemplate() {
            FrameworkElementFactory root = new FrameworkElementFactory(typeof(StackPanel));
            root.SetValue(StackPanel.OrientationProperty, Orientation.Horizontal);

            FrameworkElementFactory glyph = new FrameworkElementFactory(typeof(Image));
            glyph.SetValue(FrameworkElement.MarginProperty, new Thickness(0, 0, 3, 0));
            glyph.SetValue(Grid.ColumnProperty, 0);
            glyph.SetValue(Image.SourceProperty, new Binding("Glyph") {Source = this});
            // Stretch.None draws the glyph at its native size instead of scaling it to the row.
            glyph.SetValue(Image.StretchProperty, Stretch.None);
            root.AppendChild(glyph);


            FrameworkElementFactory content = new FrameworkElementFactory(typeof(ContentPresenter));
            content.SetValue(Grid.ColumnProperty, 1);
            content.SetValue(ContentControl.ContentProperty, new Binding("Content") {Source = this});
            root.AppendChild(content);

            // Each item builds its own template, because the bindings capture this particular
            // instance.
            return new DataTemplate {VisualTree = root};
        }

        public static readonly DependencyProperty ContentProperty = DependencyProperty.Register("Content", typeof(object), typeof(BarCheckBoxItem));
        public static readonly DependencyProperty GlyphProperty = DependencyProperty.Register("Glyph", typeof(ImageSource), typeof(BarCheckBoxItem));
    }
}
