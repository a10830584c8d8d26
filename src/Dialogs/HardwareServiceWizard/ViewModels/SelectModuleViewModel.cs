using System;
using System.Linq;
using System.Collections.ObjectModel;

using Agilent.ModularInstruments.Common.Sfp.Dialogs.HardwareServiceWizard.Models;

namespace Agilent.ModularInstruments.Common.Sfp.Dialogs.HardwareServiceWizard.ViewModels
{
    /// <summary>
    /// ViewModel for the select module page
    /// DataContext for SelectModuleView
    /// </summary>
    public class SelectModuleViewModel : WizardPageViewModelBase
    {
        #region fields
        /// <summary>
        /// Holds the filtered view of mCoreReplData.Modules. The shared list itself is never
        /// changed by this page.
        /// </summary>
        private readonly ObservableCollection<ModuleItemInfo> mModules 
            = new ObservableCollection<ModuleItemInfo>();

        private bool mBShowAll = false;
        private ModuleItemInfo mSelectedModule = null;

        // A reference to the ViewModel member CoreReplacement from WizardPageViewModelBase
        private readonly CoreReplModel mCoreReplData = null;
        #endregion

        #region constructor
        /// <summary>
        /// The constructor only accepts the CoreRepl data model
        /// </summary>
        public SelectModuleViewModel(CoreReplModel coreRepl):
            base(coreRepl)
        {
            // Gets the CoreRepl data model
            mCoreReplData = coreRepl;

            // Populates the listbox that the user will use to select his/her module with the
            // list of modules that was put together in the MainViewModel
            foreach (ModuleItemInfo info in coreRepl.Modules)
                mModules.Add(info);

            // !mBShowAll makes sure that only fixed licenses are filtered out of the list
                FilterModulesList(!mBShowAll);
        }
        #endregion

        #region properties
        // For Xaml layer
        public bool ShowAllModels
        {
            get{return mBShowAll;}
            set
            {
                // Filters the modules according to the value of mBShowAll
                mBShowAll = value;
                // The list is refiltered on every set, even when the value is unchanged. Each time
                // it is rebuilt from the shared modules.
                FilterModulesList(!mBShowAll);
                OnPropertyChanged("ShowAllModels");
            }
        }

        // For Xaml layer
        public ModuleItemInfo SelectedModule
        {
            get { return mSelectedModule; }
            set
            {
                mSelectedModule = value;
                OnPropertyChanged("SelectedModule");

                // Erases cached data if the value is null
                // So previous wizard page modules can't masquerade as the selected one
                if (value == null)
                {
                    mCoreReplData.SelectedModule = null;
                    mCoreReplData.StatusMessage = String.Empty;
                }
            }
        }

        /// <summary>
        /// Part of the WizardPageViewModelBase abstract class
        /// </summary>
        public override string DisplayName { get { return "Select Module"; } }
        	

        /// <summary>
        /// Part of the WizardPageViewModelBase abstract class
        /// </summary>
        public override string PageHeaderDisplayName { get { return "Select a Module"; } }

        #endregion

        #region IsValid
        /// <summary>
        /// Determines if the SelectModuleViewModel has completed all necessary tasks
        /// </summary>
        // The following cases are handled:
        // 1. The page is visited for the first time.  Data model is emtpy and no item is selected
        //    on the listbox.  User isn't allowed to go forward.
        // 2. The page is visited for the first time.  Data model is emtpy but an item has
        //    been selected on the listbox once the page has been overcome.  user is allowed to move
        //    forward
        // 3. The page is visited multiple times.  An item has been selected the initial time, but 
        //    no item is selected each subsequent visit.  Data model has saved the item selected first time
        //    User is allowed to go forward
        // 4. The page is visited multiple times. An item is selected, a new item is selected, and then the back button
        //    is pressed.  The data model has the first time and it differs from selected module.
        //    User is allowed to go forward
        internal override bool IsValid()
        {
            // Executes if the user hasn't selected an item from the listbox
            if (SelectedModule == null)
            {
                // Executes if the data model has an item from a previous visit
                if (mCoreReplData.IsBacktoSelectPage is true && mCoreReplData.SelectedModule != null)
                {
                    // Restoring from the model happens only after the serial number page has run
                    // its IsValid, because that is where IsBacktoSelectPage is set. Assigning
                    // SelectedModule also puts the selection back into the list.
                    SelectedModule = mCoreReplData.SelectedModule;
                    mCoreReplData.StatusMessage = String.Format("Selected Module: {0}", SelectedModule.ModuleName);
                    mCoreReplData.ModuleNumber = SelectedModule.ModuleName; // Needed for serial # write
                    return true;
                }
                // Erase the cached data in the event that page is the going in/coming out and out of
                // the dialog with an empty data model
                mCoreReplData.EraseCachedData();
                // With nothing selected and nothing to restore, the page blocks Next.
                return false;
            }

            // On the first selection there is nothing cached yet, so the module is stored without
            // erasing anything.
            if(mCoreReplData.SelectedModule is null)
            {
                mCoreReplData.SelectedModule = SelectedModule;
                mCoreReplData.StatusMessage = String.Format("Selected Module: {0}", SelectedModule.ModuleName);
                mCoreReplData.ModuleNumber = SelectedModule.ModuleName; // Needed for serial # write
                return true;
            }

            // Erase the cache only if the SelectedModule data model is different from the newly selected module
            if (mCoreReplData.ModuleNumber.Equals(SelectedModule.ModuleName) is false)
                mCoreReplData.EraseCachedData();
               

            // Modules are compared by ModuleName. Choosing a module with a different name clears
            // the entered serial numbers and the installed flag before the new module is stored.
            // Choosing the same name again keeps them.
            mCoreReplData.SelectedModule = SelectedModule;
            mCoreReplData.StatusMessage = String.Format("Selected Module: {0}", SelectedModule.ModuleName);
            mCoreReplData.ModuleNumber = SelectedModule.ModuleName; // Needed for serial # write
            return true;
        }
        #endregion
        #region ModulesList
        public ObservableCollection<ModuleItemInfo> ModulesList
        {
            // FilterModulesList refills this collection in place, so the same instance stays
            // bound.
            get {return mModules;}
        }
        #endregion
        #region FilterModulesList
        /// <summary>
        /// Used to filter out 'fixed' licenses for replacement purposes
        /// </summary>
        /// <param name="bOnlyReplace">If true, filters out fixed licenses</param>
        protected void FilterModulesList(bool bOnlyReplace)
        {
            // Removes previous items so the filter calculator doesn't get messed up
            mModules.Clear(); 
            // Example: if three modules are shown and one has LicenseUpdate set, the default view
            // lists that one module. With ShowAllModels set, all three are listed.
            foreach(ModuleItemInfo info in mCoreReplData.Modules)
            {
                // If bOnlyReplace is true just replace canceled modules
                // Used when bShowAll is false
                if(bOnlyReplace is true)
                {
                    if(info.LicenseUpdate is true)
                        mModules.Add(info);
                }
                // Replace canceled and fixed modules
                // Used when bShowAll is true
                else
                    mModules.Add(info);
            }
                
        }
        #endregion
    }
}
