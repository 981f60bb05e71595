/*
 * Shows a sensor's conditions as a stack of editor controls and keeps that stack in step with the
 * condition list. Setting Sensor hands its Rules to ConditionModel, which moves the
 * CollectionChanged subscription to the new list and rebuilds. RecreateComponentList disposes
 * every child and creates one NtuControlConditionRelation for each ConditionRelation, wiring its
 * delete, up and down events back to this control. The move handlers reorder the list while the
 * subscription is paused and then rebuild once. Delete removes the entry and leaves the rebuild to
 * the collection event.
 */
#region

using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Design;
using System.Linq;
using System.Security.Permissions;
using System.Windows.Forms;
using System.Windows.Forms.Design;
using Cysaren.ServerSentinel.Conditions;
using Cysaren.ServerSentinel.GUI.Properties;
using Cysaren.ServerSentinel.Sensors;

#endregion

namespace Cysaren.ServerSentinel.GUI.UserControls
{
    using Resources = Cysaren.ServerSentinel.GUI.Properties.Resources; // the folder namespace GUI.Resources would hide the class
    /// <summary>
    /// Its Controls collection holds only generated editors or the empty-list label, and every
    /// rebuild disposes all of them, so any child added from outside is lost on the next rebuild.
    /// </summary>
    public class NtuModelConditions : UserControl
    {
        /// <summary>
        /// One delegate instance, created in the constructor and used for every subscribe and
        /// unsubscribe on the model.
        /// </summary>
        private readonly NotifyCollectionChangedEventHandler _conditionChangedEventHandler;
        private IList<Condition> _model;
        private Sensors.Sensor _sensor;

        /// <summary>
        ///     Initializes a new instance of the <see cref="NtuModelConditions" /> class.
        /// </summary>
        public NtuModelConditions()
        {
            _conditionChangedEventHandler = ConditionChanged;
            InitializeComponent();
        }

        /// <summary>
        ///     Gets or sets the conditions to display.
        /// </summary>
        public IList<Condition> ConditionModel
        {
            get
            {
                return _model;
            }
            set
            {
                // Detaching from the previous list first means a list that has been replaced no
                // longer triggers rebuilds here.
                var oldCollection = _model as INotifyCollectionChanged;
                if (oldCollection != null)
                {
                    oldCollection.CollectionChanged -= _conditionChangedEventHandler;
                }
                _model = value;
                var newCollection = _model as INotifyCollectionChanged;
                if (newCollection != null)
                {
                    newCollection.CollectionChanged += _conditionChangedEventHandler;
                }
                // Rebuilds even when the same list is assigned again; a null model leaves the
                // control with no children at all.
                RecreateComponentList();
            }
        }

        /// <summary>
        ///     Gets/Sets the sensor whose rules are displayed.
        /// </summary>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public Sensor Sensor
        {
            get
            {
                return _sensor;
            }
            set
            {
                // A null sensor is stored, but ConditionModel and the shown editors stay as they
                // were.
                _sensor = value;
                if (_sensor != null)
                {
                    // The rules list itself is attached, so if it raises CollectionChanged,
                    // changes made to it elsewhere reach ConditionChanged.
                    ConditionModel = _sensor.Rules;
                }
            }
        }

        private void ConditionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            // Add, Remove and Reset (the default branch) rebuild the whole list. Replace and Move
            // do not rebuild here, and the up and down handlers rebuild on their own after moving
            // an entry.
            switch (e.Action)
            {
                case NotifyCollectionChangedAction.Add:
                    this.RecreateComponentList();
                    break;
                case NotifyCollectionChangedAction.Remove:
                    this.RecreateComponentList();
                    break;
                case NotifyCollectionChangedAction.Replace:
                case NotifyCollectionChangedAction.Move:
                    break;
                default:
                    this.RecreateComponentList();
                    break;
            }
        }

        /// <summary>
        ///     Scrolls the first control into view.
        /// </summary>
        public void ScrollDown()
        {
            // Because conditions are added from last to first under top docking, Controls[0] is
            // the bottom-most editor; when there are no conditions it is the placeholder label.
            if (Controls.Count > 0)
            {
                ScrollControlIntoView(Controls[0]);
            }
        }



        /// <summary>
        ///     Clears all NtuControlCondition controls from the <see cref="NtuModelConditions" />.
        /// </summary>
        public void ClearComponent()
        {
            try
            {
                SuspendLayout();
                // Counts down because disposing a child removes it from Controls, which would
                // shift the indexes in a forward loop.
                for (int li = Controls.Count - 1; li >= 0; li--)
                {
                    Controls[li].Dispose();
                }
            }
            finally
            {
                ResumeLayout(true);
            }
        }

