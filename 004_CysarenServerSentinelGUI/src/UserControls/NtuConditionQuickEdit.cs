/*
 * Hosts a condition editor for one sensor, with a tool strip that appends relation, derivation or
 * list conditions to that sensor's Rules. Assigning Sensor moves the event subscriptions from the
 * old sensor to the new one. A change to Rules passes the collection back to the editor's
 * ConditionModel, and new sensor data rebuilds the editor's model and component list from the
 * rules. Both handlers act only once the control's handle exists and only on the UI thread;
 * otherwise they return without doing anything.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.Windows.Forms;
using Cysaren.DataModel;
using Cysaren.DataModel.Service;
using Cysaren.DataModel.Utils;
using Jam.Diagnostics.Logging;
using Cysaren.ServerSentinel.Actions;
using Cysaren.ServerSentinel.Conditions;
using Cysaren.ServerSentinel.Configuration;
using Cysaren.Data;
using Cysaren.ServerSentinel.GUI.Properties;
using Cysaren.ServerSentinel.Notification;
using Cysaren.ServerSentinel.Persistence;
using Cysaren.ServerSentinel.Sensors;
using Cysaren.ServerSentinel.Wcf;
using Action = Cysaren.ServerSentinel.Actions.Action;

namespace Cysaren.ServerSentinel.GUI.UserControls
{
    public partial class NtuConditionQuickEdit : UserControl
    {
        private static readonly ILog Log = LogManager.GetLogger(typeof(NtuConditionQuickEdit));

        /// <summary>
        /// Stored on the inner editor, so the getter returns whatever that editor currently holds.
        /// </summary>
        public Sensor Sensor
        {
            get
            {
                return this.ntuModelConditions1.Sensor;
            }
            set
            {
                Sensor sensor = this.ntuModelConditions1.Sensor;
                {
                    // Unhooks the previous sensor first so its events no longer reach this
                    // control; when its Rules is not an ObservableCollection<Condition>, no
                    // collection handler was attached and none is removed.
                    if (sensor != null)
                    {
                        sensor.CreatedNewSensorData -= OnCreatedNewSensorData;
                        var rules = sensor.Rules;
                        var observableRules = rules as ObservableCollection<Condition>;
                        if (observableRules != null)
                        {
                            observableRules.CollectionChanged -= OnRulesCollectionChanged;
                        }
                    }
                    this.ntuModelConditions1.Sensor = value;
                    {
                        // Null only detaches. For a non-null sensor, rule changes are tracked only
                        // when Rules is an ObservableCollection<Condition>.
                        if (value != null)
                        {
                            var rules = this.ntuModelConditions1.Sensor.Rules;
                            var observableRules = rules as ObservableCollection<Condition>;
                            if (observableRules != null)
                            {
                                observableRules.CollectionChanged += OnRulesCollectionChanged;
                            }
                            // CreatedNewSensorData is subscribed here and removed from the previous
                            // sensor above, so each assignment leaves a single subscription.
                            this.ntuModelConditions1.Sensor.CreatedNewSensorData += OnCreatedNewSensorData;
                        }
                    }
                }
            }
        }

        private void OnCreatedNewSensorData(object sender, EventArgs e)
        {
            // Events raised before the handle exists or on another thread are dropped rather than
            // marshalled to the UI thread.
            if (this.IsHandleCreated)
            {
                if (!this.InvokeRequired)
                {
                    Sensor sensor = this.ntuModelConditions1.Sensor;

                    DataOperation.ShallowCopyObject<Sensor>(this.ntuModelConditions1.Sensor, sensor);
                    // Clears the inner editor's model and sensor directly instead of going through
                    // this.Sensor, so this control's own subscriptions stay in place.
                    this.ntuModelConditions1.ConditionModel = null;
                    this.ntuModelConditions1.Sensor = null;
                    this.ntuModelConditions1.ConditionModel = null;
                    this.ntuModelConditions1.ClearComponent();
                    this.ntuModelConditions1.Sensor = sensor;
                    // The new list holds the same rule objects; each one has its event handlers
                    // stripped before it enters the model.
                    this.ntuModelConditions1.ConditionModel = new List<Condition>();
                    foreach (var item in sensor.Rules)
                    {
                        item.RemoveAllEvents();
                        this.ntuModelConditions1.ConditionModel.Add(item);
                    }
                    // Rebuilds the displayed components from the model filled above.
                    this.ntuModelConditions1.RecreateComponentList();
                }
            }
        }

        private void OnRulesCollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            if (this.IsHandleCreated)
            {
                if (!this.InvokeRequired)
                {
                    // Hands the sensor's Rules to the editor again after any add, remove or reset,
                    // so the editor reflects the change.
                    this.ntuModelConditions1.ConditionModel = this.ntuModelConditions1.Sensor.Rules;
                }
            }
        }

        public NtuConditionQuickEdit()
        {
            this.InitializeComponent();
        }

        /// <summary>
        /// Scrolls only when a vertical scrollbar is shown, since a list that fits needs no
        /// scrolling.
        /// </summary>
        private void ScrollToEnd()
        {
            if (this.ntuModelConditions1.VerticalScroll.Visible)
            {
                this.ntuModelConditions1.ScrollDown();
            }
        }

        public void RecreateConditionModel()
        {
            this.ntuModelConditions1.RecreateComponentList();
        }

        private void toolStripButtonAddCondition_Click(object sender, EventArgs e)
        {
            // A new relation condition gets one default action: the configured mail action if
            // there is one, otherwise the set-status-error action, unless that action's Id is -1.
            Condition item = new ConditionRelation();
            {
                ActionNotificationEmail defaultMailAction = Cysaren.ServerSentinel.Configuration.DefaultConfiguration.DefaultMailAction;
                if (defaultMailAction != null)
                {
                    item.AssociatedActions.Add(Cysaren.ServerSentinel.Configuration.DefaultConfiguration.DefaultMailAction);
                }
                else
                {
                    if (Cysaren.ServerSentinel.Configuration.DefaultConfiguration.SetStatusErrorAction.Id != -1L)
                    {
                        item.AssociatedActions.Add(Cysaren.ServerSentinel.Configuration.DefaultConfiguration.SetStatusErrorAction);
                    }
                }
                // Needs Sensor to be set. When Rules is observable, Add raises CollectionChanged,
                // and OnRulesCollectionChanged refreshes the editor's model before ScrollToEnd
                // runs.
                this.Sensor.Rules.Add(item);
                this.ScrollToEnd();
            }
        }

        private void toolStripButtonAddChangeDetectingCondition_Click(object sender, EventArgs e)
        {
            // Derivation and list conditions are added without any default actions.
            Condition item = new ConditionDerivation();
            this.Sensor.Rules.Add(item);
            this.ScrollToEnd();
        }

        private void toolStripButtonAddCombinedCondition_Click(object sender, EventArgs e)
        {
            Condition item = new ConditionList();
            this.Sensor.Rules.Add(item);
            this.ScrollToEnd();
        }

        private void toolStripButtonHelp_Click(object sender, EventArgs e)
        {
            try
            {
                // A failure is only logged together with the help path; the user sees no message.
                StaticUtils.ShowHelp(this, ApplicationSettings.HelpFilePath, "Quickstart_DefiningCondition.html");
            }
            catch (Exception)
            {
                Log.ErrorFormat("Could not load helpfile: {0}", new object[]
                {
                    ApplicationSettings.HelpFilePath
                });
            }
        }
    }
}
