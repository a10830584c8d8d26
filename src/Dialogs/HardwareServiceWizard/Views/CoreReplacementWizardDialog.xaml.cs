using System.Collections.Generic;

using Agilent.ModularInstruments.Common.Sfp.Dialogs.HardwareServiceWizard.Models;
using Agilent.ModularInstruments.Common.Sfp.Dialogs.HardwareServiceWizard.ViewModels;

namespace Agilent.ModularInstruments.Common.Sfp.Dialogs.HardwareServiceWizard.Views
{
    /// <summary>
    /// Interaction logic for CoreReplacementWizardDialog.xaml
    /// Shows the pages of ReplacementWizardVm and closes when it asks to
    /// </summary>
    public partial class CoreReplacementWizardDialog : BaseDialog
    {
        public CoreReplacementWizardDialog(IHardwareServiceWrapper driver, List<ModuleItemInfo> modules)
        {
            InitializeComponent();
            var viewModel = new ReplacementWizardVm(driver, modules);
            viewModel.RequestClose += (sender, e) => Close();
            DataContext = viewModel;
        }
    }
}
