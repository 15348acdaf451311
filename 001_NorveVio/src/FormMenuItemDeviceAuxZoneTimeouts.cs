using System.Windows.Forms;

namespace NorveVio
{
    // SKELETON: to be written.
    public class FormMenuItemDeviceAuxZoneTimeouts : Form
    {
        
        public FormMenuItemDeviceAuxZoneTimeouts(int srcPort, int dstPort, string dstAddress, uint id) { }
    }
}
