using System.Windows.Forms;

namespace MiteVex
{
    /// <summary>
    /// Dialog of the MAC addresses for the winch protocols; the main form only keeps an instance.
    /// </summary>
    public class MacAddressesForWinchForm : Form
    {
        public MacAddressesForWinchForm()
        {
            Text = "MAC addresses for winch";
        }
    }
}
