/*
 * Puts a Windows Forms tray icon in the notification area for a WPF Window and lets that window
 * hide to the tray instead of closing. On attach it hooks the window's Closing and Closed events
 * and builds the tray icon, taking its image from the behavior's Icon, else the window's icon,
 * else the entry assembly's file icon. Right-clicking the icon shows a DevExpress popup menu
 * filled through PopupMenuItems, or a WinForms context menu copied from those items when
 * UseWinFormsContextMenu is set. Double-clicking switches the window between restored, hidden and
 * shown. The Closing handler can ask the user whether to close or minimize and can remember the
 * answer in CloseOperation, while IsEnabled gates hiding, showing and both menus.
 */
namespace Cysaren.DevExpressComponents.Behaviors
{
    using System;
    using System.ComponentModel;
    using System.Drawing;
    using System.IO;
    using System.Linq;
    using System.Reflection;
    using System.Windows;
    using System.Windows.Forms;
    using System.Windows.Input;
    using System.Windows.Interactivity;
    using System.Windows.Media;
    using System.Windows.Media.Imaging;
    using DevExpress.Xpf.Bars;
    using ExtensionMethods;
    using static Jam.JamUtilsCore;
    using UI.TaskDialogs;
    using Jam.Win32Wrapper;

    /// <summary>
    /// Disposing releases the tray icon; the popup menu and event subscriptions are left as they
    /// are.
    /// </summary>
    public class NotifyIconBehavior : Behavior< Window >, IDisposable
    {
        #region Design

        /// <summary>
        /// Created in ResetNotifyIcon during attach, so it is null before attaching and after
        /// Dispose(true).
        /// </summary>
        private NotifyIcon notifyIcon;
        /// <summary>
        /// Created by the constructor; its Items collection is what PopupMenuItems exposes, so
        /// items declared in XAML land here before attach.
        /// </summary>
        private PopupMenu popupMenu;
        /// <summary>
        /// Read only when ResetNotifyIcon runs on attach, so it must be set before attaching; it
        /// also makes NotifyIcon_Click skip the DevExpress popup.
        /// </summary>
        private bool useWinFormsContextMenu;
        /// <summary>
        /// Shown as the description of the Close command in the Ask dialog.
        /// </summary>
        private string closeCommandDescription;
        /// <summary>
        /// Shown as the description of the minimize-to-tray command in the Ask dialog.
        /// </summary>
        private string minimizeCommandDescription;
        /// <summary>
        /// Read-only key, set once by CreatePopupMenu so outside code can fill the collection but
        /// not replace it.
        /// </summary>
        private static readonly DependencyPropertyKey popupMenuItemsPropertyKey = DependencyProperty.RegisterReadOnly( "PopupMenuItems", typeof( CommonBarItemCollection ), typeof( NotifyIconBehavior ), new PropertyMetadata() );

        public static readonly DependencyProperty PopupMenuItemsProperty = popupMenuItemsPropertyKey.DependencyProperty;
        /// <summary>
        /// Two-way by default so a choice remembered through the dialog's checkbox flows back to a
        /// bound source.
        /// </summary>
        public static readonly DependencyProperty CloseOperationProperty = DependencyProperty.Register( "CloseOperation", typeof ( CloseOperation ), typeof ( NotifyIconBehavior ), new FrameworkPropertyMetadata { BindsTwoWayByDefault = true } );
        /// <summary>
        /// The change callback swaps the tray image immediately once the tray icon exists.
        /// </summary>
        public static readonly DependencyProperty IconProperty = DependencyProperty.Register( "Icon", typeof ( BitmapSource ), typeof ( NotifyIconBehavior ), new PropertyMetadata( ( o, args ) => ( ( NotifyIconBehavior )( object )o ).OnIconChanged() ) );
        /// <summary>
        /// Defaults to true; the change callback pushes the value to both menu types.
        /// </summary>
        public static readonly DependencyProperty IsEnabledProperty = DependencyProperty.Register( "IsEnabled", typeof ( bool ), typeof ( NotifyIconBehavior ), new PropertyMetadata( ( object )true, ( o, args ) => ( ( NotifyIconBehavior )( object )o ).OnIsEnabledChanged() ) );

        /// <summary>
        /// Handled by a class binding on every Window, so any window carrying this behavior can
        /// route the command from its own UI.
        /// </summary>
        private static readonly RoutedCommand toggleMinimizeCommand = new RoutedCommand( "ToggleMinimizeCommand", typeof ( NotifyIconBehavior ) );

