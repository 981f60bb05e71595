/*
 * Exposes designer verbs by casting whatever the overridable GetCommands returns for "Verbs"; the
 * base returns null, so Verbs stays null unless a subclass overrides it.
 */
using System.Collections;
using System.ComponentModel.Design;
using System.Collections.Generic;
using System.Windows.Forms;

namespace MibCompiler
{
    internal class VerbsDesigner
    {
        public virtual System.Collections.ICollection GetCommands(string name)
        {
            return null;
        }

        public System.ComponentModel.Design.DesignerVerbCollection Verbs
        {
            get
            {
                // A non-null result that is not a DesignerVerbCollection throws
                // InvalidCastException here.
                return (System.ComponentModel.Design.DesignerVerbCollection)GetCommands("Verbs");
            }
        }

        public VerbsDesigner()
        {
        }
    }
}
