using System.Windows.Forms;

namespace NorveVio
{
    // SKELETON: to be written.
    public class FormMenuItemDeviceRTC : Form
    {
        
        public FormMenuItemDeviceRTC(int srcPort, int dstPort, string dstAddress, uint id) { }
    }
}
