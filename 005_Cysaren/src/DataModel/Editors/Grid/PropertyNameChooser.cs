/*
 * Property grid editor that drops down a large multiline monospaced text box and returns whatever
 * text the user leaves in it.
 */
using System;
using System.Windows.Forms;
using System.ComponentModel;
using System.Drawing.Design;
using System.Windows.Forms.Design;

namespace Cysaren.DataModel.Editors.Grid
{
	public class PropertyNameChooser : UITypeEditor
	{
		public override UITypeEditorEditStyle GetEditStyle(ITypeDescriptorContext pContext)
		{
			return UITypeEditorEditStyle.DropDown;
		}

        public override Object EditValue(ITypeDescriptorContext pContext, IServiceProvider pProvider, Object pValue)
        {
            Object                  result = null;
            IWindowsFormsEditorService lEditorService;
            // Without the Windows Forms editor service no drop-down can be shown, so the value is
            // returned unchanged.
            if ((lEditorService = pProvider.GetService(typeof(IWindowsFormsEditorService)) as IWindowsFormsEditorService) == null)
            {
                return pValue;
            }
            
            using (TextBox            lTextBox = new TextBox())
            {
                lTextBox.Name                = "EditorTextBox";
                lTextBox.Multiline           = true;
                lTextBox.WordWrap            = true;
                lTextBox.ScrollBars          = ScrollBars.Vertical;
                // Accepting Return and Tab keeps those keys as text input, so they neither close
                // the drop-down nor move focus.
                lTextBox.AcceptsReturn       = true;
                lTextBox.AcceptsTab          = true;
                if (pValue != null)
                {
                    lTextBox.Text            = (String) pValue;
                }
                lTextBox.Width               = 500;
                lTextBox.Height              = 300;
                lTextBox.Font                = new System.Drawing.Font("Courier New", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte) (0)));
                // DropDownControl blocks until the drop-down closes. The text is then returned
                // even if the user changed nothing, so a null value comes back as an empty string
                // when nothing was typed.
                lEditorService.DropDownControl(lTextBox);
                pValue                       = lTextBox.Text;
                result                       = pValue;
            }
            return result;
        }
	}
}
