using System.Resources;

namespace Agilent.ModularInstruments.Common.Sfp.Properties
{
    /// <summary>
    /// Strongly typed access to the strings of Resources.resx.
    /// </summary>
    internal class Resources
    {
        private static ResourceManager mResourceManager;

        internal static ResourceManager ResourceManager
        {
            get
            {
                if (mResourceManager == null)
                {
                    mResourceManager = new ResourceManager("Agilent.ModularInstruments.Common.Sfp.Properties.Resources", typeof(Resources).Assembly);
                }
                return mResourceManager;
            }
        }

        /// <summary>
        /// The message shown when a serial number was written.
        /// </summary>
        internal static string MessageUpdatedSerialNumber
        {
            get { return ResourceManager.GetString("MessageUpdatedSerialNumber"); }
        }

        /// <summary>
        /// The message shown when a serial number could not be written.
        /// </summary>
        internal static string ErrorMessageContactAgilent
        {
            get { return ResourceManager.GetString("ErrorMessageContactAgilent"); }
        }
    }
}
