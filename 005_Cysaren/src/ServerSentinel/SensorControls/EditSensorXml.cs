/*
 * Editor panel for an XML sensor: it shows the sensor's XML file path and four name/expression
 * XPath rows, and writes edits back to the sensor. When a sensor property changes, the controls
 * are refreshed with SuppressUiChangeEvents set, so the control events this raises do not write
 * back. The path is written on each change to the path control. The sensor's XPath list is rebuilt
 * from all four rows whenever any row loses focus, and editing a name re-checks every row for
 * repeated names.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows.Forms;

using Cysaren.ExtensionMethods;
using Jam.Forms;
using Cysaren.ServerSentinel.Components;
using Cysaren.ServerSentinel.Sensors;

namespace Cysaren.ServerSentinel.SensorControls
{
    public partial class EditSensorXml
        : Cysaren.DataModel.Editors.EditExtendedSensor
    {
        private List<Cysaren.ServerSentinel.Components.XpathUserControl> _XpathUserControls;
        private Control[] _Controls;

        private List<Cysaren.ServerSentinel.Components.XpathUserControl> XpathUserControls
        {
            get
            {
                // Built lazily and kept, so it must first be read after InitializeComponent has
                // created the rows. Read earlier, it would hold nulls for good. Row i maps to the
                // sensor's i-th XPath.
                _XpathUserControls = _XpathUserControls ?? new List<XpathUserControl>() { XpathUserControl0, XpathUserControl1, XpathUserControl2, XpathUserControl3 };
                return _XpathUserControls;
            }
        }

        public override Control[] SentinelControls
        {
            get
            {
                if (_Controls == null)
                {
                    // Cached on first read as the base controls with the caption panel appended
                    // last. For example, 3 base controls give an array of 4 with mcPnlCaption at
                    // index 3.
                    _Controls = new Control[base.SentinelControls.Length + 1];
                    Array.Copy(base.SentinelControls, _Controls, base.SentinelControls.Length);
                    _Controls[_Controls.Length - 1] = mcPnlCaption;
                }

                return _Controls;
            }
        }

        public EditSensorXml()
            : base()
        {
            InitializeComponent();

            foreach (var x in XpathUserControls)
            {
                // Subscribed after InitializeComponent, so the list holds the created rows.
                x.XPathNameTextChange += XpathSensor_XPathName_TextChange;
            }
        }

        protected override void OnSensorPropertyChanged(object pSender, PropertyChangedEventArgs pArgs)
        {
            base.OnSensorPropertyChanged(pSender, pArgs);

            XmlSensor lSensor = SentinelObject as XmlSensor;

            if (lSensor == null)
                return;

            SuppressUiChangeEvents = true;

            // The path is refreshed on every property change, but the rows only when the changed
            // property is the XPaths setting.
            _XmlPathEditControl.TextBox.Text = lSensor.XmlPath;

            if ((pArgs.PropertyName.Equals(Cysaren.ServerSentinel.Properties.Settings.Default.SensorSettingXpaths)))
            {
                int i;
                List<XPath> lXpathValues = lSensor.XPaths.ToList();

                // Copies XPaths into rows in order; beyond four they are not shown. The second
                // loop empties the rest, so with 2 XPaths rows 0–1 are filled and rows 2–3
                // cleared.
                for (i = 0; i < XpathUserControls.Count && i < lXpathValues.Count; i++)
                {
                    XpathUserControls[i].XPathName = lXpathValues[i].Name;
                    XpathUserControls[i].XPathExpression = lXpathValues[i].Expression;
                }

                for (; i < XpathUserControls.Count; i++)
                {
                    XpathUserControls[i].XPathName = string.Empty;
                    XpathUserControls[i].XPathExpression = string.Empty;
                }
            }

            SuppressUiChangeEvents = false;
        }

        protected override void OnUserChangeThroughUIControl(object pSender, EventArgs pArgs)
        {
            // The base notification runs before the suppression check, so it also fires during a
            // programmatic refresh.
            OnUserChangeThroughUI(pSender);

            XmlSensor lSensor = SentinelObject as XmlSensor;

            if (SuppressUiChangeEvents || lSensor == null)
                return;

            if (pSender == _XmlPathEditControl)
                lSensor.XmlPath = _XmlPathEditControl.TextBox.Text;
        }

        private void XPathSensor_Leave(dynamic pSender, EventArgs pArgs)
        {
            var lSensor = SentinelObject as XmlSensor;

            if (lSensor == null)
                return;

            // Rebuilds the whole list from the rows in order. A row missing either its name or its
            // expression is left out.
            lSensor.XPaths.Clear();

            foreach (var uc in XpathUserControls)
            {
                if (uc.XPathName.IsNotNullOrEmpty() && uc.XPathExpression.IsNotNullOrEmpty())
                {
                    lSensor.XPaths.Add(uc.XPathName, uc.XPathExpression);
                }
            }
        }
        
        private void XpathSensor_XPathName_TextChange(dynamic pSender, EventArgs pArgs)
        {
            if (!XpathUserControls.Any())
                return;

            List<string> XPathNames = new List<string>();
            XpathUserControls.ForEach((i) => XPathNames.Add(i.XPathName));
            foreach (var lXPathName in XpathUserControls)
            {
                if (lXPathName.XPathName.IsNullOrEmpty())
                    lXPathName.SetErrorDoubledXpathName(false);
                else
                {
                    // The count includes the row itself, so 2 or more means a repeat. Names
                    // "a","b","a","" flag rows 0 and 2; an empty name is never flagged.
                    int i = XPathNames.Count(j => j.Equals(lXPathName.XPathName));
                    lXPathName.SetErrorDoubledXpathName(i >= 2);
                }
            }
        }

        protected override void Dispose(bool disposing)
        {
            // Frees the designer container before the base class disposes.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
    }
}
