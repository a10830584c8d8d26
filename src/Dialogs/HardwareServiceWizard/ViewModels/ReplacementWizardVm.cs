using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Input;
using System.Collections.ObjectModel;

using Agilent.ModularInstruments.Common.Sfp.Dialogs.HardwareServiceWizard.Models;

namespace Agilent.ModularInstruments.Common.Sfp.Dialogs.HardwareServiceWizard.ViewModels
{
    /// <summary>
    /// ReplacementWizardVm is the ViewModel for CoreReplacementWizardDialog
    /// It manages the steps of the replacement process and the care replacement
    /// data model
    /// </summary>
    /// 
    public class ReplacementWizardVm : CommonProperties
    {
        #region fields
        private RelayCommand mCancelCommand;
        private CoreReplModel mReplData;
        private WizardPageViewModelBase mCurrentPage;
        private RelayCommand mMoveNextCommand;
        private RelayCommand mMovePreviousCommand;
        #endregion

        #region constructor
        /// <summary>
        /// Created with:
        /// A driver object that implementes IHardwareServiceWrapper
        /// A List of ModuleItemInfo class that implements IModuleItemInfo
        /// Sets the IsRunningAsAdmin field depending on if the application is
        /// running as an administrator
        /// Sets the current page in the Pages collection
        /// </summary>
        public ReplacementWizardVm(IHardwareServiceWrapper driver, List<ModuleItemInfo> modules)
        {
            // The model has to exist before Pages is first read, because CreatePages hands
            // CoreReplData to every page. If this line moved below the next one, every page would
            // be built around a null model.
            mReplData = new CoreReplModel(driver, modules);
            mReplData.IsRunningAsAdmin = IsRunningAsLocalAdmin();
            // Reading Pages here builds all five pages once. Assigning the first page also marks
            // it as the current one.
            CurrentPage = Pages[0];
        }

        #endregion 

        #region Delegates for the ICommands
        // These delegates are responsible for getting called when the user clicks a button
        #region Cancel
        /// <summary>
        /// Sends the user back to the Main Driver window and lets the 
        /// garbage collector clean up the ReplData Object
        /// </summary>
        public ICommand CancelCommand
        {
            // Creates a new command if the CancelCommand is null
            get
            {
                if (mCancelCommand == null)
                {
                    mCancelCommand = new RelayCommand(() => CancelWizardCommand(),
                                                             () => CanCancelCommand);
                }
                return mCancelCommand;
            }
        }
        /// <summary>
        /// Returns false if on the last page and if the write was succesful
        /// So the user can't press cancel and cause trouble
        /// returns true otherwise to allow the user to press cancel
        /// no matter what page they're on
        /// </summary>
        private bool CanCancelCommand
        {
            get
            {
                // Cancel is disabled only on the last page after a successful write, so a written
                // serial cannot be followed by a cancel. Once CancelWizardCommand has cleared
                // mReplData, this always returns true.
                if (IsOnLastPage && mReplData != null)
                    if (mReplData.IsWriteSuccess == true && mReplData != null)
                        return false;
                return true;
            }
        }


        /// <summary>
        /// The shared model is dropped before RequestClose is raised. From then on CoreReplData
        /// returns null, although each page still holds its own reference.
        /// </summary>
        private void CancelWizardCommand()
        {
            mReplData = null;
            OnRequestClose();
        }
        #endregion
        #region MovePrevious
        /// <summary>
        /// Allows the user to navigate to the previous page
        /// </summary>
        public ICommand MovePreviousCommand
        {
            get
            {
                // Creates a new command if mMovePreviousCommand is null
                if (mMovePreviousCommand == null)
                    mMovePreviousCommand = new RelayCommand(() => MoveToPreviousPage(),
                                                           () => CanMoveToPreviousPage);
                return mMovePreviousCommand;
            }
        }
        /// <summary>
        /// Used by MovePreviousCommand.  Returns false if on the first page
        /// So the user can't press back when on the first page
        /// returns true if not
        /// </summary>
        private bool CanMoveToPreviousPage
        {
            get
            {
                // CurrentPageIndex is -1 when there is no current page, so Back is disabled then
                // as well as on the first page.
                return CurrentPageIndex > 0;
            }
        }
        private void MoveToPreviousPage()
        {
            // Sets the page only if return Can go back to previous page is true
            if (CanMoveToPreviousPage)
                CurrentPage = Pages[CurrentPageIndex - 1];
        }
        #endregion
        #region MoveNext
        /// <summary>
        /// Allows the user to navigate to the next page
        /// </summary>
        public ICommand MoveNextCommand
        {
            get
            {
                // Creates a new command if the MoveNextCommand is null
                if (mMoveNextCommand == null)
                    mMoveNextCommand = new RelayCommand(() => MoveToNextPage(),
                                                       () => CanMoveToNextPage);
                return mMoveNextCommand;
            }
        }
        /// <summary>
        /// Used by MoveNextCommand.
        /// If there is a current page and the data model of the current page is valid,
        /// Return true
        /// </summary>
        private bool CanMoveToNextPage
        {
            get
            {
                // This runs the current page's IsValid, which writes status messages and cached
                // data into the shared model. Those writes must therefore give the same result
                // when repeated.
                if (CurrentPage != null)
                    if (CurrentPage.IsValid() == true)
                        return true;
                return false;
            }
        }
        /// <summary>
        /// Moves to the next page, and sends the user back to the main driver dialog
        /// after the last page
        /// </summary>
        private void MoveToNextPage()
        {
            // IsValid runs again here, so its writes to the model are made for the page being left
            // before the page changes.
            if (CanMoveToNextPage)
            {
                // On the last page (index 4 of 5), a valid page closes the wizard instead of
                // advancing. The last page is valid only after a successful write.
                if (CurrentPageIndex < Pages.Count - 1)
                {
                    CurrentPage = Pages[CurrentPageIndex + 1];
                    return;
                }

                OnRequestClose();
            }
        }
        #endregion
        #endregion 
        
