using System.Windows.Forms;

namespace NorveVio
{
    // SKELETON: to be written.
    public class FormMenuItemDeviceAccessControlVRemote : Form
    {
        
        public FormMenuItemDeviceAccessControlVRemote(int srcPort, int dstPort, string dstAddress, uint id) { }
    }
}