        public bool UseWinFormsContextMenu
        {
            get { return useWinFormsContextMenu; }
            set { useWinFormsContextMenu = value; }
        }

        public string CloseCommandDescription
        {
            get { return closeCommandDescription; }
            set { closeCommandDescription = value; }
        }

        public CloseOperation CloseOperation
        {
            get { return ( CloseOperation )GetValue( CloseOperationProperty ); }
            set { SetValue( CloseOperationProperty, value ); }
        }

        public BitmapSource Icon
        {
            get { return ( BitmapSource )GetValue( IconProperty ); }
            set { SetValue( IconProperty, value ); }
        }

        public bool IsEnabled
        {
            get { return ( bool )GetValue( IsEnabledProperty ); }
            set { SetValue( IsEnabledProperty, value ); }
        }

        public string MinimizeCommandDescription
        {
            get { return minimizeCommandDescription; }
            set { minimizeCommandDescription = value; }
        }

        public CommonBarItemCollection PopupMenuItems
        {
            get { return ( CommonBarItemCollection )GetValue( PopupMenuItemsProperty ); }
        }

        #endregion

        public static RoutedCommand ToggleMinimizeCommand
        {
            get { return toggleMinimizeCommand; }
        }

        static NotifyIconBehavior()
        {
            // The handler takes the first NotifyIconBehavior on the window; First() throws
            // InvalidOperationException if the window has none.
            CommandManager.RegisterClassCommandBinding( typeof ( Window ), new CommandBinding( toggleMinimizeCommand, ( o, args ) => ToggleMinimize( ( Window )o ) ) );
        }

        public NotifyIconBehavior()
        {
            // Built here rather than on attach so PopupMenuItems is non-null when XAML adds items.
            CreatePopupMenu();
        }

        /// <summary>
        /// ResetNotifyIcon needs AssociatedObject for its icon fallback and reads
        /// UseWinFormsContextMenu and PopupMenuItems, so it runs here and not in the constructor.
        /// </summary>
        protected override void OnAttached()
        {
            AssociatedObject.Closing += OnAssociatedObjectClosingHandler;
            AssociatedObject.Closed += OnAssociatedObjectClosedHandler;

            ResetNotifyIcon();

            base.OnAttached();
        }

        #region public bool IsDisposed

        public bool IsDisposed { get; private set; }

        #endregion

        #region public void Dispose()

        ~NotifyIconBehavior()
        {
            // Passes false so the finalizer thread never touches notifyIcon, which may already be
            // finalized.
            Dispose( false );
        }

        public void Dispose()
        {
            Dispose( true );
            GC.SuppressFinalize( this );
        }

        protected virtual void Dispose( bool pDisposing )
        {
            // The IsDisposed guard makes repeated calls no-ops.
            if ( !IsDisposed )
            {
                if ( pDisposing )
                {
                    if ( notifyIcon != null )
                    {
                        notifyIcon.Dispose();
                        notifyIcon = null;
                    }
                }

                IsDisposed = true;
            }
        }

        #endregion

        /// <summary>
        /// Encodes the image as PNG into memory, loads it as a Bitmap and gets an HICON from it.
        /// Icon.FromHandle does not own that handle, so the icon is copied into a new Icon before
        /// the handle is destroyed; if DestroyIcon throws, the copy is disposed and the exception
        /// rethrown.
        /// </summary>
        private static Icon GetIconFromBitmapSource( BitmapSource pImage )
        {
            using ( MemoryStream memoryStream = new MemoryStream() )
            {
                PngBitmapEncoder encoder = new PngBitmapEncoder();
                encoder.Frames.Add( BitmapFrame.Create( pImage ) );
                encoder.Save( memoryStream );
                Bitmap bitmap = new Bitmap( memoryStream );

                IntPtr hIcon = bitmap.GetHicon();

                Icon temp = System.Drawing.Icon.FromHandle( hIcon );
                Icon clonedIcon = new Icon( temp, temp.Size );

                try
                {
                    IconApi.DestroyIcon( hIcon );
                }
                catch ( Exception )
                {
                    clonedIcon.Dispose();
                    throw;
                }

                return clonedIcon;
            }
        }

        #region private void ResetNotifyIcon()

