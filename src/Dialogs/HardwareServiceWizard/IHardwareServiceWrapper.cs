namespace Agilent.ModularInstruments.Common.Sfp.Dialogs.HardwareServiceWizard
{
    /// <summary>
    /// The instrument driver's service functions that the module replacement wizard uses.
    /// </summary>
    public interface IHardwareServiceWrapper
    {
        /// <summary>
        /// Writes a new serial number to a module whose serial number is oldSerialNumber.
        /// </summary>
        /// <returns>True when the serial number was written</returns>
        bool WriteSerialNumber(string moduleNumber, string newSerialNumber, string oldSerialNumber);
    }
}
