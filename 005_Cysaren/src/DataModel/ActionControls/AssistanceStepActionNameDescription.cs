#region Using Directives

using System.Windows.Forms;
using Cysaren.DataModel.Interfaces;
using Jam.Forms.UserControls;
using Jam.ResourceUtils;

#endregion

namespace Cysaren.DataModel.ActionControls
{
    /// <summary>
    /// Assistant step that asks for the name and description of the edited action (any
    /// <see cref="IDescriptive"/>). Derived steps add their own panels above it.
    /// </summary>
    public class AssistanceStepActionNameDescription : AssistanceStep
    {
        #region Fields

        private readonly Panel m_panelNameDescription;
        private readonly Label m_labelName;
        private readonly TextBox m_textBoxName;
        private readonly Label m_labelDescription;
        private readonly TextBox m_textBoxDescription;

        #endregion

        #region Constructors

        public AssistanceStepActionNameDescription()
        {
            m_labelName = new Label { Dock = DockStyle.Top, AutoSize = true, Name = "m_labelName" };
            m_textBoxName = new TextBox { Dock = DockStyle.Top, Name = "m_textBoxName" };
            m_labelDescription = new Label { Dock = DockStyle.Top, AutoSize = true, Name = "m_labelDescription" };
            m_textBoxDescription = new TextBox { Dock = DockStyle.Top, Multiline = true, Height = 60, Name = "m_textBoxDescription" };

            // The texts are the display names of the action's Name and Description properties.
            m_labelName.Text = ResourceProviderExtensions.GetDisplayName(typeof(IDescriptive).GetProperty(nameof(IDescriptive.Name)));
            m_labelDescription.Text = ResourceProviderExtensions.GetDisplayName(typeof(IDescriptive).GetProperty(nameof(IDescriptive.Description)));

            m_panelNameDescription = new Panel { Dock = DockStyle.Top, AutoSize = true, Name = "m_panelNameDescription" };
            // Docked controls are laid out in reverse order of adding, so the name comes first.
            m_panelNameDescription.Controls.Add(m_textBoxDescription);
            m_panelNameDescription.Controls.Add(m_labelDescription);
            m_panelNameDescription.Controls.Add(m_textBoxName);
            m_panelNameDescription.Controls.Add(m_labelName);

            Controls.Add(m_panelNameDescription);
        }

        #endregion

        #region Base Class Overrides

        /// <summary>
        /// An action needs a name before the assistant can go on.
        /// </summary>
        public override bool ValidToGoOn
        {
            get { return !string.IsNullOrEmpty(m_textBoxName.Text); }
        }

        public override object EditObject
        {
            get
            {
                return base.EditObject;
            }
            set
            {
                base.EditObject = value;
                var descriptive = value as IDescriptive;
                if (descriptive == null)
                    return;

                m_textBoxName.Text = descriptive.Name;
                m_textBoxDescription.Text = descriptive.Description;
            }
        }

        public override void ApplySettings(object pEditObject)
        {
            base.ApplySettings(pEditObject);
            var descriptive = pEditObject as IDescriptive;
            if (descriptive == null)
                return;

            descriptive.Name = m_textBoxName.Text;
            descriptive.Description = m_textBoxDescription.Text;
        }

        #endregion
    }
}
