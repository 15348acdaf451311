using System.Windows.Forms;

namespace NorveVio
{
    // SKELETON: to be written.
    public class FormDeviceEventJournalClear : Form
    {
        
        public FormDeviceEventJournalClear(int srcPort, int dstPort, string dstAddress, uint id) { }
    }
}
