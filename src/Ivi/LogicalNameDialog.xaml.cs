using System.Windows;
using System.Windows.Controls;

namespace Agilent.ModularInstruments.Common.Sfp.Ivi {
    /// <summary>
    /// Lets the user choose one of the logical names of the IVI configuration store and shows its
    /// description. OK closes it with DialogResult true once a name is chosen and Confirm agrees.
    /// </summary>
    public partial class LogicalNameDialog : BaseDialog {
        private readonly AgilentIviConfigStore mConfigStore;

        public LogicalNameDialog(AgilentIviConfigStore configStore) {
            InitializeComponent();
            mConfigStore = configStore;
            LogicalNameComboBox.ItemsSource = configStore.LogicalNames;
        }

        /// <summary>
        /// The chosen logical name, or null while none is chosen.
        /// </summary>
        public string LogicalName {
            get { return LogicalNameComboBox.SelectedItem as string; }
        }

        /// <summary>
        /// Asked before the dialog closes with OK; a derived dialog may ask the user here.
        /// </summary>
        protected virtual bool Confirm() {
            return true;
        }

        private void LogicalNameComboBoxSelectionChanged(object sender, SelectionChangedEventArgs e) {
            DescriptionTextBox.Text = mConfigStore.GetDescription(LogicalName);
        }

        private void OkButtonClick(object sender, RoutedEventArgs e) {
            if (!string.IsNullOrEmpty(LogicalName) && Confirm()) {
                DialogResult = true;
            }
        }
    }
}
