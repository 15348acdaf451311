using System.Windows.Forms;

namespace NorveVio
{
    // SKELETON: to be written.
    public class FormMenuItemDeviceErrors : Form
    {
        
        public FormMenuItemDeviceErrors(int srcPort, int dstPort, string dstAddress, uint id) { }
    }
}
