using System.Windows.Forms;

namespace NorveVio
{
    // SKELETON: to be written.
    public class FormMenuItemDeviceEventJournalUpload : Form
    {
        
        public FormMenuItemDeviceEventJournalUpload(int srcPort, int dstPort, string dstAddress, uint id) { }
    }
}