        private void ResetNotifyIcon()
        {
            notifyIcon = new NotifyIcon();

            if ( Icon != null )
            {
                notifyIcon.Icon = GetIconFromBitmapSource( Icon );
            }
            else if ( AssociatedObject.Icon != null )
            {
                // The window's Icon is cast with as, so only a BitmapSource image is converted.
                notifyIcon.Icon = GetIconFromBitmapSource( AssociatedObject.Icon as BitmapSource );
            }
            else
            {
                // Last fallback: the icon associated with the entry assembly's file.
                notifyIcon.Icon = System.Drawing.Icon.ExtractAssociatedIcon( Assembly.GetEntryAssembly().Location );
            }

            notifyIcon.Visible = true;

            notifyIcon.MouseClick += NotifyIcon_Click;
            notifyIcon.MouseDoubleClick += NotifyIcon_DoubleClick;

            // The WinForms menu is a snapshot of PopupMenuItems taken at attach, so items added
            // later are not mirrored. Any item other than a BarButtonItem or BarItemSeparator
            // throws NotSupportedException, which stops the attach.
            if ( UseWinFormsContextMenu )
            {
                notifyIcon.ContextMenuStrip = new ContextMenuStrip();

                foreach ( IBarItem barItem in PopupMenuItems )
                {
                    if ( barItem is BarButtonItem )
                    {
                        var barButtonItem = ( BarButtonItem )barItem;

                        // Clicking the strip item forwards to the DevExpress button's
                        // PerformClick, so commands bound to the button still run.
                        var toolStripItem = new ToolStripMenuItem( barButtonItem.Content.ToString(), null, ( o, args ) => barButtonItem.PerformClick() );
                        toolStripItem.Enabled = barButtonItem.IsEnabled;
                        // Keeps each strip item's enabled state in step with its source button
                        // after the snapshot.
                        barButtonItem.IsEnabledChanged += ( o, args ) => toolStripItem.Enabled = ( bool )args.NewValue;
                        notifyIcon.ContextMenuStrip.Items.Add( toolStripItem );
                    }
                    else if ( barItem is BarItemSeparator )
                    {
                        notifyIcon.ContextMenuStrip.Items.Add( new ToolStripSeparator() );
                    }
                    else
                    {
                        throw new NotSupportedException( "Unsupported context menu item. WinForms context menu is currently only supported for BarButtonItem and BarItemSeparator." );
                    }
                }
            }
        }

        #endregion

        #region private void OnIconChanged()

        /// <summary>
        /// Runs only when both exist: before attach the icon is picked up by ResetNotifyIcon, and
        /// clearing Icon keeps the last image.
        /// </summary>
        private void OnIconChanged()
        {
            if ( notifyIcon != null && Icon != null )
            {
                notifyIcon.Icon = GetIconFromBitmapSource( Icon );
            }
        }

        #endregion

        #region private void OnIsEnabledChanged()

        /// <summary>
        /// The WinForms strip exists only when UseWinFormsContextMenu was set at attach, hence the
        /// extra null check.
        /// </summary>
        private void OnIsEnabledChanged()
        {
            if ( popupMenu != null )
            {
                popupMenu.IsEnabled = IsEnabled;
            }

            if ( notifyIcon != null )
            {
                if ( notifyIcon.ContextMenuStrip != null )
                {
                    notifyIcon.ContextMenuStrip.Enabled = IsEnabled;
                }
            }
        }

        #endregion

        #region private void CreatePopupMenu()

        private void CreatePopupMenu()
        {
            // Absolute placement makes the offsets screen coordinates, which is why
            // NotifyIcon_Click fills them from Cursor.Position.
            popupMenu = new PopupMenu { Placement = System.Windows.Controls.Primitives.PlacementMode.Absolute };
            SetValue( popupMenuItemsPropertyKey, popupMenu.Items );
        }

        #endregion

        #region private void HideAssociatedObject()

        /// <summary>
        /// Does nothing while IsEnabled is false, so a disabled behavior never hides the window.
        /// </summary>
        private void HideAssociatedObject()
        {
            if ( IsEnabled )
            {
                AssociatedObject.Hide();
            }
        }

        #endregion

        #region private void ShowAssociatedObject()

        /// <summary>
        /// Does nothing while IsEnabled is false.
        /// </summary>
        private void ShowAssociatedObject()
        {
            if ( IsEnabled )
            {
                AssociatedObject.Show();
            }
        }

        #endregion

        #region private void ToggleMinimize()

        /// <summary>
        /// Visible and minimized: restored to Normal. Visible and Normal or Maximized: hidden.
        /// Hidden: shown again with its current WindowState.
        /// </summary>
        private void ToggleMinimize()
        {
            if ( AssociatedObject.IsVisible )
            {
                if ( AssociatedObject.WindowState == WindowState.Minimized )
                {
                    AssociatedObject.WindowState = WindowState.Normal;
                }
                else
                {
                    HideAssociatedObject();
                }
            }
            else
            {
                ShowAssociatedObject();
            }
        }

