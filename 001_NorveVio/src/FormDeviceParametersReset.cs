using System.Windows.Forms;

namespace NorveVio
{
    // SKELETON: to be written.
    public class FormDeviceParametersReset : Form
    {
        public bool formResult;
        public FormDeviceParametersReset(int srcPort, int dstPort, string dstAddress, uint id) { }
    }
}
