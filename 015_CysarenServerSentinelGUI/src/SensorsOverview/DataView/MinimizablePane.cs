/*
 * A chart pane whose State can be switched between maximized, minimized and normal through three
 * bindable commands, and which keeps its parent diagram in step. Each State change runs
 * StatePropertyChanged. That callback adds or removes this pane in the diagram's minimized-panes
 * collection. It then shows the minimized panel only while some pane is minimized and none is
 * maximized. The State metadata makes the parent re-measure and re-arrange, so the panes are laid
 * out again after every change.
 */
using System.Windows;
using System.Windows.Input;
using DevExpress.Xpf.Charts;
using Cysaren.ExtensionMethods;
using System.Linq;
using Cysaren.ServerSentinel.GUI.Commands;
using Cysaren.UI.Commands;

namespace Cysaren.ServerSentinel.GUI.SensorsOverview.DataView
{
    public class MinimizablePane : Pane
    {
        #region Members

        /// <summary>
        /// Created once in the constructor; each command just assigns one fixed State value, so a
        /// button bound to it needs no other logic.
        /// </summary>
        private readonly ICommand pMaximizeCommand;
        private readonly ICommand pMinimizeCommand;
        private readonly ICommand pRestoreCommand;

        #endregion

        #region Properties

        public ICommand MaximizeCommand
        {
            get { return pMaximizeCommand; }
        }

        public ICommand MinimizeCommand
        {
            get { return pMinimizeCommand; }
        }

        public ICommand RestoreCommand
        {
            get { return pRestoreCommand; }
        }

        /// <summary>
        /// Binds two-way by default, so a binding on State also receives the values the commands
        /// set.
        /// </summary>
        public PaneState State
        {
            get { return (PaneState)GetValue(StateProperty); }
            set { SetValue(StateProperty, value); }
        }

        public string Title
        {
            get { return (string)GetValue(TitleProperty); }
            set
            {
                SetValue(TitleProperty, value);
            }
        }

        #endregion

        // Using a DependencyProperty as the backing store for State.  This enables animation, styling, binding, etc...
        public static readonly DependencyProperty StateProperty =
            DependencyProperty.Register("State", typeof(PaneState), typeof(MinimizablePane), new FrameworkPropertyMetadata(PaneState.Normal, FrameworkPropertyMetadataOptions.AffectsParentMeasure | FrameworkPropertyMetadataOptions.AffectsParentArrange | FrameworkPropertyMetadataOptions.BindsTwoWayByDefault, StatePropertyChanged));
        public static readonly DependencyProperty TitleProperty =
            DependencyProperty.Register("Title", typeof(string), typeof(MinimizablePane), new PropertyMetadata(null));

        #region Methods

        private void HandleMaximize()
        {
            State = PaneState.Maximized;
        }

        private void HandleMinimize()
        {
            State = PaneState.Minimized;
        }

        private void HandleNormalize()
        {
            State = PaneState.Normal;
        }

        private static void StatePropertyChanged(DependencyObject pObj, DependencyPropertyChangedEventArgs pEvent)
        {
            // Assumes the pane's Parent is an XYDiagram2D; any other parent type makes this cast
            // throw.
            var panePanel = (DevExpress.Xpf.Charts.XYDiagram2D)((MinimizablePane)pObj).Parent;
            var minimizedPanes = XYDiagram2D.GetActualMinimizedPanes(panePanel);
            // NotAvailable and Hidden leave the minimized collection unchanged, and any value
            // outside the listed states throws.
            switch ((PaneState)pEvent.NewValue)
            {
                default:                
                    throw new System.InvalidOperationException();
                case PaneState.Normal:
                case PaneState.Maximized:
                    // Leaving the minimized state drops every entry that wraps this pane.
                    minimizedPanes.Remove(x=>x.Pane.Equals(pObj));
                    break;
                case PaneState.Minimized:
                    // The check keeps at most one wrapper per pane, even if Minimized is set
                    // again.
                    if (minimizedPanes.All(x => !x.Pane.Equals(pObj))) minimizedPanes.Add(new MinimizedPane((MinimizablePane)pObj));
                    break;
                case PaneState.NotAvailable:
                    break;
                case PaneState.Hidden:
                    break;
            }
            // Re-scans every MinimizablePane in the diagram, not just this one. For example, one
            // pane minimized and none maximized shows the panel, and maximizing any pane hides it
            // again.
            var hiddenPaneExists = panePanel.ActualPanes.OfType<MinimizablePane>().Any(pane => pane.State == PaneState.Minimized);
            var maximizedPaneExists = panePanel.ActualPanes.OfType<MinimizablePane>().Any(pane => pane.State == PaneState.Maximized);
            XYDiagram2D.SetMinimizedPanelVisibility(panePanel, maximizedPaneExists || !hiddenPaneExists ? Visibility.Hidden : Visibility.Visible);
        }

        #endregion

        #region Constructors

        public MinimizablePane()
        {
            pMaximizeCommand = new DelegateCommand(HandleMaximize);
            pMinimizeCommand = new DelegateCommand(HandleMinimize);
            pRestoreCommand = new DelegateCommand(HandleNormalize);
        }

        #endregion
    }
}