        #endregion

        #region private static void ToggleMinimize( Window pWindow )

        private static void ToggleMinimize( Window pWindow )
        {
            Interaction.GetBehaviors( pWindow ).OfType< NotifyIconBehavior >().First().ToggleMinimize();
        }

        #endregion

        #region private void OnAssociatedObjectClosedHandler( object pSender, EventArgs pEventArgs )

        private void OnAssociatedObjectClosedHandler( object pSender, EventArgs pEventArgs )
        {
            // Takes the icon out of the notification area once the window has actually closed.
            notifyIcon.Visible = false;
        }

        #endregion

        #region private void OnAssociatedObjectClosingHandler( object pSender, CancelEventArgs pEventArgs )

        /// <summary>
        /// Works on a local copy so the dialog decides this one close without changing
        /// CloseOperation unless the checkbox is ticked. Example: with Ask and Minimize picked
        /// unchecked, this close is cancelled and the window hidden, but the next close asks again;
        /// ticked, CloseOperation becomes Minimize and no dialog appears next time. If the dialog
        /// is dismissed without a command, the local value stays Ask and the close goes ahead.
        /// </summary>
        private void OnAssociatedObjectClosingHandler( object pSender, CancelEventArgs pEventArgs )
        {
            var closeOperation = CloseOperation;

            if ( closeOperation == CloseOperation.Ask )
            {
                var closeCommand = new TaskDialogCommand( NotifyIconBehaviorResources.Close, CloseCommandDescription, () => closeOperation = Behaviors.CloseOperation.Close );
                var minimizeCommand = new TaskDialogCommand( NotifyIconBehaviorResources.MinimizeToSystemTray, MinimizeCommandDescription, () => closeOperation = Behaviors.CloseOperation.Minimize );

                var taskDialog = new TaskDialog();
                taskDialog.Header = NotifyIconBehaviorResources.ConfirmClose.FormatString( CoreObject.Product );
                taskDialog.Message = NotifyIconBehaviorResources.MinimizeOrClose.FormatString( CoreObject.Product );
                taskDialog.Icon = TaskDialogIcon.Question;
                taskDialog.CheckBoxText = NotifyIconBehaviorResources.DefaultActionNextTime;
                taskDialog.Content.Add( closeCommand );
                taskDialog.Content.Add( minimizeCommand );
                taskDialog.ShowDialog();
                if ( taskDialog.CheckBoxChecked )
                {
                    CloseOperation = closeOperation;
                }
            }

            // Cancels only while IsEnabled is true, because a disabled behavior cannot hide the
            // window and cancelling would leave it neither hidden nor closed.
            if ( closeOperation == Behaviors.CloseOperation.Minimize && IsEnabled )
            {
                HideAssociatedObject();
                pEventArgs.Cancel = true;
            }
        }

        #endregion

        #region private void NotifyIcon_Click( Object pSender, MouseEventArgs pEventArgs )

        /// <summary>
        /// Shows the DevExpress popup on a right click only, and only when it has items; the
        /// WinForms strip handles its own right click.
        /// </summary>
        private void NotifyIcon_Click( Object pSender, System.Windows.Forms.MouseEventArgs pEventArgs )
        {
            if ( UseWinFormsContextMenu )
            {
                return;
            }

            if ( pEventArgs.Button != System.Windows.Forms.MouseButtons.Right )
            {
                return;
            }

            if ( PopupMenuItems.Any() == false )
            {
                return;
            }

            // Activates the window before showing the popup, which is opened against it.
            AssociatedObject.Activate();

            popupMenu.HorizontalOffset = System.Windows.Forms.Cursor.Position.X;
            popupMenu.VerticalOffset = System.Windows.Forms.Cursor.Position.Y;
            popupMenu.ShowPopup( AssociatedObject );
        }

        #endregion

        #region private void NotifyIcon_DoubleClick( Object pSender, MouseEventArgs pEventArgs )

        private void NotifyIcon_DoubleClick( Object pSender, System.Windows.Forms.MouseEventArgs pEventArgs )
        {
            // Only a left double-click toggles the window, through the same logic as
            // ToggleMinimizeCommand.
            if ( pEventArgs.Button == System.Windows.Forms.MouseButtons.Left )
            {
                ToggleMinimize();
            }
        }

        #endregion
    }
}
