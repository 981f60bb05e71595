/*
 * Maps one integer, ConsecutiveMatches, to four radio buttons and a count box. Assigning Condition
 * loads that integer, and each store of it calls UpdateControls, which checks the matching button
 * with IgnoreChanges set so the handlers do not write back; outside that, user edits set the
 * integer again.
 */
using System;
using System.ComponentModel;
using System.Globalization;
using System.Windows.Forms;
using Cysaren.ServerSentinel.Conditions;
using Cysaren.ServerSentinel.GUI.Properties;

namespace Cysaren.ServerSentinel.GUI
{
	public partial class UserControlConditionEdit : UserControl, INotifyPropertyChanged
	{
		public const string cPropertyCondition = "Condition";
		private Cysaren.ServerSentinel.Conditions.Condition condition;
		private int consecutiveMatches;
		private bool ignoreChanges;
		public event PropertyChangedEventHandler PropertyChanged;

		#region Properties -------------------------------------------------------------------------

		public Cysaren.ServerSentinel.Conditions.Condition Condition {
			get {
				return this.condition;
			}
			// PropertyChanged is raised before the controls refresh; a null Condition leaves them
			// unchanged.
			set {
				if( this.condition != value ) {
					UserControlConditionEdit s = this;
					s.condition = value;
					this.Notify( cPropertyCondition );
					if( value != null ) {
						this.ConsecutiveMatches = value.ConsecutiveMatches;
					}
				}
			}
		}

		/// <summary>
		/// -1 means always, 1 once failure, below -1 once after N where N = -value - 1, anything
		/// else warn once. Setting it raises no PropertyChanged and leaves Condition untouched.
		/// </summary>
		public int ConsecutiveMatches {
			get {
				return this.consecutiveMatches;
			}
			set {
				this.consecutiveMatches = value;
				this.UpdateControls();
			}
		}

		protected bool IgnoreChanges {
			get {
				return this.ignoreChanges;
			}
			set {
				this.ignoreChanges = value;
			}
		}

		/// <summary>
		/// Inverse of UpdateControls: a count of 3 stores -4, which decodes back to 3.
		/// </summary>
		int NumericEdited {
			set {
				this.ConsecutiveMatches = - 1 - value;
			}
		}

		int NumericEdited2 {
			set {
				this.ConsecutiveMatches = - 1 + value;
			}
		}

		#endregion

		public UserControlConditionEdit()
		{
			this.InitializeComponent();
		}

		private void Notify( string a_PropertyName )
		{
			if( this.PropertyChanged != null ) {
				this.PropertyChanged( this, new PropertyChangedEventArgs( a_PropertyName ) );
			}
		}

		#region Event Handling ---------------------------------------------------------------------

		private void ConditonConsecutiveTimesChanged( object sender, EventArgs e )
		{
			NumericUpDown n = this.numericUpDownWarnOnceAfter;
			bool b = this.radioButtonWarnOnceAfter.Checked;
			// Runs even while changes are ignored, so the count box is enabled only with its
			// button checked.
			n.Enabled = b;
			if( this.IgnoreChanges ) {
				return;
			}
			if( this.radioButtonWarnOnceAfter.Checked ) {
			  this.NumericEdited = (int)n.Value;
			}
		}

		private void NumericUpDownChanged( object sender, EventArgs e )
		{
			if( this.IgnoreChanges ) {
				return;
			}
			this.NumericEdited = (int)this.numericUpDownWarnOnceAfter.Value;
		}

		protected void UpdateControls()
		{
			// Setting Checked or Value below fires this control's handlers.
			this.IgnoreChanges = true;
			int value = (int)this.numericUpDownWarnOnceAfter.Value;
			if( this.ConsecutiveMatches == - 1 ) {
				this.radioButtonWarnAlways.Checked = true;
			} else if( this.ConsecutiveMatches < - 1 ) {
				// With the designer's range of 1 to 10, only -2 to -11 fit; outside it
				// NumericUpDown throws ArgumentOutOfRangeException.
				value = - this.ConsecutiveMatches - 1;
				this.numericUpDownWarnOnceAfter.Value = value;
				this.radioButtonWarnOnceAfter.Checked = true;
			} else if( this.ConsecutiveMatches == 1 ) {
				this.radioButtonOnceFailure.Checked = true;
			} else {
				this.radioButtonWarnOnce.Checked = true;
			}

			// In the other branches value is the box's current count.
			this.radioButtonWarnOnceAfter.Text = string.Format( CultureInfo.CurrentCulture, Properties.Resources.UserControlConditionEdit_Desc_Repeated, value );
			this.IgnoreChanges = false;
		}

		private void ConditionConsecutiveChanged( object sender, EventArgs e )
		{
			if( this.IgnoreChanges ) {
				return;
			}
			// The button being unchecked also fires CheckedChanged; only the newly checked one
			// acts.
			if( this.radioButtonWarnOnce.Checked ) {
				this.ConsecutiveMatches = 0;
			}
		}

		private void ConditionOnceFailureChanged( object sender, EventArgs e )
		{
			if( this.IgnoreChanges ) {
				return;
			}
			if( this.radioButtonOnceFailure.Checked ) {
				this.ConsecutiveMatches = 1;
			}
		}

		private void ConditionAlwaysChanged( object sender, EventArgs e )
		{
			if( this.IgnoreChanges ) {
				return;
			}
			if( this.radioButtonWarnAlways.Checked ) {
				this.ConsecutiveMatches = - 1;
			}
		}
		#endregion Event Handling ------------------------------------------------------------------
	}
}
