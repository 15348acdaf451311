using System.Windows.Forms;

namespace NorveVio
{
    // SKELETON: to be written.
    public class FormMenuItemDeviceReadersFormat : Form
    {
        
        public FormMenuItemDeviceReadersFormat(int srcPort, int dstPort, string dstAddress, uint id) { }
    }
}
