/*
 * Shows a file path as a label shortened to fit its width, and lets the user edit it in a
 * borderless floating window laid over the label or pick it with a file dialog. Setting FilePath
 * from any source runs TextPropertyTextChanged, which recomputes the shortened label text and the
 * tooltip. Editing runs BeginEditing, then ShowEditor, which builds a new TextBox and a host
 * window positioned over the label. EndEditing tears both down and, on commit, writes the text
 * back to FilePath and pushes it to a writable binding. mTextBox and mHostWindow hold the open
 * editor between these calls and are null when no edit is active.
 */
using System;
using System.Globalization;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Text;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Input;
using System.Windows.Media;

namespace Agilent.ModularInstruments.Common.Sfp.Controls.FileInputControl
{
	/// <summary>
	/// A file path input with in-place editing, a shortened path display
	/// and a button to browse for the file.
	/// </summary>
	public partial class FileInputControl : UserControl
	{
		/// <summary>
		/// The change callback runs on every change, including those made by bindings that never
		/// pass through the CLR setter, so the label text and tooltip are kept in step here.
		/// </summary>
		public static readonly DependencyProperty FilePathProperty = DependencyProperty.Register("FilePath", typeof(string), typeof(FileInputControl), new FrameworkPropertyMetadata(TextPropertyTextChanged));

		public static readonly DependencyProperty IsEditableProperty = DependencyProperty.Register("IsEditable", typeof(bool), typeof(FileInputControl), new PropertyMetadata(true));
		/// <summary>
		/// One-based index into FilterString that is passed to the open dialog and updated after
		/// each successful browse, so the dialog reopens on the filter used last.
		/// </summary>
		public static readonly DependencyProperty LastUsedFileExtIndexProperty = DependencyProperty.Register("LastUsedFileExtIndex", typeof(int), typeof(FileInputControl), new PropertyMetadata(1));
		public static readonly DependencyProperty FilterStringProperty = DependencyProperty.Register("FilterString", typeof(string), typeof(FileInputControl), new PropertyMetadata("All files (*.*)|*.*"));

		private Window mHostWindow;
		private TextBox mTextBox;
		/// <summary>
		/// True when the editor window is shown with ShowDialog; in that state Return does not
		/// commit, lost focus does not end editing, and the first keystroke switches to a non-modal
		/// editor.
		/// </summary>
		private bool mInModalState;

		/// <summary>
		/// Windows shell function that shortens a path to at most cchMax characters, counting the
		/// terminating null, by replacing path parts with an ellipsis.
		/// </summary>
		[DllImport("shlwapi.dll")]
		private static extern bool PathCompactPathEx([Out] StringBuilder pszOut, string szPath, int cchMax, int dwFlags);

		public string FilePath
		{
			get { return (string)GetValue(FilePathProperty); }
			set
			{
				// SetValue is skipped for an equal string, so no change callback runs in that
				// case.
				if (value != FilePath)
					SetValue(FilePathProperty, value);
			}
		}

		/// <summary>
		/// Holds the shortened path only after a browse; typed edits and bound values do not update
		/// it.
		/// </summary>
		public string TextEllipsed { get; set; }

		public bool IsEditable
		{
			get { return (bool)GetValue(IsEditableProperty); }
			set { SetValue(IsEditableProperty, value); }
		}

		public int LastUsedFileExtIndex
		{
			get { return (int)GetValue(LastUsedFileExtIndexProperty); }
			set { SetValue(LastUsedFileExtIndexProperty, value); }
		}

		public string FilterString
		{
			get { return (string)GetValue(FilterStringProperty); }
			set
			{
				if (value != FilterString)
					SetValue(FilterStringProperty, value);
			}
		}

		public string FileOpenDialogTitle { get; set; }

		public FileInputControl()
		{
			InitializeComponent();
			FileOpenDialogTitle = "Browse for a file";
			// Editing is started through this gesture on the label, and the gesture does nothing
			// while IsEditable is false.
			new InPlaceEditGesture(txtBoxLabel, () =>
			{
				if (IsEditable)
				{
					BeginEditing();
				}
			});
			if (!string.IsNullOrEmpty(FilePath)) txtBoxLabel.ToolTip = FilePath;
		}

		public void BeginEditing()
		{
			txtBoxLabel.Visibility = Visibility.Collapsed;
			EnterNonModalState();
		}

