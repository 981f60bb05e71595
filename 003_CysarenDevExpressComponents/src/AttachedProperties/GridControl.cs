/*
 * Turns a bool attached property into a DevExpress grid data update: a change to true calls
 * BeginDataUpdate and a change back to false calls EndDataUpdate, so a binding or XAML can start
 * and end the update.
 */
using System;
using System.Windows;

using DevExpress.Xpf.Grid;

namespace Cysaren.DevExpressComponents.AttachedProperties
{
    public static class GridControl
    {
        #region Dependency properties

        /// <summary>
        /// The change callback runs only when the value flips, so repeated true values call
        /// BeginDataUpdate once; since the default is false, a first value of false does nothing.
        /// </summary>
        public static readonly DependencyProperty IsDataUpdateEnabledProperty =
            DependencyProperty.RegisterAttached("IsDataUpdateEnabled", typeof (bool), typeof(GridControl),
            new PropertyMetadata(IsDataUpdateEnabled));

        public static readonly DependencyProperty IsLoadedEventRegisteredProperty =
            DependencyProperty.RegisterAttached("IsLoadedEventRegistered", typeof (bool), typeof (GridControl));

        public static readonly DependencyProperty IsLoadedEventExecutedProperty =
                    DependencyProperty.RegisterAttached("IsLoadingEventExecuted", typeof(bool), typeof(GridControl));

        #endregion

        #region Methods for accessing attached properties

        #region IsDataUpdateEnabled

        public static bool GetIsDataUpdateEnabled(DependencyObject pDependencyObject)
        {
            return (bool)pDependencyObject.GetValue(IsDataUpdateEnabledProperty);
        }

        public static void SetIsDataUpdateEnabled(DependencyObject pDependencyObject, bool pValue)
        {
            pDependencyObject.SetValue(IsDataUpdateEnabledProperty, pValue);
        }

        static void IsDataUpdateEnabled(DependencyObject pDependencyObject, DependencyPropertyChangedEventArgs pArgs)
        {
            var TargetGrid = pDependencyObject as DevExpress.Xpf.Grid.GridControl;
            // Attaching it to anything other than a DevExpress GridControl throws.
            if (TargetGrid == null) throw new InvalidOperationException("IsDataModeEnabled property can only be attached to GridControl type.");
            if ((bool)pArgs.NewValue)
            {
                TargetGrid.BeginDataUpdate();
            }
            else
            {
                // Each EndDataUpdate here follows an earlier true value, because only a
                // true-to-false change reaches this branch.
                TargetGrid.EndDataUpdate();
            }
        }

        #endregion

        #endregion
    }
}
