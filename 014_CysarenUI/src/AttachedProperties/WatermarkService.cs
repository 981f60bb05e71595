/*
 * Attached Watermark property that overlays a WatermarkAdorner on a control whose Text is empty
 * or, if the control has no Text property, on an ItemsControl with no items. Setting the property
 * hooks Loaded and the keyboard focus events, and for ItemsControls also the item generator and
 * ItemsSource change notifications. Each handler calls ShouldShowWatermark, then adds or removes
 * adorners through the control's AdornerLayer. A static dictionary maps each
 * ItemContainerGenerator back to its ItemsControl so generator events can find their control.
 * Entries are added on attach, removed on Unloaded and added again on Loaded.
 */
using Cysaren.UI.Adorners;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Reflection;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Documents;

namespace Cysaren.UI.AttachedProperties
{
    public static class WatermarkService
    {
        /// <summary>
        /// The default is null, and any change, including a change back to null, runs
        /// OnWatermarkChanged.
        /// </summary>
        public static readonly DependencyProperty WatermarkProperty =
            DependencyProperty.RegisterAttached(
                "Watermark",
                typeof(object),
                typeof(WatermarkService),
                new FrameworkPropertyMetadata((object)null, OnWatermarkChanged));

        public static object GetWatermark(DependencyObject pDependencyObject)
        {
            return pDependencyObject.GetValue(WatermarkProperty);
        }

        public static void SetWatermark(DependencyObject pDependencyObject, object pValue)
        {
            pDependencyObject.SetValue(WatermarkProperty, pValue);
        }

        /// <summary>
        /// Keyed by ItemContainerGenerator because the generator is the sender of ItemsChanged
        /// events; the value is the control that owns it.
        /// </summary>
        private static readonly Dictionary<object, ItemsControl> mItemsControls = new Dictionary<object, ItemsControl>();

        private static void OnWatermarkChanged(DependencyObject pDependencyObject, DependencyPropertyChangedEventArgs e)
        {
            // The target must be a Control, since any other DependencyObject fails this cast. Each
            // -= before += keeps a handler from being attached twice when the property changes
            // more than once.
            Control control = (Control)pDependencyObject;
            control.Loaded -= Control_Loaded;
            control.Loaded += Control_Loaded;

            if (pDependencyObject is ItemsControl itemsControl)
            {
                AttachItemsControl(itemsControl);
                itemsControl.Unloaded -= ItemsControl_Unloaded;
                itemsControl.Unloaded += ItemsControl_Unloaded;
            }

            // for Text property  
            if (pDependencyObject is UIElement)
            {
                control.GotKeyboardFocus -= Control_GotKeyboardFocus;
                control.GotKeyboardFocus += Control_GotKeyboardFocus;
                // Losing focus reuses the Loaded handler, which shows the watermark again if the
                // text is still empty.
                control.LostKeyboardFocus -= Control_Loaded;
                control.LostKeyboardFocus += Control_Loaded;
            }
        }

        private static void AttachItemsControl(ItemsControl itemsControl)
        {
            // for Items property  
            itemsControl.ItemContainerGenerator.ItemsChanged -= ItemGeneratorItemsChanged;
            itemsControl.ItemContainerGenerator.ItemsChanged += ItemGeneratorItemsChanged;
            // The indexer overwrites any earlier entry, so attaching the same control again adds
            // no duplicate.
            mItemsControls[itemsControl.ItemContainerGenerator] = itemsControl;

            // Descriptor for ItemsSource on the control's concrete type; ItemsChanged runs
            // whenever a new source is assigned.
            DependencyPropertyDescriptor listener = DependencyPropertyDescriptor.FromProperty(
                ItemsControl.ItemsSourceProperty, itemsControl.GetType());

            listener.RemoveValueChanged(itemsControl, ItemsChanged);
            listener.AddValueChanged(itemsControl, ItemsChanged);
        }

