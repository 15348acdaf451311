using System.Windows.Forms;

namespace NorveVio
{
    // SKELETON: to be written.
    public class FormMenuItemDeviceIndicationPanel : Form
    {
        
        public FormMenuItemDeviceIndicationPanel(int srcPort, int dstPort, string dstAddress, uint id) { }
    }
}
