// Stand-in for InfoMessage, the message box of another assembly that the connection dialogs use.
// It shows a plain WPF message box with the buttons asked for.
using System.Windows;

namespace Agilent.ModularInstruments.Sfp.Ui.Util
{
    /// <summary>
    /// Shows a message and tells which button closed it.
    /// </summary>
    public static class InfoMessage
    {
        public enum ButtonType
        {
            YesNo
        }

        public enum CloseAction
        {
            OK,
            Cancel
        }

        /// <summary>
        /// Shows the message over owner; Yes closes it with OK and No with Cancel.
        /// </summary>
        public static CloseAction ShowMessage(string title, string text, ButtonType buttons, Window owner)
        {
            MessageBoxResult result = MessageBox.Show(owner, text, title, MessageBoxButton.YesNo, MessageBoxImage.Question);
            return result == MessageBoxResult.Yes ? CloseAction.OK : CloseAction.Cancel;
        }
    }
}
