using System.ComponentModel;
using System.Windows.Threading;

namespace Agilent.ModularInstruments.Common.Sfp
{
    /// <summary>
    /// Base of the view models and models: raises property changes and holds the busy flag and
    /// the dispatcher of the view that owns it.
    /// </summary>
    public class CommonProperties : INotifyPropertyChanged
    {
        private bool mIsBusy;

        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// True while a long operation, such as a write to the instrument, is running.
        /// </summary>
        public bool IsBusy
        {
            get { return mIsBusy; }
            set
            {
                mIsBusy = value;
                OnPropertyChanged("IsBusy");
            }
        }

        /// <summary>
        /// The dispatcher of the view that owns this object; null until a view sets it.
        /// </summary>
        public Dispatcher Dispatcher { get; set; }

        protected void OnPropertyChanged(string propertyName)
        {
            PropertyChangedEventHandler handler = PropertyChanged;
            if (handler != null)
            {
                handler(this, new PropertyChangedEventArgs(propertyName));
            }
        }
    }
}
