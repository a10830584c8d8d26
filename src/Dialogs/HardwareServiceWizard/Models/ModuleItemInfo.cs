using System;
using System.Linq;

namespace Agilent.ModularInstruments.Common.Sfp.Dialogs.HardwareServiceWizard.Models
{
    /// <summary>
    /// This class holds all of the information that's needed to display the necessary replacement
    /// info of a module.  It is pulled from the IWrapperDriver interface config server methods
    /// and put together in the MainViewModel's constructor 
    /// </summary>
    public class ModuleItemInfo : CommonProperties
    {
        #region Properties
        /// <summary>
        /// Gets and sets the ModuleName
        /// </summary>
        public string ModuleName { get; set; }

        /// <summary>
        /// Gets and sets the SerialNumber
        /// </summary>
        public string SerialNumber { get; set; }

        /// <summary>
        /// Gets and sets the ManufacturingNumber
        /// </summary>
        public string ManufacturingNumber { get; set; }

        /// <summary>
        /// Gets and sets the HostIdentifier of the base 
        /// HostId requests made by the wrapper driver functions
        /// </summary>
        public string HostIdentifier { get; set; }

        /// <summary>
        /// Gets and sets the Boolean bit that determines whether a license update
        /// has been made for the user's instrument after the write method has been called
        /// </summary>
        public Boolean LicenseUpdate { get; set; }

        /// <summary>
        /// CoreReplModel copies the typed serial into this field when the module is selected. A
        /// non-empty value here is treated as already installed the next time the module is
        /// selected.
        /// </summary>
        private string mNewSerialNumber;

        /// <summary>
        /// Gets and sets the NewSerialNumber 
        /// </summary>
        public string NewSerialNumber
        {
            get
            {
                return mNewSerialNumber;
            }
            set
            {
                mNewSerialNumber = value;
                // Only this property raises PropertyChanged, so a view bound to it refreshes when
                // a selection writes to it.
                OnPropertyChanged("NewSerialNumber");
            }
        }
        #endregion
    }
}