		private void EndEditing(bool commit)
		{
			string newText = null;

			if (mTextBox != null)
			{
				// Handlers are removed before the host window closes, so the focus loss that
				// closing can cause does not call back into EndEditing and commit a second time.
				mTextBox.LostKeyboardFocus -= TextBoxLostFocus;
				mTextBox.TextChanged -= TextBoxTextChanged;

				// Text is captured before mTextBox is cleared; Escape and unload pass false, so
				// newText stays null and FilePath is left unchanged.
				if (commit)
					newText = mTextBox.Text;

				mTextBox = null;
			}

			txtBoxLabel.Visibility = Visibility.Visible;

			if (mHostWindow != null)
			{
				mHostWindow.Close();
				mHostWindow = null;
			}

			if (newText != null)
			{
				FilePath = newText;
				Binding binding = BindingOperations.GetBinding(this, FilePathProperty);
				// A writable binding is pushed explicitly, so the source receives the text even
				// when it equals the current FilePath and the setter skipped SetValue; bindings
				// left at Default mode are not pushed here.
				if (binding != null && (binding.Mode == BindingMode.TwoWay || binding.Mode == BindingMode.OneWayToSource))
					BindingOperations.GetBindingExpression(this, FilePathProperty).UpdateSource();
			}
		}

		private void EnterNonModalState()
		{
			ShowEditor(modal: false);
		}

		private void ShowEditor(bool modal)
		{
			mInModalState = modal;
			CreateTextBoxControl();
			CreateHostWindow();
		}

		private void CreateTextBoxControl()
		{
			// When an editor already exists, its text and caret are copied into the new box, so
			// switching windows keeps what the user typed.
			TextBox oldTextBox = mTextBox;

			if (oldTextBox != null)
			{
				oldTextBox.LostKeyboardFocus -= TextBoxLostFocus;
				oldTextBox.TextChanged -= TextBoxTextChanged;
			}

			mTextBox = new TextBox();
			mTextBox.BorderThickness = new Thickness(0.0);

			if (oldTextBox == null)
			{
				mTextBox.Text = FilePath;
			}
			else
			{
				mTextBox.Text = oldTextBox.Text;
				mTextBox.CaretIndex = oldTextBox.CaretIndex;
			}

			// Matches the outer border's current width, so the editor covers the full width of the
			// control.
			mTextBox.Width = borderOuter.ActualWidth;

			if (!mInModalState)
			{
				mTextBox.LostKeyboardFocus += TextBoxLostFocus;

				// Select-all on focus is added only for a fresh edit, so a replacement editor
				// keeps the caret where the user left it.
				if (oldTextBox == null)
					mTextBox.GotFocus += (sender, e) => ((TextBox)sender).SelectAll();
			}

			mTextBox.TextChanged += TextBoxTextChanged;
			mTextBox.KeyDown += TextBoxKeyDown;
		}

		private void CreateHostWindow()
		{
			Window oldHostWindow = mHostWindow;

			var border = new Border();
			border.BorderThickness = new Thickness(1.0);
			// A red border marks the modal editor and a black one the non-modal editor.
			border.BorderBrush = (mInModalState ? Brushes.Red : Brushes.Black);
			border.Child = mTextBox;

			mHostWindow = new Window();
			mHostWindow.Content = border;
			mHostWindow.WindowStyle = WindowStyle.None;
			mHostWindow.ResizeMode = ResizeMode.NoResize;
			mHostWindow.ShowInTaskbar = false;
			mHostWindow.SizeToContent = SizeToContent.WidthAndHeight;
			UpdateHostWindowPosition();

			// The previous window is closed only after the new one has loaded and taken focus, so
			// there is no moment without a visible editor.
			mHostWindow.Loaded += (sender, e) =>
			{
				mTextBox.Focus();

				if (oldHostWindow != null)
				{
					oldHostWindow.Close();
				}
			};

			// ShowDialog blocks here until the modal window closes, while Show returns at once.
			if (mInModalState)
				mHostWindow.ShowDialog();
			else
				mHostWindow.Show();
		}

		private void UpdateHostWindowPosition()
		{
			Point controlScreenLocation = txtBoxLabel.PointToScreen(new Point(0, 0));
			// The TextBox's offset inside its window, e.g. (1,1) from the one-pixel border, is
			// subtracted so the box itself lands on the label: a label at (400,300) gives Top 299
			// and Left 399.
			Point textBoxLocationRelativeToHost = mTextBox.TranslatePoint(new Point(0, 0), mHostWindow);

			mHostWindow.Top = controlScreenLocation.Y - textBoxLocationRelativeToHost.Y;
			mHostWindow.Left = controlScreenLocation.X - textBoxLocationRelativeToHost.X;
		}

		#region Event Handlers

		private void BrowseButtonClick(object sender, RoutedEventArgs e)
		{
			BrowseForFile();
			e.Handled = true;
		}

