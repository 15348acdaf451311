using System.Windows.Forms;

namespace NorveVio
{
    // SKELETON: to be written.
    public class FormDeviceReboot : Form
    {
        public bool _result;
        public FormDeviceReboot(int srcPort, int dstPort, string dstAddress, uint id) { }
    }
}
