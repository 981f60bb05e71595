/*
 * Wraps a property grid that edits a single action object and asks that action to check its
 * settings after each value change in the grid. The grid sorts properties alphabetically and hides
 * its toolbar. SelectedAction reads and writes the grid's selected object directly, so whatever is
 * assigned there is the object being edited.
 */
#region

using System;
using System.ComponentModel;
using System.Windows.Forms;
using Cysaren.ServerSentinel.Actions;
using Cysaren.ServerSentinel.Components;

#endregion

namespace Cysaren.ServerSentinel.GUI.UserControls
{
    public class UserControlActionEdit : UserControl
    {
        private IContainer components;
        private SentinelPropertyGrid propertyGrid1;

        /// <summary>
        /// Gets or sets the selected action.
        /// </summary>
        /// <value>
        /// The selected action.
        /// </value>
        public Actions.Action SelectedAction
        {
            get
            {
                // In this class the grid is only assigned through the setter below, so the object
                // it holds is an Action or null.
                return (Actions.Action)propertyGrid1.SelectedObject;
            }
            set
            {
                propertyGrid1.SelectedObject = value;
            }
        }

        /// <summary>
        ///     Initializes a new instance of the <see cref="UserControlActionEdit" /> class.
        /// </summary>
        public UserControlActionEdit()
        {
            this.InitializeComponent();
            // Subscribed once in the constructor, after InitializeComponent has created the grid.
            this.propertyGrid1.PropertyValueChanged += PropertyGrid_PropertyValueChanged;
        }

        private void PropertyGrid_PropertyValueChanged(object sender, PropertyValueChangedEventArgs e)
        {
            if (SelectedAction == null)
            {
                return;
            }
            // Runs after each edit the grid has committed, so the action checks the value just
            // entered.
            SelectedAction.CheckForValidSettings();
        }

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
            ComponentResourceManager resources = new ComponentResourceManager(typeof(UserControlActionEdit));
            this.propertyGrid1 = new SentinelPropertyGrid();
            this.SuspendLayout();
            // 
            // propertyGrid1
            // 
            resources.ApplyResources(this.propertyGrid1, "propertyGrid1");
            this.propertyGrid1.Name = "propertyGrid1";
            this.propertyGrid1.PropertySort = System.Windows.Forms.PropertySort.Alphabetical;
            this.propertyGrid1.ToolbarVisible = false;
            this.Controls.Add(this.propertyGrid1);
            // 
            // UserControlActionEdit
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Name = "UserControlActionEdit";
            this.ResumeLayout(false);

        }

    }
}