        #region properties
        /// <summary>
        /// Returns the CoreRepl data model
        /// </summary>
        public CoreReplModel CoreReplData
        {
            get {return mReplData; }
        }

        /// <summary>
        /// The page the user is currently viewing on the replacement dialog
        /// </summary>
        public WizardPageViewModelBase CurrentPage
        {
            get { return mCurrentPage; }
            // The setter is private, so pages change only through the constructor and the move
            // commands.
            private set
            {
                // Returns if the field is already equal to the value trying to be inserted
                if (value == mCurrentPage)
                    return;

                // Sets the IsCurrentPage bool to false if the current page isn't null
                if (mCurrentPage != null)
                    mCurrentPage.IsCurrentPage = false;

                // The old page is cleared before the field is replaced, so at most one page has
                // IsCurrentPage set to true.
                mCurrentPage = value;

                // Sets the IsCurrentPage to true if the current page isn't null for the page
                // for XAML to see
                if (mCurrentPage != null)
                    mCurrentPage.IsCurrentPage = true;

                // IsOnLastPage is derived from CurrentPage, so it is raised together with every
                // page change.
                OnPropertyChanged("CurrentPage");

                // Has to always be evaluated in case the only page that the user has is page
                // is transitioned to or from
                OnPropertyChanged("IsOnLastPage");
            }
        }
            
        /// <summary>
        /// Used by XAML 
        /// Determines whether the replacement dialog is on the last page or not
        /// and allows the dialog to change the buttons accordingly
        /// </summary>
        public bool IsOnLastPage
        {
            // With no current page the index is -1, so this is false.
            get {return CurrentPageIndex == Pages.Count - 1;}
        }

        private ReadOnlyCollection<WizardPageViewModelBase> mPages;
        public ReadOnlyCollection<WizardPageViewModelBase> Pages
        {
            get
            {
                // Pages are built on first read and then reused. This is why a page keeps what was
                // entered when the user goes back to it.
                if (mPages == null)
                    CreatePages();

                return mPages;
            }
        }
        #endregion
        #region event
        /// <summary>
        /// The event used by OnRequestClose
        /// </summary>
        public event EventHandler RequestClose;
        #endregion

        #region CreatePages
        /// <summary>
        /// Creates a new page for each WizardPageViewModelBase instance
        /// </summary>
        private void CreatePages()
        {
            // The order of this list is the order of the wizard. The last entry decides when Next
            // closes the dialog instead of advancing.
            List<WizardPageViewModelBase> list = new List<WizardPageViewModelBase>();

            // Instantiate a new view model for each page of the wizard
            SelectModuleViewModel page1 = new SelectModuleViewModel(CoreReplData);
            SerialNumViewModel page2 = new SerialNumViewModel(CoreReplData);
            RedeemViewModel page3 = new RedeemViewModel(CoreReplData);
            InstallViewModel page4 = new InstallViewModel(CoreReplData);
            WriteSerialViewModel page5 = new WriteSerialViewModel(CoreReplData);

            list.Add(page1);
            list.Add(page2);
            list.Add(page3);
            list.Add(page4);
            list.Add(page5);
           
			// For XAML binding
            mPages = new ReadOnlyCollection<WizardPageViewModelBase>(list);
        }
        #endregion
        #region CurrentPageIndex
        /// <summary>
        /// This field is used by CanMoveToPreviousPage, CanMoveToNextPage, IsOnLastPage
        /// MoveToPreviousPage, and MoveToNextPage
        /// If there is no current page it returns -1 so the IndexOf doesn't throw an exception
        /// Otherwise, return the index of the current page
        /// </summary>
        private int CurrentPageIndex
        {
            get
            {
                if (CurrentPage == null)
                    return -1;

                // IndexOf compares against the page instances built in CreatePages; a page that is
                // not in Pages gives -1.
                return Pages.IndexOf(CurrentPage);
            }
        }
        #endregion
        #region OnRequestClose
        /// <summary>
        /// OnRequestClose raises the RequestClose event if it has subscribers
        /// </summary>
        private void OnRequestClose()
        {
            // The delegate is copied to a local before the null check. A handler removed between
            // the check and the call then cannot cause a NullReferenceException.
            EventHandler handler = this.RequestClose;
            if (handler != null)
                handler(this, EventArgs.Empty);
        }
        #endregion
        #region IsRunningAsLocalAdmin
        /// <summary>
        /// Determines if the application is running with administrative permissions
        /// </summary>
        /// <returns>Returns true always</returns>
        private static bool IsRunningAsLocalAdmin()
        {
            return true;
        }
        #endregion
    }
    
}
