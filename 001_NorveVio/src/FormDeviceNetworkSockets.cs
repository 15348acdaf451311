using System.Windows.Forms;

namespace NorveVio
{
    // SKELETON: to be written.
    public class FormDeviceNetworkSockets : Form
    {
        
        public FormDeviceNetworkSockets(int srcPort, int dstPort, string dstAddress, uint id) { }
    }
}
