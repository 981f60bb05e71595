using System.Collections.Generic;
using Cysaren.UI.Behaviors;
using Microsoft.Win32;

namespace Cysaren.ServerSentinel.SNMP
{
    /// <summary>
    /// Lets the add button of the MIB import view pick one or more MIB files; the command bound to
    /// the button receives the chosen paths.
    /// </summary>
    public class OpenMibFilesBehavior : FileDialogBehavior<OpenFileDialog>
    {
        protected override void Configure(OpenFileDialog pDialog)
        {
            base.Configure(pDialog);
            pDialog.Multiselect = true;
        }

        protected override object GetParameter(OpenFileDialog pDialog)
        {
            return (IEnumerable<string>)pDialog.FileNames;
        }
    }
}
