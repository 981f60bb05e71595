using System;
using System.Drawing;
using System.Globalization;
using System.Windows.Forms;
using System.ComponentModel;

namespace Cysaren.DataModel.Time
{
    /// <summary>
    ///     Represent a check box for a certain day of the week
    /// </summary>
    public class DayCheckBox : CheckBox
    {
        #region Fields (1) 

        /// <summary>
        /// Backing field; Sunday by default, since DayOfWeek's zero value is Sunday.
        /// </summary>
        private DayOfWeek FDay;

        #endregion Fields 

        #region Properties (2) 

        /// <summary>
        /// Gets/Sets the day represented by this check box
        /// </summary>
        public DayOfWeek Day
        {
            get { return FDay; }
            set
            {
                FDay = value;
                // 1 January 2006 was a Sunday, so adding the DayOfWeek number gives a date with
                // that weekday, e.g. Wednesday (3) gives 4 January, and the current culture's day
                // name becomes the caption.
                Text = string.Format(CultureInfo.CurrentCulture, "{0:dddd}", new DateTime(2006, 1, 1 + (int) FDay));
                TextAlign = ContentAlignment.MiddleCenter;
            }
        }
        
        /// <summary>
        ///     Gets/Sets the text of the day;
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public override string Text
        {
            // Hidden from designer serialization so the generated caption is not written into the
            // designer code and is always rebuilt from Day.
            get
            {
                return base.Text;
            }
            set
            {
                base.Text = value;
            }
         }
        #endregion Properties 
    }
}