		private static void TextPropertyTextChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
		{
			var fc = (FileInputControl)d;
			// The label width becomes a count of "A" characters that fit, and the path is
			// shortened to that count; e.g. a 150-wide label and a 7.5-wide "A" give 20, so at
			// most 19 visible characters plus the terminator.
			fc.txtBoxLabel.Text = TruncatePath(fc.FilePath, MeasureMaxTextWidth("A", fc.txtBoxLabel.ActualWidth,
				                                                            fc.txtBoxLabel.FlowDirection, fc.txtBoxLabel.FontFamily, fc.txtBoxLabel.FontStyle,
				                                                            fc.txtBoxLabel.FontWeight, fc.txtBoxLabel.FontStretch,fc.txtBoxLabel.FontSize));
			// The tooltip shows the full path and is removed when the path is empty.
			if (string.IsNullOrEmpty(fc.FilePath)) fc.txtBoxLabel.ToolTip = null;
			else fc.txtBoxLabel.ToolTip = fc.FilePath;
		}

		private void TextBoxTextChanged(object sender, TextChangedEventArgs e)
		{
			// Typing in the modal editor replaces it with a non-modal one that keeps the text and
			// caret.
			if (mInModalState)
			{
				EnterNonModalState();
			}
		}

		private void TextBoxKeyDown(object sender, KeyEventArgs e)
		{
			if (e.Key == Key.Escape)
			{
				EndEditing(commit: false);
			}
			else if (e.Key == Key.Return && !mInModalState)
			{
				EndEditing(commit: true);
			}
		}

		private void TextBoxLostFocus(object sender, RoutedEventArgs e)
		{
			// Leaving the non-modal editor counts as accepting the typed text.
			EndEditing(commit: true);
		}

		private void UserControlUnloaded(object sender, RoutedEventArgs e)
		{
			// Unloading discards any open edit and closes the floating window.
			EndEditing(commit: false);
		}

		private void TextBoxLayoutUpdated(object sender, EventArgs e)
		{
			// Keeps the floating editor over the label after layout changes move the control.
			if (mHostWindow != null && mHostWindow.IsLoaded)
			{
				UpdateHostWindowPosition();
			}
		}

		private static string TruncatePath(string path, int length)
		{
			// The extra slot holds the terminating null, and Math.Max keeps the capacity positive
			// when a negative count is passed.
			var sb = new StringBuilder(Math.Max(length, 0) + 1);
			PathCompactPathEx(sb, path, length, 0);

			return sb.ToString();
		}

		#endregion

		#region Private Methods

		private void BrowseForFile()
		{
			try
			{
				// FilterIndex is one-based in this dialog, which matches the default of 1 for
				// LastUsedFileExtIndex.
				var dlg = new System.Windows.Forms.OpenFileDialog
				{
					Title = FileOpenDialogTitle,
					CheckFileExists = true,
					Multiselect = false,
					Filter = FilterString,
					FilterIndex = LastUsedFileExtIndex
				};
				var result = dlg.ShowDialog();
				if (result == System.Windows.Forms.DialogResult.OK)
				{
					// Setting FilePath runs the change callback, so the label and tooltip update
					// before TextEllipsed and the filter index are stored.
					FilePath = dlg.FileName;
					TextEllipsed = TruncatePath(dlg.FileName, MeasureMaxTextWidth());
					LastUsedFileExtIndex = dlg.FilterIndex;
				}
			}
			catch (Exception err)
			{
				// Failures are reported with the method name and message and are not rethrown, so
				// a failed browse leaves the previous path in place.
				ErrorReporter.ReportError(string.Format("Unexpected exception in {0}: {1}", MethodBase.GetCurrentMethod(), err.Message), err);
			}
		}

		/// <summary>
		/// Returns how many "A" characters fit across the label's current width, which is 0 before
		/// the label has been laid out.
		/// </summary>
		public int MeasureMaxTextWidth()
		{
			var formattedText = new FormattedText("A",
				CultureInfo.CurrentCulture,
				txtBoxLabel.FlowDirection,
				new Typeface(
					txtBoxLabel.FontFamily,
					txtBoxLabel.FontStyle,
					txtBoxLabel.FontWeight,
					txtBoxLabel.FontStretch),
				txtBoxLabel.FontSize,
				System.Windows.Media.Brushes.Black);

			return (int)(txtBoxLabel.ActualWidth / formattedText.Width);
		}

		public static int MeasureMaxTextWidth(string text, double width, FlowDirection flowDirection, System.Windows.Media.FontFamily fontFamily,
										FontStyle fontStyle, FontWeight fontWeight, FontStretch fontStretch, double fontSize)
		{
			// Before layout ActualWidth is 0, so a width of 30 is assumed instead; with a 7.5-wide
			// "A" that yields 4 characters rather than 0.
			if (width <= 0)
				width = 30;
			var formattedText = new FormattedText(text,
				CultureInfo.CurrentCulture,
				flowDirection,
				new Typeface(fontFamily, fontStyle, fontWeight, fontStretch),
				fontSize,
				System.Windows.Media.Brushes.Black);

			return (int)(width / formattedText.Width);
		}
		#endregion
	}
}
