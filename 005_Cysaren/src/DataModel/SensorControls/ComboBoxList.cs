/*
 * A ComboBox bound to a typed List<T> through List, where assigning null binds an empty list
 * instead.
 */
using System.Collections.Generic;
using System.Windows.Forms;

namespace Cysaren.DataModel.SensorControls
{
    /// <summary>
    /// ComboBox containing a List{T} referenced by .List
    /// </summary>
    public class ComboBoxList<T> : ComboBox
    {
        public List<T> List
        {
            get { return (List<T>)DataSource; }
            set { DataSource = value ?? new List<T>(); }
        }

        public virtual void UpdateItems(List<T> pList)
        {
            // Unbinding first lets Items.Clear run, since Items cannot be changed while bound.
            DataSource = null;
            Items.Clear();
            List = pList;
        }
    }
}
