using System.Collections.Generic;
using System.Linq;
using IviConfigServer;

namespace Agilent.ModularInstruments.Common.Sfp.Ivi {
    /// <summary>
    /// The IVI configuration store of this machine, opened at its default location, as the
    /// connection dialogs read it.
    /// </summary>
    public class AgilentIviConfigStore {
        private readonly IviConfigStore mStore;

        public AgilentIviConfigStore() {
            mStore = new IviConfigStore();
            mStore.Load(IviConfigStore.DefaultLocation);
        }

        /// <summary>
        /// The names of the instrument connections in the store.
        /// </summary>
        public List<string> LogicalNames {
            get { return mStore.LogicalNames.Select(logicalName => logicalName.Name).ToList(); }
        }

        /// <summary>
        /// The description of a logical name, or null for a name the store does not hold.
        /// </summary>
        public string GetDescription(string logicalName) {
            IviLogicalName entry = mStore.LogicalNames.FirstOrDefault(n => n.Name == logicalName);
            return entry == null ? null : entry.Description;
        }
    }
}
