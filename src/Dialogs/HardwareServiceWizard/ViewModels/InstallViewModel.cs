using Agilent.ModularInstruments.Common.Sfp.Dialogs.HardwareServiceWizard.Models;

namespace Agilent.ModularInstruments.Common.Sfp.Dialogs.HardwareServiceWizard.ViewModels
{
    /// <summary>
    /// ViewModel for the install page
    /// Tells the user to install the redeemed license
    /// </summary>
    public class InstallViewModel : WizardPageViewModelBase
    {
        #region constructor
        public InstallViewModel(CoreReplModel coreRepl):
            base(coreRepl)
        {
        }
        #endregion

        #region properties
        // Used for the appearance of and name of the tab in the wizard
        public override string DisplayName { get { return "Install License"; } }
        public override string PageHeaderDisplayName { get { return "Install the Redeemed License"; } }
        #endregion

        #region IsValid
        /// <summary>
        /// The page only informs, so the user may always go on
        /// </summary>
        internal override bool IsValid()
        {
            return true;
        }
        #endregion
    }
}
