/*
 * Declares a WPF user control that exposes four boolean dependency properties, so markup, styles
 * or bindings can set them on each instance. Three of them default to true and IsGripVisible
 * defaults to false. Each CLR property only reads or writes its registered value.
 */
using System.Windows;
using System.Windows.Controls;

namespace Cysaren.UI.Controls.MvvmTextEditor {
   /// <summary>
   /// Interaction logic for ToolbarTrayControl.xaml
   /// </summary>
   public partial class ToolbarTrayControl : UserControl {
      /// <summary>
      /// Each property is registered with ToolbarTrayControl as its owner, so its value is stored
      /// per control instance. The registered string names must match the CLR property names,
      /// because XAML and bindings find the properties by those names.
      /// </summary>
      public static readonly DependencyProperty
         HasFindButtonProperty =
            DependencyProperty.Register(
               "HasFindButton",
               typeof(bool),
               typeof(ToolbarTrayControl),
               new PropertyMetadata(true)),
         HasOpenButtonProperty =
            DependencyProperty.Register(
               "HasOpenButton",
               typeof(bool),
               typeof(ToolbarTrayControl),
               new PropertyMetadata(true)),
         HasSaveButtonProperty =
            DependencyProperty.Register(
               "HasSaveButton",
               typeof(bool),
               typeof(ToolbarTrayControl),
               new PropertyMetadata(true)),
         IsGripVisibleProperty =
            DependencyProperty.Register(
               "IsGripVisible", typeof(bool),
               typeof(ToolbarTrayControl),
               new UIPropertyMetadata(false));

      public ToolbarTrayControl() {
         // Loads the content defined in the control's XAML. It must run before any named child
         // element is used.
         InitializeComponent();
      }

      public bool HasFindButton {
         get { return (bool)GetValue(HasFindButtonProperty); }
         set { SetValue(HasFindButtonProperty, value); }
      }

      public bool HasOpenButton {
         get { return (bool)GetValue(HasOpenButtonProperty); }
         set { SetValue(HasOpenButtonProperty, value); }
      }

      public bool HasSaveButton {
         get { return (bool)GetValue(HasSaveButtonProperty); }
         set { SetValue(HasSaveButtonProperty, value); }
      }

      /// <summary>
      /// Unlike the other three flags, this one reads false until it is set.
      /// </summary>
      public bool IsGripVisible {
         get { return (bool)GetValue(IsGripVisibleProperty); }
         set { SetValue(IsGripVisibleProperty, value); }
      }
   }
}
