/*
 * The control edits weekly exclusion spans through three single-timespan child controls stacked in
 * a table layout. Setting ExclusionTimes groups the incoming spans by matching begin and count,
 * and each group fills one child with its days of week. Reading ExclusionTimes rebuilds one span
 * for each selected day of each child whose duration is positive. The constructor must run
 * InitializeComponent before InitTimespanControls, because the array holds the children that the
 * designer code creates.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

namespace Cysaren.DataModel.Time
{
    /**
     * @brief Helper control to edit a collection of \ref ExcludeTimeSpans.
     */
    public class UserControlEditExclusionTimes : UserControl
    {
        private UserControlSingleTimespan[] timeSpanControls;
        private ExclusionTimes exclusionTimes;
        private System.ComponentModel.IContainer components;
        private UserControlSingleTimespan uc_TimeSpan1;
        private UserControlSingleTimespan uc_TimeSpan2;
        private UserControlSingleTimespan uc_TimeSpan3;
        private System.Windows.Forms.TableLayoutPanel tlp;

        /**
         * @brief The total time spans of \ref ExclusionTimeSpans that are considered by the implementation of the control.
         */
        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public ExclusionTimes ExclusionTimes
        {
            get
            {
                // When nothing has been set, a new object is created. Otherwise the stored
                // instance is emptied and refilled, so the object passed to the setter is itself
                // changed by every read.
                if (exclusionTimes == null)
                    exclusionTimes = new ExclusionTimes();
                else
                    exclusionTimes.ExcludedTimeSpans.Clear();

                foreach (ExcludeTimeSpan t in ExclusionTimeSpans)
                {
                    exclusionTimes.ExcludedTimeSpans.Add(t);
                }

                return exclusionTimes;
            }
            set
            {
                // A null value is applied as an empty collection, which leaves all three children
                // cleared. The field then stays null, so the next read creates a fresh object.
                if (value != null)
                    ExclusionTimeSpans = value.ExcludedTimeSpans;
                else
                    ExclusionTimeSpans = new ObservableCollection<ExcludeTimeSpan>();

                exclusionTimes = value;
           }
        }

        /**
         * @brief \ref ExcludeTimeSpans how they are considered by the UI controls.
         */
        protected IList<ExcludeTimeSpan> ExclusionTimeSpans
        {
            get
            {
                List<ExcludeTimeSpan> l = new List<ExcludeTimeSpan>();
                for (int j = 0; j < TimeSpanControls.Length; j++)
                {
                    UserControlSingleTimespan c = TimeSpanControls[j];
                    foreach (DayOfWeek y in c.SelectedDays)
                    {
                        // A child with zero duration contributes nothing. Each selected day yields
                        // one span; for example, Monday and Friday with begin 8 and duration 4
                        // give two spans that differ only in the day.
                        if (c.QuartersDuration > 0)
                        {
                            ExcludeTimeSpan t = new DataModel.Time.ExcludeTimeSpan
                            {
                                QuartersBegin = c.QuartersBegin,
                                DayOfWeek = y,
                                QuartersCount = c.QuartersDuration
                            };

                            l.Add(t);
                        }
                    }
                }

                return l;
            }
            set
            {
                if (value == null)
                    throw new System.ArgumentNullException("value");

                Dictionary<long, List<ExcludeTimeSpan>> ct = new Dictionary<long, List<ExcludeTimeSpan>>();
                foreach (ExcludeTimeSpan ut in value)
                {
                    // The key puts QuartersBegin in the high 32 bits and QuartersCount, cast to
                    // uint to avoid sign extension, in the low 32 bits. For example, begin 8 and
                    // count 4 give 34359738372. Spans that share both values but differ in day
                    // fall into one group.
                    long l = ((long)ut.QuartersBegin << 32) | (uint)ut.QuartersCount;
                    if (!ct.ContainsKey(l))
                    {
                        ct.Add(l, new List<ExcludeTimeSpan>());
                    }

                    ct[l].Add(ut);
                }

                // Clear UI entries
                TimeSpanControls[0].ClearControl();
                TimeSpanControls[1].ClearControl();
                TimeSpanControls[2].ClearControl();

                // All children were cleared first, so any child left without a group shows empty.
                int j = 0;
                // Groups are read in the dictionary's enumeration order. Groups after the third
                // still increment j but are dropped without error.
                foreach (List<ExcludeTimeSpan> g in ct.Values)
                {
                    if (j < TimeSpanControls.Length)
                    {
                        UserControlSingleTimespan c = TimeSpanControls[j];

                        List<DayOfWeek> l2 = new List<DayOfWeek>();
                        for (int i = 0; i < g.Count; i++)
                            l2.Add(g[i].DayOfWeek);

                        c.SelectedDays = l2;
                        // Begin and duration come from the first span of the group; every span in
                        // the group has the same values because of the key.
                        c.QuartersBegin = g[0].QuartersBegin;
                        c.QuartersDuration = g[0].QuartersCount;
                    }

                    j++;
                }
            }
        }
        /**
         * @brief Internal array of \ref UserControlSingleTimespan representing the three time span controls.
         */
        protected UserControlSingleTimespan[] TimeSpanControls
        {
            get { return timeSpanControls; }
        }

        /**
         * @brief Default constructor
         */
        public UserControlEditExclusionTimes()
        {
            // InitializeComponent creates the children; swapping these two calls would fill the
            // array with nulls.
            InitializeComponent();
            InitTimespanControls();
        }

        /**
         * @brief Called from the constructor after the designer initialization to set up the array of time span controls.
         */
        private void InitTimespanControls()
        {
            // Keep a local array of all controls
            timeSpanControls = new UserControlSingleTimespan[3];
            // Array index matches table row, so the setter fills the top row first.
            timeSpanControls[0] = uc_TimeSpan1;
            timeSpanControls[1] = uc_TimeSpan2;
            timeSpanControls[2] = uc_TimeSpan3;
        }

        #region Overridden System.Windows.Forms.Control members

        /**
         * @brief Destroys managed resources as well as unmanaged ones.
         * @param disposing
         */
        protected override void Dispose(bool disposing)
        {
            // The designer's components container is disposed only on explicit disposal; the base
            // class is called in both cases.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #endregion

        #region Component Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(UserControlEditExclusionTimes));
            this.tlp = new System.Windows.Forms.TableLayoutPanel();
            this.uc_TimeSpan1 = new UserControlSingleTimespan();
            this.uc_TimeSpan2 = new UserControlSingleTimespan();
            this.uc_TimeSpan3 = new UserControlSingleTimespan();
            this.tlp.SuspendLayout();
            this.SuspendLayout();
            // 
            // tlp
            // 
            resources.ApplyResources(this.tlp, "tlp");
            this.tlp.Controls.Add(this.uc_TimeSpan1, 0, 0);
            this.tlp.Controls.Add(this.uc_TimeSpan2, 0, 1);
            this.tlp.Controls.Add(this.uc_TimeSpan3, 0, 2);
            this.tlp.Name = "tlp";
            // 
            // uc_TimeSpan1
            // 
            resources.ApplyResources(this.uc_TimeSpan1, "uc_TimeSpan1");
            this.uc_TimeSpan1.MinimumSize = new System.Drawing.Size(380, 60);
            this.uc_TimeSpan1.Name = "uc_TimeSpan1";
            this.uc_TimeSpan1.QuartersBegin = 0;
            this.uc_TimeSpan1.QuartersDuration = 1;
            // 
            // uc_TimeSpan2
            // 
            resources.ApplyResources(this.uc_TimeSpan2, "uc_TimeSpan2");
            this.uc_TimeSpan2.MinimumSize = new System.Drawing.Size(380, 60);
            this.uc_TimeSpan2.Name = "uc_TimeSpan2";
            this.uc_TimeSpan2.QuartersBegin = 0;
            this.uc_TimeSpan2.QuartersDuration = 1;
            // 
            // uc_TimeSpan3
            // 
            resources.ApplyResources(this.uc_TimeSpan3, "uc_TimeSpan3");
            this.uc_TimeSpan3.MinimumSize = new System.Drawing.Size(380, 60);
            this.uc_TimeSpan3.Name = "uc_TimeSpan3";
            this.uc_TimeSpan3.QuartersBegin = 0;
            this.uc_TimeSpan3.QuartersDuration = 1;
            // 
            // UserControlEditExclusionTimes
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.tlp);
            this.MinimumSize = new System.Drawing.Size(380, 320);
            this.Name = "UserControlEditExclusionTimes";
            this.tlp.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion
    }
}
