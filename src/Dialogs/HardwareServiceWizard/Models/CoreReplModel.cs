using System;
using System.Collections.Generic;
using System.Linq;

namespace Agilent.ModularInstruments.Common.Sfp.Dialogs.HardwareServiceWizard.Models
{
    /// <summary>
    /// CoreReplModel is the data model for each type of module replacement.  Each ViewModel instantiates
    /// CoreReplData member, which is how I'm able to access all of the values entered in previous steps
    /// in the replacement wizard process
    /// </summary>
    public class CoreReplModel : CommonProperties
    {
        #region constructor
        /// <summary>
        /// Instantites all of the neccesary values for the ReplacementWizard Process
        /// </summary>
        /// <param name="driver"> A driver that impplements the WrapperDriver Interface</param>
        /// <param name="modules"> 
        /// A List that holds all of the ModuleItemInfo models needed to display every 
        /// piece of information to the user on the corereplacementdialog
        ///</param>
        public CoreReplModel(IHardwareServiceWrapper driver, List<ModuleItemInfo> modules)
        {
            // Modules must not be null, because SelectModuleViewModel enumerates it in its
            // constructor.
            Driver = driver;
            mModules = modules;
        }
        #endregion

        #region properties
        /// <summary>
        /// Gets and sets the StatusMessage string that's read from the user for error checking
        /// </summary>
        public string StatusMessage
        {
            get { return mStatusMessage; }
            set
            {
                mStatusMessage = value;
                // This is the only property on the model that raises PropertyChanged. The other
                // values are read by the pages when they are evaluated.
                OnPropertyChanged("StatusMessage");
            }
        }

        /// <summary>
        /// Gets and sets ManufacturingNumber of the user's module
        /// </summary>
        public string ManufacturingNumber { get; set; }

        /// <summary>
        /// Gets and sets OldSerialNumber of the user's module
        /// </summary>
        public string OldSerialNumber { get; set; }

        /// <summary>
        /// Gets and sets NewSerialNumber of the user's module
        /// </summary>
        public string NewSerialNumber { get; set; }

        /// <summary>
        /// Gets and sets ReSerialNumber of the user's module
        /// </summary>
        public string ReSerialNumber { get; set; }

        /// <summary>
        /// Gets and sets ModuleNumber of the user's module
        /// </summary>
        public string ModuleNumber { get; set; }

        /// <summary>
        /// Gets and sets HostIdentifier of the user's module
        /// </summary>
        public string HostIdentifier { get; set; }

        /// <summary>
        /// Gets and sets the portion of the HostIdentifier for the user's machine
        /// </summary>
        public string HostIdMachinePart { get; set; }

        /// <summary>
        /// Gets and sets the portion of the HostIdentifier for the user's PC
        /// </summary>
        public string HostIdPcPart { get; set; }

        /// <summary>
        /// Gets and sets whether the driver app is running as administrator or not
        /// </summary>
        public bool IsRunningAsAdmin { get; set; }

        /// <summary>
        /// Gets and sets whether the license is installed or not
        /// Prevents user from setting a value for the text boxes after license's key
        /// installation.
        /// </summary>
        public bool IsLicenseInstalled { get; set; }

        /// <summary>
        /// Determines if the user has arrived back at the module select page due
        /// to pressing the back button or by continuing on in the ReplacementWizard
        /// </summary>
        public bool IsBacktoSelectPage { get; set; }

        /// <summary>
        /// Used by the Wizard to see if the write serial# operation succeeded or not
        /// and if in fact the user should be allowed to close out of the wizard without
        /// messing something up
        /// </summary>
        public Boolean IsWriteSuccess { get; set; }

        private IHardwareServiceWrapper mDriver;
        /// <summary>
        /// Gets and sets the IHardwareServiceWrapper implementing driver
        /// </summary>
        public IHardwareServiceWrapper Driver
        {
            get { return mDriver; }
            set { mDriver = value; }
        }

        private ModuleItemInfo mSelectedModule;
        /// <summary>
        /// Gets and sets the ModuleItemInfo Class that's hooked up to the SelectedModule;
        /// It also gets and sets many fields in this data model class when the SelectedModule is set
        /// </summary>
        public ModuleItemInfo SelectedModule
        {
            get
            {
                return mSelectedModule;
            }
            set
            {
                // Sets the value of mSelectedModule to value to pass the ModuleItemInfo
                // object to this wizard from the user's selected item
                if (value != null)
                {
                    // Sets the selectedModule field only if the value parameter isn't null
                    // because you can't set a class's fields if it's null
                    mSelectedModule = value;

                    // Sets IsLicenseInstalled for the textboxes and SerialNumberText property
                    // if the license has alraedy been installed on this instance of the 
                    // serialnumviewmodel
                    if (!String.IsNullOrEmpty(mSelectedModule.NewSerialNumber))
                    {
                        // A module that already carries a new serial from an earlier pass is
                        // treated as installed. Its serial fills both entry fields.
                        IsLicenseInstalled = true;
                        NewSerialNumber = mSelectedModule.NewSerialNumber;
                        ReSerialNumber = mSelectedModule.NewSerialNumber;
                    }

                    // Sets the NewSerialNumber of the selectedModule to the NewSerial in this
                    // dataModel so the ModuleList in the MainViewModel isn't affected
                    mSelectedModule.NewSerialNumber = NewSerialNumber;


                    // Uses a prefix to the HostId text with the machine part of the HostId (HostIdPcPart)
                    HostIdentifier = mSelectedModule.HostIdentifier + ManufacturingNumber;

                    // Parses the HostIdentifier to acquire the host identifier for the PC and Machine
                    string[] input = SelectedModule.HostIdentifier.Split(',');
                    // The model's serial is copied back into the module, so the module keeps what
                    // was typed. HostIdentifier gets the model's current ManufacturingNumber
                    // appended; on the first selection that value is still null and adds nothing.
                    // Example: "PC1,M1" gives HostIdPcPart "PC1" and, when IsRunningAsAdmin is
                    // set, HostIdMachinePart "M1". In that case a HostIdentifier without a comma
                    // throws IndexOutOfRangeException. A null HostIdentifier throws
                    // NullReferenceException at Split.
                    HostIdPcPart = input[0];

                    // Sets the split strings only if application is running
                    // as administrator
                    if (IsRunningAsAdmin)
                        HostIdMachinePart = input[1];

                }
            }
        }

        /// <summary>
        /// Gets the modules list created in the mainviewmodel
        /// </summary>
        public List<ModuleItemInfo> Modules { get { return mModules; } }
        #endregion

        #region Methods
        /// <summary>
        /// Called when selecting another item from the SelectModule page.
        /// Erases the temporary data so as to avoid errors if the user doesn't press back,
        /// and redoes all the values on the corereplwizard dialog
        /// </summary>
        public void EraseCachedData()
        {
            // This resets the selected module and what the serial number page entered.
            // ManufacturingNumber, OldSerialNumber and the host identifier parts keep their values.
            // The SelectedModule setter ignores null, so the field is cleared directly.
            IsLicenseInstalled = false;
            NewSerialNumber = String.Empty;
            ReSerialNumber = String.Empty;
            mSelectedModule = null;
            StatusMessage = String.Empty;
        }
        #endregion
        #region fields
        private string mStatusMessage;
        /// <summary>
        /// This is the caller's list instance. SelectModuleViewModel rebuilds its filtered list
        /// from it.
        /// </summary>
        private readonly List<ModuleItemInfo> mModules;
        #endregion
    }
}
