/*
 * Button subclass that adds only a parameterless constructor calling the base one.
 */
namespace System.Windows.Forms
{
    public class ButtonEx : Button
    {  
        public ButtonEx(): base()
        {
        }
    }
}
