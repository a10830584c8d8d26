using System.Windows;

namespace Agilent.ModularInstruments.Common.Sfp
{
    /// <summary>
    /// The window that the dialogs derive from: centred on its owner, kept out of the taskbar and
    /// sized to its content.
    /// </summary>
    public class BaseDialog : Window
    {
        public BaseDialog()
        {
            WindowStartupLocation = WindowStartupLocation.CenterOwner;
            ShowInTaskbar = false;
            SizeToContent = SizeToContent.WidthAndHeight;
        }
    }
}
