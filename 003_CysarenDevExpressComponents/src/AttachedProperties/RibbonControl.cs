using System;
using System.Windows;

using DevExpress.Xpf.Ribbon;
using DevExpress.Xpf.Ribbon.Internal;

namespace Cysaren.DevExpressComponents.AttachedProperties
{
    /// <summary>
    /// Holds one shared merge target for the whole process, used by every source ribbon.
    /// </summary>
    public class RibbonControl : DependencyObject
    {
        #region Private members

        /// <summary>
        /// Static, so only one merge target can exist at a time across all windows.
        /// </summary>
        private static DevExpress.Xpf.Ribbon.RibbonControl mMergeTarget;

        #endregion

        #region Public members

        #region Dependency properties

        /// <summary>
        /// Dependency property used for merging ribbon control with target ribbon control.
        /// Merge target must be specified on the other RibbonControl with IsMergeTargetProperty.
        /// If no target is properly indentified with this property, NullReferenceException will be thrown.
        /// </summary>
        public static readonly DependencyProperty IsMergeSourceProperty =
            DependencyProperty.RegisterAttached("IsMergeSource", typeof(bool), typeof(RibbonControl),
            new FrameworkPropertyMetadata(OnSourcePropertyChanged));

        /// <summary>
        /// Dependency property used for marking ribbon control as merge target.
        /// Merge sources must be specified on the other RibbonControls with IsMergeSourceProperty.
        /// Only one RibbonControl can be configured as merge target at a time.
        /// </summary>
        public static readonly DependencyProperty IsMergeTargetProperty =
            DependencyProperty.RegisterAttached("IsMergeTarget", typeof(bool), typeof(RibbonControl),
            new FrameworkPropertyMetadata(OnTargetPropertyChanged));

        #endregion

        #region Methods for accessing attached properties

        #region IsMergeSource

        public static bool GetIsMergeSource(DevExpress.Xpf.Ribbon.RibbonControl pRibbonControl)
        {
            return (bool)pRibbonControl.GetValue(IsMergeSourceProperty);
        }

        public static void SetIsMergeSource(DevExpress.Xpf.Ribbon.RibbonControl pRibbonControl, bool pIsMergeSource)
        {
            pRibbonControl.SetValue(IsMergeSourceProperty, pIsMergeSource);
        }

        #endregion

        #region IsMergeTarget

        public static bool GetIsMergeTarget(DevExpress.Xpf.Ribbon.RibbonControl pRibbonControl)
        {
            return (bool)pRibbonControl.GetValue(IsMergeTargetProperty);
        }

        public static void SetIsMergeTarget(DevExpress.Xpf.Ribbon.RibbonControl pRibbonControl, bool pIsMergeTarget)
        {
            pRibbonControl.SetValue(IsMergeTargetProperty, pIsMergeTarget);
        }
        #endregion

        #region OnPropertyChanged

        /// <summary>
        /// The target must be set before any source turns true; otherwise mMergeTarget is null and
        /// Merge throws NullReferenceException. This also depends on the order in which the values
        /// are applied.
        /// </summary>
        static void OnSourcePropertyChanged(DependencyObject pDependencyObject, DependencyPropertyChangedEventArgs pArgs)
        {
            var Master = pDependencyObject as DevExpress.Xpf.Ribbon.RibbonControl;
            // The message names IsMergeTarget, but this callback belongs to IsMergeSource.
            if (Master == null) throw new InvalidOperationException("Property IsMergeTarget can only be attached to RibbonControl.");
            if ((bool)pArgs.NewValue)
            {
                mMergeTarget.Merge(Master);
            }
            else
            {
                // Runs only when the value goes from true to false, so it undoes an earlier Merge
                // into whatever target is current now.
                mMergeTarget.UnMerge(Master);
            }
        }
        #endregion

        #region OnTargetPropertyChanged

        static void OnTargetPropertyChanged(DependencyObject pDependencyObject, DependencyPropertyChangedEventArgs pArgs)
        {
            var Target = pDependencyObject as DevExpress.Xpf.Ribbon.RibbonControl;
            if (Target == null) throw new InvalidOperationException("Property IsMergeTarget can only be attached to RibbonControl.");
            if ((bool)pArgs.NewValue)
            {
                // A second target can only be set after the first one is set back to false.
                if (mMergeTarget != null) throw new InvalidOperationException("Another RibbonControl is already configured as merge target.");
                mMergeTarget = Target;
            }
            else
            {
                // Sources stay merged into the old target; clearing it does not unmerge them.
                mMergeTarget = null;
            }
        } 
        #endregion

        #endregion

        #endregion
    }
}
