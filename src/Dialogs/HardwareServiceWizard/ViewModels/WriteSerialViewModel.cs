using System;
using System.Windows.Input;
using System.Windows.Media;

using Agilent.ModularInstruments.Common.Sfp.Dialogs.HardwareServiceWizard.Models;

namespace Agilent.ModularInstruments.Common.Sfp.Dialogs.HardwareServiceWizard.ViewModels
{
    /// <summary>
    /// ViewModel for the write serial number page
    /// DataContext for WriteSerialView
    /// </summary>
    public class WriteSerialViewModel : WizardPageViewModelBase
    {
        // Holds a reference to the data model CoreReplModel
        private readonly CoreReplModel mCoreReplData = null;
        #region constructor
        public WriteSerialViewModel(CoreReplModel coreRepl):
            base(coreRepl)
        {
            mCoreReplData = coreRepl;
            // The message area starts hidden and appears only after the first write attempt.
            IsErrorTextBlockVisible = false;
        }
        #endregion

        #region properties
        /// <summary>
        /// For XAML layer
        /// </summary>
        public string ModuleNumber
        {
            get{return mCoreReplData.ModuleNumber;}
            // Writes are discarded. The value always comes from the shared model filled in by the
            // earlier pages.
            set{}
        }

        /// <summary>
        /// For XAML layer
        /// </summary>
        public string ManufacturingNumber
        {
            get{return mCoreReplData.ManufacturingNumber;}
            set{}
        }

        /// <summary>
        /// For XAML layer
        /// </summary>
        public string OldSerialNumber
        {
            get{return mCoreReplData.OldSerialNumber;}
            set{}
        }

        /// <summary>
        /// For XAML layer
        /// </summary>
        public string NewSerialNumber
        {
            get{return mCoreReplData.NewSerialNumber;}
            set{}
        }

        /// <summary>
        /// For XAML layer.  Used for the command
        /// </summary>
        public Boolean IsWriteSuccess { get; set; }

        /// <summary>
        /// For XAML layer. This controls the visibility of the message textblock
        /// </summary>
        public bool IsErrorTextBlockVisible 
        { 
            get{return mIsErrorTextBlockVisible;}
            set
            {
                mIsErrorTextBlockVisible = value;
                OnPropertyChanged("IsErrorTextBlockVisible");
            }
        }

        /// <summary>
        /// For XAML layer. Holds the color of the message string
        /// </summary>
        public Brush MessageBrushColor
        {
            get{ return mMessageBrushColor;}
            set
            {
                mMessageBrushColor = value;
                OnPropertyChanged("MessageBrushColor");
            }
        }

        /// <summary>
        /// For XAML layer.  Holds the message string on whether the write was successful
        /// </summary>
        public string WriteMessageString
        {
            get{return mWriteMessageString;}
            set {
                mWriteMessageString = value;
                OnPropertyChanged("WriteMessageString");
            }
        }

        

        // Used for the appearance of and name of the tab in the wizard
        public override string DisplayName { get { return "Write Serial"; } }
        public override string PageHeaderDisplayName { get { return "Write Serial Number"; } }
        #endregion
        #region delegates for Icommands
        // These delegates are responsible for what happens when the buttons are clicked
        // They control the result of when the write button is clicked in this wizardpage
        #region Write
        /// <summary>
        /// For XAML encapsulation.  It is the delegate for the Write command in this wizard page's 
        /// viewmodel
        /// </summary>
        public ICommand WriteCommand
        {
            get
            {
                // Only creates a new command if mWriteCommand is null
                if (mWriteCommand == null)
                    mWriteCommand = new RelayCommand(() => WriteSerialNumber(),
                                                    () => CanWriteSerialNumber);

                return mWriteCommand;
            }
        }
        /// <summary>
        /// Evaluates if the write serial # button should be valid
        /// </summary>
        private bool CanWriteSerialNumber
        {
            // Returns true if the module number is neither null nor empty
            get
            {
                // Write is allowed once a module name is in the model. The serial numbers are not
                // checked again here.
                if (ModuleNumber != null && !string.IsNullOrEmpty(ModuleNumber))
                    return true;

                return false;
            }
        }

        /// <summary>
        /// Writes the serial # for the user's module and writes error text fields if
        /// any unexpected errors occur
        /// </summary>
        private void WriteSerialNumber()
        {
            // The driver receives the module name, the new serial and the old serial, in that
            // order. The old serial was copied from the selected module on the serial number page.
            IsWriteSuccess = mCoreReplData.Driver.WriteSerialNumber(ModuleNumber,
                NewSerialNumber, OldSerialNumber);

            // The message is shown for both outcomes.
            IsErrorTextBlockVisible = true;

            if (IsWriteSuccess)
            {
                WriteMessageString = Properties.Resources.MessageUpdatedSerialNumber;
                MessageBrushColor = Brushes.Green;
                // The result is mirrored into the shared model because ReplacementWizardVm reads
                // it from there to disable Cancel on the last page.
                mCoreReplData.IsWriteSuccess = true;
            }
            else
            {
                WriteMessageString = Properties.Resources.ErrorMessageContactAgilent;
                MessageBrushColor = Brushes.Red;
                // A failed retry overwrites an earlier success, which enables Cancel again.
                mCoreReplData.IsWriteSuccess = false;
            }

        }
        #endregion
        #endregion

        #region IsValid
        /// <summary>
        /// For XAML layer to have an event be called corresponding to this page being
        /// Valid, thus to be passed on to the data model
        /// </summary>
        internal override bool IsValid()
        {

            // Erases the StatusMessage field so as to not clutter the statusMessage in the wizard
            mCoreReplData.StatusMessage = "";

            // Cannot go on to the next page if the write isn't successful
            if (IsWriteSuccess == false)
                return false;

            // This is the last page and Next closes the wizard, so the wizard can only finish
            // after a successful write. StatusMessage is cleared on every evaluation.
            return true;
        }
        #endregion

        #region data fields
        private RelayCommand mWriteCommand = null;
        private Boolean mIsErrorTextBlockVisible;
        private Brush mMessageBrushColor;

        private string mWriteMessageString;
        #endregion

    }
}
