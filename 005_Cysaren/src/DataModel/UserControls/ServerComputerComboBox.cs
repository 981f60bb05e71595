using Jam.Forms;

namespace Cysaren.DataModel.UserControls
{
    // Extend the computer combo box by sorted functionality
    public class ServerComputerComboBox : NetComputerComboBox
    {
        public ServerComputerComboBox()
        {
            // Items are listed in alphabetical order of their display text.
            this.Sorted = true;
        }
    }
}
