/*
 * Extends the WinForms HelpProvider so every control's help comes from Sentinel.chm, with keywords
 * resolved by climbing the control's parent chain. The overridden GetHelpKeyword takes the first
 * non-empty keyword on the control or an ancestor and normalises it to a page name. At run time it
 * replaces the two editor pages with a per-object URL, read through reflection from the object
 * behind the control's "Objects" property and its SentinelObjectAttribute.HelpUrl. The navigator
 * is fixed to Topic; the other overrides pass through to the base and exist to carry designer
 * attributes.
 */
using System;
using System.Windows.Forms;
using System.ComponentModel;
using System.Windows.Forms.Design;
using Cysaren.DataModel.Attributes;
using System.Reflection;
using System.ComponentModel.Design;
using System.Drawing.Design;

namespace Cysaren.DataModel
{
    public class SentinelHelpProvider : HelpProvider
    {
        #region Constants
        private const string sCategory = "Sentinel Help Provider";

        private const string sSensorEditor = "SensorEditor.html";
        private const string sActionEditor = "ActionEditor.html";
        #endregion
        #region Constructors
        public SentinelHelpProvider()
        {
            base.HelpNamespace = @"Sentinel.chm";
        }
        #endregion
        #region Methods
        [Category(sCategory), DisplayName("HelpKeyword"), Localizable(false)]
        public override String GetHelpKeyword(Control pControl)
        {
            // Resets the help file on every lookup, so a value assigned through HelpNamespace only
            // lasts until the next keyword request.
            base.HelpNamespace = @"Sentinel.chm";
            var vKeyword = GetHelpKeyword(pControl, true);
            if (!string.IsNullOrEmpty(vKeyword))
            {
                // Example: "Sensors.Main" becomes "Sensors.Main.html", while "Foo.Filter.Sensor"
                // and "page.HTML" are left unchanged.
                if (!vKeyword.EndsWith(@".html", StringComparison.OrdinalIgnoreCase))
                {
                    if (!vKeyword.EndsWith(".Filter.Sensor", StringComparison.OrdinalIgnoreCase))
                    {
                        vKeyword = vKeyword + @".html";
                    }
                }
                
                // This comparison is exact and case-sensitive, unlike the suffix checks above, so
                // only the spelling "SensorEditor.html" selects the per-object sensor page.
                if (string.Equals(vKeyword, sSensorEditor))
                {
                    // In the designer the plain page name is returned, so no reflection over
                    // run-time objects takes place.
                    if(this.DesignMode)
                        return vKeyword;
                    return GetUndocumentedSensorEditorHelpUrl(pControl);
                }

                if (string.Equals(vKeyword, sActionEditor))
                {
                    if (this.DesignMode)
                        return vKeyword;
                    else
                    {
                        // The control only needs a public property named "Objects" holding an
                        // object[]; a missing property, another type or an empty array leaves the
                        // plain action editor page.
                        PropertyInfo vPropObjectsProperty = pControl.GetType().GetProperty(@"Objects");
                        if(vPropObjectsProperty == null)
                            return vKeyword;

                        object[] vObjects = vPropObjectsProperty.GetValue(pControl, null) as object[];
                        if (vObjects == null || vObjects.Length == 0)
                            return vKeyword;
                        object vListObj = vObjects[0];
                        // Help is taken from the first object's "Parent", the owning object; if
                        // there is no such property, control falls through to the plain page.
                        PropertyInfo vPropParentDocumentProperty = vListObj.GetType().GetProperty(@"Parent");
                        if (vPropParentDocumentProperty != null)
                        {

                            object vSentinelObject = vPropParentDocumentProperty.GetValue(vListObj, null);
                            SentinelObjectAttribute ua = vSentinelObject.GetType().GetCustomAttribute<SentinelObjectAttribute>();

                            if (ua == null)
                                return vKeyword;

                            // An empty HelpUrl also falls through to the plain page at the end.
                            string vDocument = ua.HelpUrl;
                            if (!string.IsNullOrEmpty(vDocument))
                                return vDocument;
                        }
                    }
                }
            }
            return vKeyword;
        }

        /// <summary>
        /// With pRecursive set, each ancestor is tried until one has a non-empty keyword; the
        /// top-level control's keyword is returned even when empty. Example: a button in a panel on
        /// a form, with a keyword only on the form, yields the form's keyword.
        /// </summary>
        public String GetHelpKeyword(Control pControl, bool pRecursive)
        {
            if (pRecursive)
            {
                Control vparent = pControl.Parent;
                if (vparent != null)
                {
                    String vString = base.GetHelpKeyword(pControl);
                    if (!String.IsNullOrEmpty(vString))
                    {
                        return vString;
                    }
                    return GetHelpKeyword(pControl.Parent, true);
                }
                return base.GetHelpKeyword(pControl);
            }
            else
            {
                return base.GetHelpKeyword(pControl);
            }
        }

        /// <summary>
        /// Climbs parents until a control exposes "Objects" and returns null if none does. A
        /// non-array value is inspected as is; for a class SensorX without HelpUrl the result is
        /// "Classes\SensorX.html".
        /// </summary>
        private string GetUndocumentedSensorEditorHelpUrl(Control pControl)
        {
            PropertyInfo vPropObjectsProperty = pControl.GetType().GetProperty(@"Objects");
            if (vPropObjectsProperty != null)
            {
                object ovalue = vPropObjectsProperty.GetValue(pControl, null);
                object[] vObjects = ovalue as object[];
                if (vObjects != null && vObjects.Length > 0)
                    ovalue = vObjects[0];

                SentinelObjectAttribute ua = ovalue.GetType().GetCustomAttribute<SentinelObjectAttribute>();
                string vDocument = ua == null ? null : ua.HelpUrl;
                if (!string.IsNullOrEmpty(vDocument))
                    return vDocument;
                return @"Classes\" + ovalue.GetType().Name + @".html";
            }

            else if (pControl.Parent != null)
                return GetUndocumentedSensorEditorHelpUrl(pControl.Parent);

            return null;

        }

        [Category(sCategory), DisplayName("HelpNavigator"), Localizable(false)]
        public override HelpNavigator GetHelpNavigator(Control pCtl)
        {
            // Any navigator stored through SetHelpNavigator is never read back here.
            return HelpNavigator.Topic;
        }

        [Browsable(false)]
        public override void SetHelpNavigator(Control pControl, HelpNavigator pNavigator)
        {
            base.SetHelpNavigator(pControl, pNavigator);
        }

        [Category(sCategory), DisplayName("HelpString"), Localizable(false)]
        public override String GetHelpString(Control pControl)
        {
            return base.GetHelpString(pControl);
        }

        [Category(sCategory), DisplayName("ShowHelp"), Localizable(false)]
        public override bool GetShowHelp(Control pControl)
        {
            return base.GetShowHelp(pControl);
        }

        #endregion
        #region Properties
        /// <summary>
        /// Re-declared only to place the property in the provider's designer category.
        /// </summary>
        [Category(sCategory), DisplayName("HelpNamespace"), Localizable(false)]
        public override String HelpNamespace
        {
            get { return base.HelpNamespace; }
            set { base.HelpNamespace = value; }
        }
        #endregion

    }

}
