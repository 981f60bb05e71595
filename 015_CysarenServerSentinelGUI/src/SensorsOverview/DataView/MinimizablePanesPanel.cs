/*
 * Stacks the diagram's MinimizablePane children top to bottom. The available height is shared
 * among normal panes, or given to a maximized one, while minimized and other panes get zero
 * height. MeasureOverride computes a rectangle for each pane, measures the pane at that size and
 * records its top-left corner in points. ArrangeOverride then places each pane at its recorded
 * corner with its desired size, so it relies on the measure pass that ran before it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using Cysaren.ExtensionMethods;
using DevExpress.Xpf.Charts;
using DevExpress.Xpf.Charts.Native;

namespace Cysaren.ServerSentinel.GUI.SensorsOverview.DataView
{
    public class MinimizablePanesPanel : XYDiagram2DPanesPanel
    {
        /// <summary>
        /// Top-left corner for each pane, rebuilt from scratch on every measure pass.
        /// </summary>
        private readonly Dictionary<MinimizablePane, Point> points = new Dictionary<MinimizablePane, Point>();

        protected override Size MeasureOverride(Size pConstraint)
        {
            // Infinite constraints become 300, so the panel always works with, and reports, a
            // finite size.
            pConstraint = new Size(MathUtils.ConvertInfinityToDefault(pConstraint.Width, 300d),
                MathUtils.ConvertInfinityToDefault(pConstraint.Height, 300d));
            points.Clear();
            var localChildren = Children.OfType<MinimizablePane>().ToList();
            if (localChildren.Count == 0)
                return base.MeasureOverride(pConstraint);
            var rects = new Rect[localChildren.Count];
            var y = 0;
            var hasMaximizedPanes = localChildren.Any(x => x.State == PaneState.Maximized);
            var normalPanesCount = 0;
            // When a maximized pane is present, the full height forms a single slot for it and
            // normal panes collapse to zero height.
            if (hasMaximizedPanes == false)
                normalPanesCount = localChildren.Count(x => x.State == PaneState.Normal);
            else
                normalPanesCount = 1;
            int paneHeight = 0;
            if (normalPanesCount > 0)
                paneHeight = (int)Math.Floor(pConstraint.Height) / (normalPanesCount);
            // Covers every pane except the last, which is handled below so it can absorb the
            // rounding remainder.
            for (int index = 0; index < localChildren.Count - 1; index++)
            {
                if (localChildren[index].State != PaneState.Normal && localChildren[index].State != PaneState.Maximized ||
                    localChildren[index].State == PaneState.Normal && hasMaximizedPanes)
                    rects[index] = new Rect(0, y, pConstraint.Width, 0);
                else
                {
                    rects[index] = new Rect(0, y, pConstraint.Width, paneHeight);
                    y += paneHeight;
                }
            }
            // Continuing the example, the last normal pane gets 301 - 2*100 = 101 at y = 200, so
            // together the panes fill the height exactly.
            double lastPaneHeight;
            if (!(localChildren.Last().State == PaneState.Normal && hasMaximizedPanes == false) &&
                localChildren.Last().State != PaneState.Maximized)
                lastPaneHeight = 0;
            else
                lastPaneHeight = pConstraint.Height - (normalPanesCount - 1) * paneHeight;
            rects[localChildren.Count - 1] = new Rect(0, y, pConstraint.Width, lastPaneHeight);
            localChildren.ForEach(
                delegate(MinimizablePane pane, int index)
                {
                    if (pane != null)
                    {
                        points.Add(pane, new Point(rects[index].X, rects[index].Y));
                        pane.Measure(new Size(rects[index].Width, rects[index].Height));
                    }
                });
            // Reports the whole adjusted constraint as the desired size, whatever sizes the panes
            // took.
            return pConstraint;
        }
        protected override Size ArrangeOverride(Size pArrangeBounds)
        {
            var localChildren = Children.OfType<MinimizablePane>();
            foreach (var child in localChildren)
            {
                // Only panes measured in the latest pass have a recorded point; any other child is
                // left unarranged.
                if (points.ContainsKey(child))
                    child.Arrange(new Rect(points[child], child.DesiredSize));
            }
            return pArrangeBounds;
        }
    }
}
