using Agilent.ModularInstruments.Common.Sfp.Dialogs.HardwareServiceWizard.Models;

namespace Agilent.ModularInstruments.Common.Sfp.Dialogs.HardwareServiceWizard.ViewModels
{
    /// <summary>
    /// ViewModel for the redeem page
    /// Shows what the user needs to redeem the license for the new serial number
    /// </summary>
    public class RedeemViewModel : WizardPageViewModelBase
    {
        // Holds a reference to the data model CoreReplModel
        private readonly CoreReplModel mCoreReplData = null;

        #region constructor
        public RedeemViewModel(CoreReplModel coreRepl):
            base(coreRepl)
        {
            mCoreReplData = coreRepl;
        }
        #endregion

        #region properties
        /// <summary>
        /// For XAML layer
        /// </summary>
        public string ModuleNumber { get { return mCoreReplData.ModuleNumber; } }

        /// <summary>
        /// For XAML layer
        /// </summary>
        public string NewSerialNumber { get { return mCoreReplData.NewSerialNumber; } }

        /// <summary>
        /// For XAML layer.  The PC part of the module's host identifier
        /// </summary>
        public string HostIdPcPart { get { return mCoreReplData.HostIdPcPart; } }

        /// <summary>
        /// For XAML layer.  The machine part of the module's host identifier
        /// </summary>
        public string HostIdMachinePart { get { return mCoreReplData.HostIdMachinePart; } }

        // Used for the appearance of and name of the tab in the wizard
        public override string DisplayName { get { return "Redeem License"; } }
        public override string PageHeaderDisplayName { get { return "Redeem the License"; } }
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
