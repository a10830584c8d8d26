/*
 * Shows a message strip whose text and visibility are bound through INotifyPropertyChanged, with
 * the control as its own DataContext. ShowMessage sets the text and, if the strip is collapsed,
 * starts the "MessageBarOnAnimation" storyboard and marks it Visible. CloseErrorBar starts
 * "MessageBarOffAnimation", and OffAnimationCompleted collapses the strip afterwards. Text,
 * visibility and the close command live in static fields shared by every MessageBar, while change
 * notifications reach only the instance whose setter ran.
 */
using System;
using System.ComponentModel;
using System.Windows;
using System.Windows.Input;
using System.Windows.Media.Imaging;
using System.Windows.Interop;
using System.Drawing;

namespace Agilent.ModularInstruments.Common.Sfp
{
    /// <summary>
    /// Interaction logic for MessageBar.xaml
    /// </summary>
    public partial class MessageBar : System.Windows.Controls.UserControl, INotifyPropertyChanged
    {
        /// <summary>
        /// Static, so one value is shared by all instances of the control.
        /// </summary>
        private static string mMessageBarText = "";
        private static Visibility mMessageBarVisibility = Visibility.Collapsed;

        public MessageBar()
        {
            this.InitializeComponent();
            // Bindings in the XAML resolve against this control's own properties, such as
            // MessageBarText and CloseBarCommand.
            this.DataContext = this;
        }

        #region Public Methods

        public void ShowMessage(string error)
        {
            MessageBarText = error;
            // Only a collapsed bar is animated in; if it is already showing, just the text is
            // replaced.
            if (MessageBarVisibility == Visibility.Collapsed)
            {
                System.Windows.Media.Animation.Storyboard storyboard = this.TryFindResource("MessageBarOnAnimation") as System.Windows.Media.Animation.Storyboard;
                if (storyboard != null)
                {
                    storyboard.Begin();
                }
                MessageBarVisibility = Visibility.Visible;
            }
        }

        public void CloseErrorBar()
        {
            mMessageBarText = "";
            // A visible bar stays visible until the off storyboard finishes and
            // OffAnimationCompleted collapses it; a bar in any other state is collapsed at once.
            if (MessageBarVisibility == Visibility.Visible)
            {
                System.Windows.Media.Animation.Storyboard storyboard = this.TryFindResource("MessageBarOffAnimation") as System.Windows.Media.Animation.Storyboard;
                if (storyboard != null)
                {
                    storyboard.Begin();
                }
            }
            else
                MessageBarVisibility = Visibility.Collapsed;
        }

        public Visibility MessageBarVisibility
        {
            get { return mMessageBarVisibility; }
            set 
            { 
                mMessageBarVisibility = value;
                Notify("MessageBarVisibility");
            }
        }

        public string MessageBarText
        {
            get { return mMessageBarText; }
            set
            {
                mMessageBarText = value;
                Notify("MessageBarText");
            }
        }

        public Icon MessageIcon
        {
            set
            {
                try
                {
                    // Converts the Win32 icon handle to a WPF image; a null icon makes
                    // value.Handle throw, which lands in the catch below along with any conversion
                    // error.
                    ErrorIcon.Source = Imaging.CreateBitmapSourceFromHIcon(value.Handle, Int32Rect.Empty, BitmapSizeOptions.FromEmptyOptions());
                }
                catch (Exception exp)
                {
                    Debug.PrintException(exp);
                }
            }
        }

        private static RelayCommand mCloseCommand;
        public System.Windows.Input.ICommand CloseBarCommand
        {
            get
            {
                // Created once and stored statically, bound to CloseErrorBar of the instance that
                // first reads this property; later instances return that same command.
                if (mCloseCommand == null)
                {
                    mCloseCommand = new RelayCommand(CloseErrorBar);
                }
                return mCloseCommand;
            }
        }

        #endregion

        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;

        private void Notify(string name)
        {
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs(name));
            }
        }

        /// <summary>
        /// Collapses the bar once the off animation ends, completing the two-step close begun in
        /// CloseErrorBar.
        /// </summary>
        private void OffAnimationCompleted(object sender, EventArgs e)
        {
            MessageBarVisibility = Visibility.Collapsed;
        }
    }
}