        /// <summary>
        /// Undoes AttachItemsControl so that neither the static dictionary nor the descriptor keeps
        /// a reference to the control after it unloads; Control_Loaded attaches it again on the
        /// next load.
        /// </summary>
        private static void ItemsControl_Unloaded(object pSender, RoutedEventArgs pRoutedEventArgs)
        {
            ItemsControl itemsControl = (ItemsControl)pSender;
            itemsControl.ItemContainerGenerator.ItemsChanged -= ItemGeneratorItemsChanged;
            mItemsControls.Remove(itemsControl.ItemContainerGenerator);
            DependencyPropertyDescriptor.FromProperty(ItemsControl.ItemsSourceProperty, itemsControl.GetType())
                .RemoveValueChanged(itemsControl, ItemsChanged);
        }

        /// <summary>
        /// Removes the watermark when focus arrives on an empty control, so the user types without
        /// it; controls with content are left as they are.
        /// </summary>
        private static void Control_GotKeyboardFocus(object pSender, RoutedEventArgs pRoutedEventArgs)
        {
            Control control = (Control)pSender;

            if (ShouldShowWatermark(control))
            {
                RemoveWatermark(control);
            }
        }


        private static void Control_Loaded(object pSender, RoutedEventArgs pRoutedEventArgs)
        {
            UIElement control = (UIElement)pSender;

            // Restores the item tracking dropped by an earlier Unloaded, but only while a
            // watermark is set.
            if (control is ItemsControl itemsControl && GetWatermark(itemsControl) != null)
            {
                AttachItemsControl(itemsControl);
            }

            if (ShouldShowWatermark(control))
            {
                ShowWatermark(control);
            }
        }

        private static void ItemsChanged(object pSender, EventArgs pEventArgs)
        {
            ItemsControl control = (ItemsControl)pSender;

            // A null ItemsSource always shows the watermark, without checking Text or Items.
            if (control.ItemsSource != null)
            {
                if (ShouldShowWatermark(control))
                {
                    ShowWatermark(control);
                }
                else
                {
                    RemoveWatermark(control);
                }
            }
            else
                ShowWatermark(control);
        }

        private static void ItemGeneratorItemsChanged(object pSender, ItemsChangedEventArgs pItemsChangedEventArgs)
        {
            // Generators not found in the dictionary, such as those of unloaded controls, are
            // ignored.
            if (mItemsControls.TryGetValue(pSender, out ItemsControl control))
            {
                if (ShouldShowWatermark(control))
                {
                    ShowWatermark(control);
                }
                else
                {
                    RemoveWatermark(control);
                }
            }
        }

        /// <summary>
        /// Hides each WatermarkAdorner before removing it from the layer; adorners of other types
        /// on the control stay in place.
        /// </summary>
        private static void RemoveWatermark(UIElement pControl)
        {
            AdornerLayer layer = AdornerLayer.GetAdornerLayer(pControl);

            // layer could be null if control is no longer in the visual tree  
            if (layer != null)
            {
                Adorner[] adorners = layer.GetAdorners(pControl);

                if (adorners == null)
                {
                    return;
                }

                for (int i = 0; i < adorners.Length; i++)
                {
                    if (adorners[i] is WatermarkAdorner)
                    {
                        adorners[i].Visibility = Visibility.Hidden;
                        layer.Remove(adorners[i]);
                    }
                }
            }
        }

        /// <summary>
        /// Each call adds one new WatermarkAdorner carrying the control's current Watermark value.
        /// </summary>
        private static void ShowWatermark(UIElement pControl)
        {
            AdornerLayer layer = AdornerLayer.GetAdornerLayer(pControl);

            // layer could be null if control is no longer in the visual tree  
            if (layer != null)
                layer.Add(new WatermarkAdorner(pControl, GetWatermark(pControl)));
        }

        /// <summary>
        /// Reflection on a public Text property decides first, so a ComboBox is judged by its Text
        /// and not its Items. ItemsControls without Text show the watermark when Items.Count is 0,
        /// and anything else returns false; for example, a TextBox whose Text is "" returns true.
        /// </summary>
        private static bool ShouldShowWatermark(UIElement pControl)
        {
            PropertyInfo field = pControl.GetType().GetProperty("Text");

            if (field != null)
            {
                return (string.IsNullOrEmpty(field.GetValue(pControl, null).ToString()));
            }

            if (pControl is ItemsControl itemsControl)
            {
                return (itemsControl.Items.Count == 0);
            }

            return false;
        }
    }
}
