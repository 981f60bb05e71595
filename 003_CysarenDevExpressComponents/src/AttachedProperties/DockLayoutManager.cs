using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;

using DevExpress.Xpf.Docking;

using Cysaren.ExtensionMethods;

using EventArgs = DevExpress.Xpf.Docking.Base.ShowingDockHintsEventArgs;

namespace Cysaren.DevExpressComponents.AttachedProperties
{
    /// <summary>
    /// Enumaration representing DevExpress DockHint enumeration,
    /// but with additional possibilities to set up combinations.
    /// </summary>
    [Flags]
    public enum DockHint
    {
        /// <summary>
        /// Each hint owns its own bit, so hints combine with bitwise OR, e.g. SideLeft | SideRight
        /// is 0x50.
        /// </summary>
        AutoHideLeft = 0x1,
        AutoHideTop = 0x2,
        AutoHideRight = 0x4,
        AutoHideBottom = 0x08,

        SideLeft = 0x10,
        SideTop = 0x20,
        SideRight = 0x40,
        SideBottom = 0x80,

        CenterLeft = 0x100,
        CenterTop = 0x200,
        CenterRight = 0x400,
        CenterBottom = 0x800,

        Center = 0x1000,

        TabLeft = 0x2000,
        TabRight = 0x4000,
        TabTop = 0x8000,
        TabBottom = 0x10000,

        /// <summary>
        /// Every member here needs an entry in mDockHintConversion, because HideDockHints looks up
        /// each set flag there and a missing entry throws KeyNotFoundException.
        /// </summary>
        TabHeader = 0x20000,
    }

    /// <summary>
    /// DockLayoutManager class with some modifications.
    /// </summary>
    public static class DockLayoutManager
    {
        #region Public members

        #region Dependency properties

        /// <summary>
        /// Registered here but never read or written inside this class.
        /// </summary>
        public static readonly DependencyProperty IsClosingEventRegisteredProperty =
            DependencyProperty.RegisterAttached("IsClosingEventRegistered", typeof(bool), typeof(DockLayoutManager));

        public static readonly DependencyProperty IsLoadedEventRegisteredProperty =
            DependencyProperty.RegisterAttached("IsLoadedEventRegistered", typeof(bool), typeof(DockLayoutManager));

        #endregion

        #region Methods for accessing attached properties

        #region HideAllDockHints

        /// <summary>
        /// Dependency property for hiding all dock hints while current LayoutPanel is being dragged.
        /// If enabled, it will prevent DockLayoutManager from showing any dock hints while current layout
        /// is being dragged.
        /// </summary>
        public static readonly DependencyProperty HideAllDockHintsProperty =
                    DependencyProperty.RegisterAttached("HideAllDockHints", typeof(bool), typeof(DockLayoutManager), new PropertyMetadata(HideAllDockHints));

        static public bool GetHideAllDockHints(DependencyObject pDependencyObject)
        {
            return (bool)pDependencyObject.GetValue(HideAllDockHintsProperty);
        }

        static public void SetHideAllDockHints(DependencyObject pDependencyObject, bool pValue)
        {
            pDependencyObject.SetValue(HideAllDockHintsProperty, pValue);
        }

        /// <summary>
        /// Runs on every change of the value, so setting it again adds another ShowingDockHints
        /// handler; the handler reads the current value, so hints are shown again once it is set to
        /// false.
        /// </summary>
        static void HideAllDockHints(DependencyObject pDependencyObject, DependencyPropertyChangedEventArgs pArgs)
        {
            var HidingTarget = pDependencyObject as LayoutPanel;
            if (HidingTarget == null) throw new InvalidOperationException("HideAllDockHints property can only be attached to LayoutPanel type.");
            // If the parent DockLayoutManager is not yet in the logical tree when the value is
            // set, the subscription waits until the panel is loaded.
            WhenManagerAvailable(HidingTarget, Manager => Manager.ShowingDockHints += (sender, args) =>
            {
                // The handler is shared by every panel in the manager, so it only acts when this
                // panel is the one being dragged.
                if (Object.Equals(args.DraggingTarget, HidingTarget) && GetHideAllDockHints(HidingTarget)) args.HideAll();
            });
        }

        #endregion

        #region HideDockHints

        /// <summary>
        /// Dependency property specifying dock hints which DevExpress.DockLayoutManager
        /// hides and disables while current docking target (LayoutPanel) is being dragged.
        /// </summary>
        public static readonly DependencyProperty HideDockHintsProperty =
                    DependencyProperty.RegisterAttached("HideDockHints", typeof(DockHint), typeof(DockLayoutManager), new PropertyMetadata(HideDockHints));

