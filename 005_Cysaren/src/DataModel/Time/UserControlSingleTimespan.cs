/*
 * Lets the user pick a set of weekdays and a time window within one day, measured in quarter hours
 * from midnight. Seven DayCheckBox controls, looked up by their Day in a dictionary, back
 * SelectedDays. Two QuarterHourComboBox controls give the begin and the end, and QuartersBegin and
 * QuartersDuration translate them to a begin-plus-length form. When the begin selection changes,
 * the handler rebuilds the end box's range so that only ends after the begin can be chosen. Set
 * QuartersBegin before QuartersDuration, because the duration is applied relative to the current
 * begin.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

namespace Cysaren.DataModel.Time
{
    /// <summary>
    ///     Represents a days and time span compositum
    /// </summary>
    public class UserControlSingleTimespan : UserControl
    {
        #region Fields (16) 

        /// <summary>
        /// Maps each weekday to its check box. It is filled once in the constructor and used by
        /// SelectedDays to read and set the selection.
        /// </summary>
        private readonly Dictionary<DayOfWeek, DayCheckBox> FCheckBoxes = new Dictionary<DayOfWeek, DayCheckBox>();
        /// <summary>
        ///     Represents the saturday
        /// </summary>
        private DayCheckBox FCheckBoxSaturday;
        /// <summary>
        ///     Represents the sunday;
        /// </summary>
        private DayCheckBox FCheckBoxSunday;
        /// <summary>
        ///     Represents the monday
        /// </summary>
        private DayCheckBox FCheckBoxMonday;
        /// <summary>
        ///     Represents the tuesday
        /// </summary>
        private DayCheckBox FCheckBoxTuesday;
        /// <summary>
        ///     Represents the wendesday
        /// </summary>
        private DayCheckBox FCheckBoxWednesday;
        /// <summary>
        ///     Represents the thursday
        /// </summary>
        private DayCheckBox FCheckBoxThursday;
        /// <summary>
        ///     Represents the friday
        /// </summary>
        private DayCheckBox FCheckBoxFriday;
        /// <summary>
        ///     designer stuff
        /// </summary>
        private IContainer components;
        /// <summary>
        ///     Represents the interval in which the check process takes action
        /// </summary>
        private TableLayoutPanel FCompositumTable;
        /// <summary>
        ///     Represents the days to check
        /// </summary>
        private Panel FCompositumTimeSpanPeriod;
        /// <summary>
        ///     Represents the combo box for choosing the begin of the periode
        /// </summary>
        private Jam.Forms.QuarterHourComboBox FComboBoxTimeSpanBegin;
        /// <summary>
        ///     Represents the combo box for choosing the end of the periode
        /// </summary>
        private Jam.Forms.QuarterHourComboBox FComboBoxTimeSpanEnd;
        /// <summary>
        ///     Represents the BIS Label
        /// </summary>
        private Label FLabelTimeSpanDots;
        /// <summary>
        ///     Represents a further label of the time span panel
        /// </summary>
        private Label FLabelTimeSpanEnd;
        /// <summary>
        ///     Represents the Label for the combo box for choosing the begin
        /// </summary>
        private Label FLabelTimeSpanStart;

        #endregion Fields 

        #region Constructors (1) 

        /// <summary>
        ///     Initializes a new instance of the <see cref="UserControlSingleTimespan"/> class.
        /// </summary>
        public UserControlSingleTimespan()
        {
            // Must run first: it creates the boxes and assigns each its Day, which the Add calls
            // below use as keys. Before this call the fields are still null.
            InitializeComponent();

            FCheckBoxes.Add(FCheckBoxSunday.Day, FCheckBoxSunday);
            FCheckBoxes.Add(FCheckBoxMonday.Day, FCheckBoxMonday);
            FCheckBoxes.Add(FCheckBoxTuesday.Day, FCheckBoxTuesday);
            FCheckBoxes.Add(FCheckBoxWednesday.Day, FCheckBoxWednesday);
            FCheckBoxes.Add(FCheckBoxThursday.Day, FCheckBoxThursday);
            FCheckBoxes.Add(FCheckBoxFriday.Day, FCheckBoxFriday);
            FCheckBoxes.Add(FCheckBoxSaturday.Day, FCheckBoxSaturday);
        }

        #endregion Constructors 

        #region Properties (3) 

        /// <summary>
        ///     Gets/Sets the selected days of the user control
        /// </summary>
        /// <exception cref="ArgumentNullException">value is <see langword="null" /></exception>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public IList<DayOfWeek> SelectedDays
        {
            get
            {
                // Returns a new list on each call, holding the days whose box is checked in the
                // dictionary's enumeration order; the list is empty when no box is checked.
                var fResult = new List<DayOfWeek>();
                foreach (var fItem in FCheckBoxes.Where(_ => _.Value.Checked))
                {
                    fResult.Add(fItem.Key);
                }
                return fResult;
            }
            set
            {
                if (value == null)
                {
                    throw new ArgumentNullException(@"value");
                }
                // Only checks boxes: days absent from value keep their current state, so call
                // ClearControl first to replace a selection. Values that are not one of the seven
                // keys are skipped, and repeated days are harmless.
                foreach (var fItem in value)
                {
                    if (FCheckBoxes.ContainsKey(fItem))
                    {
                        FCheckBoxes[fItem].Checked = true;
                    }
                }
            }
        }

        /// <summary>
        ///     Gets/Sets the begin of the span in quarters away from midnight
        /// </summary>
        public int QuartersBegin
        {
            get { return FComboBoxTimeSpanBegin.SelectedQuarter; }
            set
            {
                // A value that the combo box rejects with ArgumentOutOfRangeException is
                // swallowed, so the setter raises no error.
                try
                {
                    FComboBoxTimeSpanBegin.SelectedQuarter = value;
                }
                catch (ArgumentOutOfRangeException)
                {
                    
                }
            }
        }

        /// <summary>
        ///     Gets/sets the duration of the span in quarters
        /// </summary>
        public int QuartersDuration
        {
            get
            {
                // Example: begin 8 (02:00) and end 12 (03:00) give a duration of 4 quarters.
                return FComboBoxTimeSpanEnd.SelectedQuarter - FComboBoxTimeSpanBegin.SelectedQuarter;
            }
            set
            {
                // Zero or negative durations are ignored and leave the end as it is.
                if (value <= 0)
                {
                    return;
                }
                try
                {
                    // The end is placed relative to the current begin, so begin 8 plus 4 gives end
                    // 12. If that quarter lies outside the end box's range, as with begin 90 plus
                    // 10, the exception is swallowed and no error is raised.
                    FComboBoxTimeSpanEnd.SelectedQuarter = FComboBoxTimeSpanBegin.SelectedQuarter + value;
                }
                catch (ArgumentOutOfRangeException)
                {

                }
            }
        }

        #endregion Properties 

        #region Methods (4) 

        /// <summary>
        ///     Handles the change of the items of the begin combo box
        /// </summary>
        /// <param name="isender">
        ///     The sender
        /// </param>
        /// <param name="ie">
        ///     The e
        /// </param>
        private void ComboBox_SelectedIndexChanged(object isender, EventArgs ie)
        {
            // Without a begin item there is no quarter to base the end range on, so nothing is
            // adjusted.
            if (FComboBoxTimeSpanBegin.SelectedItem == null)
            {
                return;
            }

            // Read before QuarterCount and QuarterShift change, so that the user's end choice can
            // be restored afterwards.
            var fSelectedItem = FComboBoxTimeSpanEnd.SelectedQuarter;

            // The end box offers the quarters after the begin up to the last of the day's 96. For
            // example, begin 8 gives shift 9 and count 87, which means quarters 9 to 95.
            FComboBoxTimeSpanEnd.QuarterCount = (96 - FComboBoxTimeSpanBegin.SelectedQuarter - 1);
            FComboBoxTimeSpanEnd.QuarterShift = FComboBoxTimeSpanBegin.SelectedQuarter + 1;
            // If the kept end now lies at or before the new begin, the first quarter after the
            // begin is selected instead.
            FComboBoxTimeSpanEnd.SelectedQuarter = Math.Max(fSelectedItem, FComboBoxTimeSpanBegin.SelectedQuarter + 1);
        }


        /// <summary>
        ///     Clears the form to its initial state
        /// </summary>
        public void ClearControl()
        {
            // Begin offers quarters 0 to 94 and end offers 1 to 95, so the earliest end is one
            // quarter after the earliest begin. The end box is configured after the begin box, so
            // its values override any adjustment made by the change handler.
            FComboBoxTimeSpanBegin.QuarterCount = 95;
            FComboBoxTimeSpanBegin.QuarterShift = 0;
            FComboBoxTimeSpanBegin.SelectedQuarter = 0;
            FComboBoxTimeSpanEnd.QuarterCount = 95;
            FComboBoxTimeSpanEnd.QuarterShift = 1;
            FComboBoxTimeSpanEnd.SelectedQuarter = 1;

            // Unchecks each day, after which SelectedDays returns an empty list.
            FCheckBoxSunday.Checked = false;
            FCheckBoxMonday.Checked = false;
            FCheckBoxTuesday.Checked = false;
            FCheckBoxWednesday.Checked = false;
            FCheckBoxThursday.Checked = false;
            FCheckBoxFriday.Checked = false;
            FCheckBoxSaturday.Checked = false;

        }
        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            // Designer components are disposed only on an explicit Dispose call, not from a
            // finalizer.
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }

        /// <summary>
        ///     Required method for Designer support - do not modify
        ///     the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            var resources = new System.ComponentModel.ComponentResourceManager(typeof(UserControlSingleTimespan));
            this.FCheckBoxSaturday = new Cysaren.DataModel.Time.DayCheckBox();
            this.FCheckBoxSunday = new Cysaren.DataModel.Time.DayCheckBox();
            this.FCheckBoxThursday = new Cysaren.DataModel.Time.DayCheckBox();
            this.FCheckBoxFriday = new Cysaren.DataModel.Time.DayCheckBox();
            this.FCheckBoxMonday = new Cysaren.DataModel.Time.DayCheckBox();
            this.FCheckBoxTuesday = new Cysaren.DataModel.Time.DayCheckBox();
            this.FCheckBoxWednesday = new Cysaren.DataModel.Time.DayCheckBox();
            this.FCompositumTable = new System.Windows.Forms.TableLayoutPanel();
            this.FLabelTimeSpanDots = new System.Windows.Forms.Label();
            this.FLabelTimeSpanEnd = new System.Windows.Forms.Label();
            this.FCompositumTimeSpanPeriod = new System.Windows.Forms.Panel();
            this.FComboBoxTimeSpanBegin = new Jam.Forms.QuarterHourComboBox();
            this.FLabelTimeSpanStart = new System.Windows.Forms.Label();
            this.FComboBoxTimeSpanEnd = new Jam.Forms.QuarterHourComboBox();
            this.FCompositumTable.SuspendLayout();
            this.FCompositumTimeSpanPeriod.SuspendLayout();
            this.SuspendLayout();
            // 
            // FCheckBoxSaturday
            // 
            resources.ApplyResources(this.FCheckBoxSaturday, "FCheckBoxSaturday");
            this.FCheckBoxSaturday.Day = System.DayOfWeek.Saturday;
            this.FCheckBoxSaturday.FlatAppearance.BorderColor = System.Drawing.Color.Silver;
            this.FCheckBoxSaturday.FlatAppearance.CheckedBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(192)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))));
            this.FCheckBoxSaturday.FlatAppearance.MouseDownBackColor = System.Drawing.Color.Red;
            this.FCheckBoxSaturday.FlatAppearance.MouseOverBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(128)))), ((int)(((byte)(128)))));
            this.FCheckBoxSaturday.Name = "FCheckBoxSaturday";
            this.FCheckBoxSaturday.UseVisualStyleBackColor = true;
            // 
            // FCheckBoxSunday
            // 
            resources.ApplyResources(this.FCheckBoxSunday, "FCheckBoxSunday");
            this.FCheckBoxSunday.Day = System.DayOfWeek.Sunday;
            this.FCheckBoxSunday.FlatAppearance.BorderColor = System.Drawing.Color.Silver;
            this.FCheckBoxSunday.FlatAppearance.CheckedBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(192)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))));
            this.FCheckBoxSunday.FlatAppearance.MouseDownBackColor = System.Drawing.Color.Red;
            this.FCheckBoxSunday.FlatAppearance.MouseOverBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(128)))), ((int)(((byte)(128)))));
            this.FCheckBoxSunday.Name = "FCheckBoxSunday";
            this.FCheckBoxSunday.UseVisualStyleBackColor = true;
            // 
            // FCheckBoxThursday
            // 
            resources.ApplyResources(this.FCheckBoxThursday, "FCheckBoxThursday");
            this.FCheckBoxThursday.Day = System.DayOfWeek.Thursday;
            this.FCheckBoxThursday.FlatAppearance.BorderColor = System.Drawing.Color.Silver;
            this.FCheckBoxThursday.FlatAppearance.CheckedBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(192)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))));
            this.FCheckBoxThursday.FlatAppearance.MouseDownBackColor = System.Drawing.Color.Red;
            this.FCheckBoxThursday.FlatAppearance.MouseOverBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(128)))), ((int)(((byte)(128)))));
            this.FCheckBoxThursday.Name = "FCheckBoxThursday";
            this.FCheckBoxThursday.UseVisualStyleBackColor = true;
            // 
            // FCheckBoxFriday
            // 
            resources.ApplyResources(this.FCheckBoxFriday, "FCheckBoxFriday");
            this.FCheckBoxFriday.Day = System.DayOfWeek.Friday;
            this.FCheckBoxFriday.FlatAppearance.BorderColor = System.Drawing.Color.Silver;
            this.FCheckBoxFriday.FlatAppearance.CheckedBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(192)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))));
            this.FCheckBoxFriday.FlatAppearance.MouseDownBackColor = System.Drawing.Color.Red;
            this.FCheckBoxFriday.FlatAppearance.MouseOverBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(128)))), ((int)(((byte)(128)))));
            this.FCheckBoxFriday.Name = "FCheckBoxFriday";
            this.FCheckBoxFriday.UseVisualStyleBackColor = true;
            // 
            // FCheckBoxMonday
            // 
            resources.ApplyResources(this.FCheckBoxMonday, "FCheckBoxMonday");
            this.FCheckBoxMonday.Day = System.DayOfWeek.Monday;
            this.FCheckBoxMonday.FlatAppearance.BorderColor = System.Drawing.Color.Silver;
            this.FCheckBoxMonday.FlatAppearance.CheckedBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(192)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))));
            this.FCheckBoxMonday.FlatAppearance.MouseDownBackColor = System.Drawing.Color.Red;
            this.FCheckBoxMonday.FlatAppearance.MouseOverBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(128)))), ((int)(((byte)(128)))));
            this.FCheckBoxMonday.Name = "FCheckBoxMonday";
            this.FCheckBoxMonday.UseVisualStyleBackColor = true;
            // 
            // FCheckBoxTuesday
            // 
            resources.ApplyResources(this.FCheckBoxTuesday, "FCheckBoxTuesday");
            this.FCheckBoxTuesday.Day = System.DayOfWeek.Tuesday;
            this.FCheckBoxTuesday.FlatAppearance.BorderColor = System.Drawing.Color.Silver;
            this.FCheckBoxTuesday.FlatAppearance.CheckedBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(192)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))));
            this.FCheckBoxTuesday.FlatAppearance.MouseDownBackColor = System.Drawing.Color.Red;
            this.FCheckBoxTuesday.FlatAppearance.MouseOverBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(128)))), ((int)(((byte)(128)))));
            this.FCheckBoxTuesday.Name = "FCheckBoxTuesday";
            this.FCheckBoxTuesday.UseVisualStyleBackColor = true;
            // 
            // FCheckBoxWednesday
            // 
            resources.ApplyResources(this.FCheckBoxWednesday, "FCheckBoxWednesday");
            this.FCheckBoxWednesday.Day = System.DayOfWeek.Wednesday;
            this.FCheckBoxWednesday.FlatAppearance.BorderColor = System.Drawing.Color.Silver;
            this.FCheckBoxWednesday.FlatAppearance.CheckedBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(192)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))));
            this.FCheckBoxWednesday.FlatAppearance.MouseDownBackColor = System.Drawing.Color.Red;
            this.FCheckBoxWednesday.FlatAppearance.MouseOverBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(128)))), ((int)(((byte)(128)))));
            this.FCheckBoxWednesday.Name = "FCheckBoxWednesday";
            this.FCheckBoxWednesday.UseVisualStyleBackColor = true;
            // 
            // FCompositumTable
            // 
            resources.ApplyResources(this.FCompositumTable, "FCompositumTable");
            this.FCompositumTable.Controls.Add(this.FCheckBoxWednesday, 3, 0);
            this.FCompositumTable.Controls.Add(this.FCheckBoxFriday, 5, 0);
            this.FCompositumTable.Controls.Add(this.FCheckBoxTuesday, 2, 0);
            this.FCompositumTable.Controls.Add(this.FCheckBoxThursday, 4, 0);
            this.FCompositumTable.Controls.Add(this.FCheckBoxMonday, 1, 0);
            this.FCompositumTable.Controls.Add(this.FCheckBoxSunday, 0, 0);
            this.FCompositumTable.Controls.Add(this.FCheckBoxSaturday, 6, 0);
            this.FCompositumTable.Controls.Add(this.FCompositumTimeSpanPeriod, 0, 1);
            this.FCompositumTable.Name = "FCompositumTable";
            this.FCompositumTable.SetColumnSpan(this.FCompositumTimeSpanPeriod, 7);
            this.FCompositumTimeSpanPeriod.Controls.Add(this.FComboBoxTimeSpanBegin);
            this.FCompositumTimeSpanPeriod.Controls.Add(this.FLabelTimeSpanStart);
            this.FCompositumTimeSpanPeriod.Controls.Add(this.FComboBoxTimeSpanEnd);
            this.FCompositumTimeSpanPeriod.Controls.Add(this.FLabelTimeSpanDots);
            this.FCompositumTimeSpanPeriod.Controls.Add(this.FLabelTimeSpanEnd);
            resources.ApplyResources(this.FCompositumTimeSpanPeriod, "FCompositumTimeSpanPeriod");
            this.FCompositumTimeSpanPeriod.Name = "FCompositumTimeSpanPeriod";
            // 
            // FComboBoxTimeSpanBegin
            // 
            resources.ApplyResources(this.FComboBoxTimeSpanBegin, "FComboBoxTimeSpanBegin");
            this.FComboBoxTimeSpanBegin.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.FComboBoxTimeSpanBegin.DropDownWidthAutoAdjust = false;
            this.FComboBoxTimeSpanBegin.FormattingEnabled = true;
            this.FComboBoxTimeSpanBegin.Name = "FComboBoxTimeSpanBegin";
            this.FComboBoxTimeSpanBegin.QuarterCount = 94;
            this.FComboBoxTimeSpanBegin.SelectedQuarter = 0;
            this.FComboBoxTimeSpanBegin.SelectedIndexChanged += ComboBox_SelectedIndexChanged;
            // 
            // FLabelTimeSpanStart
            // 
            resources.ApplyResources(this.FLabelTimeSpanStart, "FLabelTimeSpanStart");
            this.FLabelTimeSpanStart.Name = "FLabelTimeSpanStart";
            // 
            // FComboBoxTimeSpanEnd
            // 
            resources.ApplyResources(this.FComboBoxTimeSpanEnd, "FComboBoxTimeSpanEnd");
            this.FComboBoxTimeSpanEnd.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.FComboBoxTimeSpanEnd.DropDownWidthAutoAdjust = false;
            this.FComboBoxTimeSpanEnd.FormattingEnabled = true;
            this.FComboBoxTimeSpanEnd.Name = "FComboBoxTimeSpanEnd";
            this.FComboBoxTimeSpanEnd.QuarterCount = 90;
            this.FComboBoxTimeSpanEnd.QuarterShift = 1;
            this.FComboBoxTimeSpanEnd.SelectedQuarter = 1;
            // 
            // FLabelTimeSpanDots
            // 
            resources.ApplyResources(this.FLabelTimeSpanDots, "FLabelTimeSpanDots");
            this.FLabelTimeSpanDots.Name = "FLabelTimeSpanDots";
            // 
            // FLabelTimeSpanEnd
            // 
            resources.ApplyResources(this.FLabelTimeSpanEnd, "FLabelTimeSpanEnd");
            this.FLabelTimeSpanEnd.Name = "FLabelTimeSpanEnd";
            // 
            // UserControlSingleTimespan
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.FCompositumTable);
            this.MinimumSize = new System.Drawing.Size(380, 105);
            this.Name = "UserControlSingleTimespan";
            this.FCompositumTable.ResumeLayout(false);
            this.FCompositumTimeSpanPeriod.ResumeLayout(false);
            this.FCompositumTimeSpanPeriod.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion Methods 
    }
}
