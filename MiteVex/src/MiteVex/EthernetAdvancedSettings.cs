using System.Windows.Forms;

namespace MiteVex
{
    /// <summary>
    /// Dialog of the Ethernet tab's advanced settings; the main form only keeps an instance.
    /// </summary>
    public class EthernetAdvancedSettings : Form
    {
        public EthernetAdvancedSettings()
        {
            Text = "Ethernet advanced settings";
        }
    }
}