        /// <summary>
        ///     Recreates a new list of Components upon changing the <see cref="Sensors.Sensor.Rules" />
        ///     list.
        /// </summary>
        public void RecreateComponentList()
        {
            Int32 liCounter = 0;
            try
            {
                // Layout stays suspended for the whole rebuild and is resumed in finally, which
                // also covers the early return for a null model.
                SuspendLayout();

                for (int li = Controls.Count - 1; li >= 0; li--)
                {
                    Controls[li].Dispose();
                }

                if (ConditionModel == null)
                {
                    return;
                }

                // The loop walks this array snapshot and not the live list.
                Condition[] laChild = ConditionModel.ToArray();
                
                // Walks from the last condition to the first: with top docking the control added
                // last sits at the top, so the first condition appears first.
                for (int li = laChild.Length - 1; li >= 0; li--)
                {
                    // Only ConditionRelation entries get an editor; other Condition types are
                    // skipped but still counted by liCounter.
                    ConditionRelation lo = laChild[li] as ConditionRelation;
                    if (lo != null)
                    {
                        NtuControlConditionRelation liRelation = new NtuControlConditionRelation();
                        liRelation.BeginInit();
                        // Sensor and its SensorData must be non-null whenever the model holds a
                        // ConditionRelation, or this line throws NullReferenceException.
                        liRelation.Datatype = Sensor.SensorData.GetType();
                        liRelation.ConditionToEdit = lo;
                        liRelation.Dock = DockStyle.Top;
                        liRelation.TabIndex = liCounter;
                        liRelation.SensorContext = Sensor;
                        // Datatype, ConditionToEdit and SensorContext are all set before
                        // CreateCondition runs, and the action list is filled after it.
                        liRelation.CreateCondition();
                        liRelation.RecreateActionList(laChild[li].AssociatedActions);
                        liRelation.ClickedDeleteCondition += CmdDelete_Click;
                        liRelation.MovedDownCondition += CmdDown_Click;
                        liRelation.MovedUpCondition += CmdUp_Click;
                        // This replaces the liCounter value set above, so for three relations the
                        // editors get tab indexes 3, 2 and 1 in the order they are added.
                        liRelation.TabIndex = li + 1;
                        this.Controls.Add(liRelation);
                        liRelation.EndInit();

                    }
                    liCounter++;
                }

                // Zero children here means the model held no ConditionRelation, so a label with
                // the SensorEditConditionsNone text is shown instead.
                if (this.Controls.Count == 0)
                {
                    Label lblNoConditions = new Label();
                    lblNoConditions.Dock = DockStyle.Top;
                    lblNoConditions.Margin = new Padding(20);
                    lblNoConditions.Text = Resources.SensorEditConditionsNone;
                    this.Controls.Add(lblNoConditions);
                }
            }
            finally
            {
                ResumeLayout(true);
            }
        }


        private void CmdUp_Click(object sender, EventArgs e)
        {
            // The sender is the editor whose up button raised the event.
            NtuControlCondition cmd = sender as NtuControlCondition;
            if (cmd != null)
            {
                ConditionSensorData lo = cmd.ConditionToEdit;
                // IndexOf gives -1 when the condition is no longer in the list and 0 for the first
                // entry; both fail the check, so nothing moves.
                Int32 currentIndex = ConditionModel.IndexOf(lo);
                if (currentIndex > 0)
                {
                    // Pausing the subscription keeps RemoveAt and Insert from each causing a
                    // rebuild, and one rebuild follows at the end; for example, moving index 2 up
                    // removes it there and inserts it at 1.
                    var notifier = ConditionModel as INotifyCollectionChanged;
                    if (notifier != null)
                    {
                        notifier.CollectionChanged -= _conditionChangedEventHandler;
                    }
                    ConditionModel.RemoveAt(currentIndex);
                    ConditionModel.Insert(currentIndex - 1, lo);
                    notifier = ConditionModel as INotifyCollectionChanged;
                    if (notifier != null)
                    {
                        notifier.CollectionChanged += _conditionChangedEventHandler;
                    }
                }
            }
            // Runs even when nothing moved or the sender was not an editor.
            RecreateComponentList();
        }

        private void CmdDown_Click(object sender, EventArgs e)
        {
            NtuControlCondition cmd = sender as NtuControlCondition;
            if (cmd != null)
            {
                ConditionSensorData lo = cmd.ConditionToEdit;
                Int32 currentIndex = ConditionModel.IndexOf(lo);
                // The last condition, or -1 when not found, stays where it is.
                if (currentIndex >= 0 && currentIndex < ConditionModel.Count - 1)
                {
                    var notifier = ConditionModel as INotifyCollectionChanged;
                    if (notifier != null)
                    {
                        notifier.CollectionChanged -= _conditionChangedEventHandler;
                    }
                    // Removing at i and inserting at i + 1 swaps the entry with the one that
                    // followed it, so index 1 of [A, B, C] gives [A, C, B].
                    ConditionModel.RemoveAt(currentIndex);
                    ConditionModel.Insert(currentIndex + 1, lo);
                    notifier = ConditionModel as INotifyCollectionChanged;
                    if (notifier != null)
                    {
                        notifier.CollectionChanged += _conditionChangedEventHandler;
                    }
                }
            }
            RecreateComponentList();
        }

        private void CmdDelete_Click(object sender, EventArgs e)
        {
            NtuControlCondition cmd = sender as NtuControlCondition;
            if (cmd != null)
            {
                ConditionSensorData lo = cmd.ConditionToEdit;
                // The condition is removed only after the user confirms in the dialog.
                if (StaticUtils.DialogDeleteCondition(lo) == DialogResult.Yes)
                {
                    // No rebuild is called here; the editor goes away through the Remove case in
                    // ConditionChanged when the model raises CollectionChanged.
                    ConditionModel.Remove(lo);
                }
            }
        }

        private IContainer components;

        /// <summary>
        ///     Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            ComponentResourceManager resources = new ComponentResourceManager(typeof(NtuModelConditions));
            this.SuspendLayout();
            // 
            // NtuModelConditions
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Name = "NtuModelConditions";
            this.ResumeLayout(false);

        }



    }
}