        static public DockHint GetHideDockHints(DependencyObject pDependencyObject)
        {
            return (DockHint)pDependencyObject.GetValue(HideDockHintsProperty);
        }

        static public void SetHideDockHints(DependencyObject pDependencyObject, DockHint pValue)
        {
            pDependencyObject.SetValue(HideDockHintsProperty, pValue);
        }

        /// <summary>
        /// Dictionary for converting DockHint type to DevExpress.Xpf.Docking.DockHint.
        /// </summary>
        private static readonly IDictionary<DockHint, DevExpress.Xpf.Docking.DockHint> mDockHintConversion = new Dictionary<DockHint, DevExpress.Xpf.Docking.DockHint>()
        {
            {DockHint.AutoHideBottom, DevExpress.Xpf.Docking.DockHint.AutoHideBottom},
            {DockHint.AutoHideLeft, DevExpress.Xpf.Docking.DockHint.AutoHideLeft},
            {DockHint.AutoHideRight, DevExpress.Xpf.Docking.DockHint.AutoHideRight},
            {DockHint.AutoHideTop, DevExpress.Xpf.Docking.DockHint.AutoHideTop},
            {DockHint.Center, DevExpress.Xpf.Docking.DockHint.Center},
            {DockHint.CenterBottom, DevExpress.Xpf.Docking.DockHint.CenterBottom},
            {DockHint.CenterLeft, DevExpress.Xpf.Docking.DockHint.CenterLeft},
            {DockHint.CenterRight, DevExpress.Xpf.Docking.DockHint.CenterRight},
            {DockHint.CenterTop, DevExpress.Xpf.Docking.DockHint.CenterTop},
            {DockHint.SideBottom, DevExpress.Xpf.Docking.DockHint.SideBottom},
            {DockHint.SideLeft, DevExpress.Xpf.Docking.DockHint.SideLeft},
            {DockHint.SideRight, DevExpress.Xpf.Docking.DockHint.SideRight},
            {DockHint.SideTop, DevExpress.Xpf.Docking.DockHint.SideTop},
            {DockHint.TabBottom, DevExpress.Xpf.Docking.DockHint.TabBottom},
            {DockHint.TabHeader, DevExpress.Xpf.Docking.DockHint.TabHeader},
            {DockHint.TabLeft, DevExpress.Xpf.Docking.DockHint.TabLeft},
            {DockHint.TabRight, DevExpress.Xpf.Docking.DockHint.TabRight},
            {DockHint.TabTop, DevExpress.Xpf.Docking.DockHint.TabTop},
        };

        /// <summary>
        /// Same rules as HideAllDockHints: one handler is added per change, and the subscription
        /// waits until the parent manager is reachable.
        /// </summary>
        static void HideDockHints(DependencyObject pDependencyObject, DependencyPropertyChangedEventArgs pArgs)
        {
            var HidingTarget = pDependencyObject as LayoutPanel;
            if (HidingTarget == null) throw new InvalidOperationException("HideDockHints property can only be attached to LayoutPanel type.");
            WhenManagerAvailable(HidingTarget, Manager => Manager.ShowingDockHints += (sender, args) =>
            {
                if (Object.Equals(args.DraggingTarget, HidingTarget))
                {
                    // The flags are read while the drag is happening, so a later change to the
                    // value applies to the next drag without another handler.
                    var DockHintsToHide = GetHideDockHints(args.DraggingTarget);
                    // Walks every enum member and keeps those set in the value, e.g. 0x30 gives
                    // SideLeft and SideTop.
                    Enum.GetValues(typeof(DockHint))
                        .Cast<DockHint>()
                        .Where(hint => DockHintsToHide.HasFlag(hint))
                        .Select(hint => mDockHintConversion[hint])
                        .ForEach(hint =>
                    {
                        // Disabling stops docking at that hint, and hiding stops it being drawn;
                        // each call handles only one of these.
                        args.Disable(hint);
                        args.Hide(hint);
                    });
                }
            });
        }

        private static void WhenManagerAvailable(LayoutPanel pPanel, Action<DevExpress.Xpf.Docking.DockLayoutManager> pAction)
        {
            var Manager = pPanel.FindLogicalParent<DevExpress.Xpf.Docking.DockLayoutManager>();
            if (Manager != null)
            {
                pAction(Manager);
                return;
            }
            RoutedEventHandler OnLoaded = null;
            OnLoaded = (sender, args) =>
            {
                var LoadedManager = pPanel.FindLogicalParent<DevExpress.Xpf.Docking.DockLayoutManager>();
                if (LoadedManager == null) return;
                pPanel.Loaded -= OnLoaded;
                pAction(LoadedManager);
            };
            pPanel.Loaded += OnLoaded;
        }

        #endregion
        #endregion

        #endregion
    }
}
