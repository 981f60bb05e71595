using Cysaren.DataModel.Interfaces;
using Cysaren.ExtensionMethods;
using Cysaren.ServerSentinel.Group;
using Cysaren.ServerSentinel.GUI.Commands;
using Cysaren.ServerSentinel.Sensors;
using Jam.Utils;
using System;
using System.Drawing;
using System.Text;
using System.Windows.Media.Imaging;

namespace Cysaren.ServerSentinel.GUI
{
    /// <summary>
    /// Represents an view model for an descriptive object.
    /// </summary>
    public sealed class ReferencingObjectViewModel : IEditableViewModel<IDescriptive>
    {
        private readonly BitmapSource icon;
        private readonly string name;
        private string toolTip;

        /// <summary>
        /// Gets the icon.
        /// </summary>
        /// <value>
        /// The icon.
        /// </value>
        public BitmapSource Icon => this.icon;

        /// <summary>
        /// Gets the name.
        /// </summary>
        /// <value>
        /// The name.
        /// </value>
        public string Name => this.name;

        /// <summary>
        /// Gets the tool tip.
        /// </summary>
        /// <value>
        /// The tool tip.
        /// </value>
        public string ToolTip
        {
            get { return this.toolTip; }
            set { this.toolTip = value; }
        }

        /// <summary>
        /// Gets the named object.
        /// </summary>
        /// <value>
        /// The named object.
        /// </value>
        public IDescriptive Object { get; }

        /// <summary>
        /// Gets the Object to be edited.
        /// </summary>
        /// <value>
        /// The editable object.
        /// </value>
        IDescriptive IEditableViewModel<IDescriptive>.EditableObject => this.Object;

        /// <summary>
        /// Initializes a new instance of the <see cref="ReferencingObjectViewModel" /> class.
        /// </summary>
        /// <param name="pNamedObject">The named object.</param>
        public ReferencingObjectViewModel(IDescriptive pNamedObject)
        {
            // pNamedObject must not be null; it is dereferenced right below.
            this.Object = pNamedObject;
            // The name is copied once here, so a later rename of the object is not reflected.
            this.name = pNamedObject.Name;
            // Icon stays null when no icon is found for the object's type.
            this.icon = pNamedObject.GetType().GetIcon(IconSize.Size16)?.ToBitmapImage();

            Sensor tSensor = pNamedObject as Sensor;
            if (tSensor != null)
            {
                SensorGroup tParentGroup = tSensor.ParentGroup;
                StringBuilder tTextBuilder = new StringBuilder();
                tTextBuilder.Append(tSensor.Name);
                // The walk stops at the root group, whose ParentGroup is null; a sensor without a
                // group shows only its own name.
                while (tParentGroup != null)
                {
                    // Each ancestor is prepended, so the outermost group comes first: a sensor
                    // "Cpu" in group "Load" under "Servers" gives "Servers\Load\Cpu".
                    tTextBuilder.Insert(0, $"{tParentGroup.Name}\\");
                    tParentGroup = tParentGroup.ParentGroup;
                }
                this.ToolTip = tTextBuilder.ToString();
            }
            else
            {
                this.ToolTip = this.Name;
            }
        }
    }
}
