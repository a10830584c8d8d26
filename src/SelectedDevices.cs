/*
 * Holds a device selection as lists of address, model and slot-number strings, plus a simulation
 * flag, a cancel flag and an options string, all exposed through read-write properties. Add and
 * Clear work only on the address list.
 */
using System.Collections.Generic;

namespace Agilent.ModularInstruments.Common.Sfp
{
    public class SelectedDevices
    {
        private List<string> address;
        private bool simulation;
        private bool cancel;
        private List<string> model;
        private string options;
        private List<string> slotNo;

        public SelectedDevices()
        {
            this.simulation = false;
            // A new instance starts out cancelled, so IsCancelled reads true until a caller sets
            // it to false.
            this.cancel = true;
            this.model = new List<string>();
            this.address = new List<string>();
            this.options = "";
            this.slotNo = new List<string>();
        }

        public void Clear()
        {
            // Model, SlotNo and Options keep their values here.
            this.address.Clear();
        }

        public void Add(string device)
        {
            this.address.Add(device);
        }

        public bool Simulation
        {
            get { return this.simulation; }
            set { this.simulation = value; }
        }

        public bool IsCancelled
        {
            get { return this.cancel; }
            set { this.cancel = value; }
        }

        public List<string> Address
        {
            get { return this.address; }
            // Assigning a new list means later Add and Clear calls act on that list, and assigning
            // null would make them throw.
            set { this.address = value; }
        }

        public List<string> Model
        {
            get { return this.model; }
            set { this.model = value; }
        }

        public string Options
        {
            get { return this.options; }
            set { this.options = value; }
        }

        public List<string> SlotNo
        {
            get { return this.slotNo; }
            set { this.slotNo = value; }
        }

    }
}
