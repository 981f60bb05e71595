/*
 * Property grid editor that drops down a VariableTextEditor for a string property and returns its
 * text. If the edited object is an action whose Tag holds an ActionTestContext, the runtime types
 * of its sensor, sensor data, action and condition go to TemplateEngineWrapper. The editor then
 * gets a template context that matches that action.
 */
using System;
using System.Windows.Forms;
using System.ComponentModel;
using System.Drawing.Design;
using System.Windows.Forms.Design;
using Jam.Forms.TemplateEngine;
using Cysaren.ServerSentinel.Actions;

namespace Cysaren.DataModel.Editors.Grid
{
	public class UITextBoxEditor : UITypeEditor
	{
		public override UITypeEditorEditStyle GetEditStyle(ITypeDescriptorContext pContext)
		{
			return UITypeEditorEditStyle.DropDown;
		}

        public override Object EditValue(ITypeDescriptorContext pContext, IServiceProvider pProvider, Object pValue)
        {
            Object                  result = null;
            IWindowsFormsEditorService lEditorService;
            if ((lEditorService = pProvider.GetService(typeof(IWindowsFormsEditorService)) as IWindowsFormsEditorService) == null)
            {
                return pValue;
            }
            
            using (VariableTextEditor            lTextBox = new VariableTextEditor())
            {
                if (pValue != null)
                {
                    lTextBox.Text            = (String) pValue;
                }

                // If the object is not an action, or its Tag is not an ActionTestContext, every
                // type stays null and no context is set on the editor here.
                Cysaren.ServerSentinel.Actions.Action lParentAction            = pContext.Instance as Cysaren.ServerSentinel.Actions.Action;
                ActionTestContext lTestContext = null;
                if (lParentAction != null)
                {
                    lTestContext                = lParentAction.Tag as ActionTestContext;
                }
                
                Type lSensorType               = null;
                Type lSensorDataType           = null;
                Type lActionType               = null;
                Type lConditionType            = null;

                if (lTestContext != null)
                {
                    lSensorType                = lTestContext.Sensor.GetType();
                    lSensorDataType            = lTestContext.Sensor.SensorData.GetType();
                    lTextBox.TemplateVariableContext = lTestContext;
                    lActionType                = lParentAction.GetType();
                    lConditionType             = lTestContext.Condition.GetType();
                    // The context built from the four runtime types and a false flag is the one
                    // the editor holds when the drop-down opens.
                    lTextBox.TemplateVariableContext = TemplateEngineWrapper.CreateTemplateContext(lSensorType, lSensorDataType, lActionType, lConditionType, false);
                }

                // The call blocks until the drop-down closes. The editor's text is then returned
                // as the new value even if the user changed nothing.
                lEditorService.DropDownControl(lTextBox);
                pValue                       = lTextBox.Text;
                result                       = pValue;
            }
            return result;
        }
	}
}
