using System.Linq;

using CoreRepl = Agilent.ModularInstruments.Common.Sfp.Dialogs.HardwareServiceWizard.Models.CoreReplModel;

namespace Agilent.ModularInstruments.Common.Sfp.Dialogs.HardwareServiceWizard.ViewModels
{
    /// <summary>
    /// This is the base class for every wizard page. All pages share one CoreReplModel, so whatever
    /// one page writes is what the later pages read.
    /// </summary>
    public abstract class WizardPageViewModelBase : CommonProperties
    {
        #region Constructor
        /// <summary>
        /// The constructor only accepts the CoreReplModel data 
        /// The CoreRepl passed is the same one that's passed in ReplacementWizardVm's constructor
        /// and saved as mReplData.  It is the same in all child classes of this class
        /// </summary>
        /// <param name="coreRepl">The data model representing the core replacement data for both visual representation
        /// and for actual instrument replacements</param>
        protected WizardPageViewModelBase(CoreRepl coreRepl)
        {
            mCoreRepl = coreRepl;
        }
        #endregion

        #region properties
        /// <summary>
        /// Returns the CoreRepl data model of type CoreReplModel
        /// </summary>
        public CoreRepl CoreReplacement { get { return mCoreRepl; } }

        /// <summary>
        /// Gets and sets whether this is the current page that the user has loaded on the corereplwizardDialog
        /// Used by the ReplacementWizardVm
        /// </summary>
        public bool IsCurrentPage 
        { 
            get { return mIsCurrentPage; }
            // Setting the same value raises no PropertyChanged. ReplacementWizardVm clears the old
            // page before it sets the new one.
            set
            {
                // Evaluates if the IsCurrentPage field is equal to the value inputted
                if (value == mIsCurrentPage)
                    return;

                mIsCurrentPage = value;
                OnPropertyChanged("IsCurrentPage");
            }
        }


        private readonly CoreRepl mCoreRepl;
        private bool mIsCurrentPage;
        

        /// <summary>
        /// Implemented in the child classes for the name of the page to be viewed 
        /// accordingly by the user on the page tabs
        /// </summary>
        public abstract string DisplayName { get; }

        /// <summary>
        /// Implemented in the child classes for the title of the page to be viewed accordingly
        /// by the user for the top of the page's title
        /// </summary>
        public abstract string PageHeaderDisplayName { get; }
        #endregion
        #region IsValid
        /// <summary>
        /// Gets whether this page is valid to continue from
        /// </summary>
        internal abstract bool IsValid();
        #endregion
    }
}
