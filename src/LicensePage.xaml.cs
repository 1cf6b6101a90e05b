namespace App
{
    using System.ComponentModel;
    using System.IO;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Input;
    using System.Xml.Serialization;

    /// <summary>
    ///     The license window.
    /// </summary>
    public sealed partial class LicenseWindow : INotifyPropertyChanged
    {
        /// <summary>
        ///     The register license command.
        /// </summary>
        public static RoutedUICommand RegisterLicenseCommand;

        /// <summary>
        ///     The cancel command.
        /// </summary>
        public static RoutedUICommand CancelCommand;

        /// <summary>
        ///     The select license command.
        /// </summary>
        public static RoutedUICommand SelectLicenseCommand;

        /// <summary>
        ///     The license path.
        /// </summary>
        private string licensePath;

        /// <summary>
        ///     Initializes static members of the <see cref="LicenseWindow"/> class.
        /// </summary>
        static LicenseWindow()
        {
            // Created once per type and shared by every window. The first argument is the display
            // text, the second the command name.
            RegisterLicenseCommand = new RoutedUICommand("Register", "RegisterLicense", typeof(LicenseWindow));
            CancelCommand = new RoutedUICommand("Cancel", "Cancel", typeof(LicenseWindow));
            SelectLicenseCommand = new RoutedUICommand("...", "SelectLicense", typeof(LicenseWindow));
        }

        /// <summary>
        ///     Initializes a new instance of the <see cref="LicenseWindow"/> class.
        /// </summary>
        public LicenseWindow()
        {
            this.InitializeComponent();
        }

        /// <summary>
        ///     The property changed event handler.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        ///     Gets or sets the license path.
        /// </summary>
        public string LicensePath
        {
            get
            {
                return this.licensePath;
            }

            set
            {
                this.licensePath = value;
                // Raised on every assignment, even when the value is unchanged; the string must
                // match the property name for bindings to refresh.
                this.RaisePropertyChanged("LicensePath");
            }
        }

        /// <summary>
        ///     The raise property changed.
        /// </summary>
        /// <param name="info">
        ///     The info.
        /// </param>
        public void RaisePropertyChanged(string info)
        {
            // The handler is copied to a local so a subscriber detaching between the null check
            // and the call cannot cause a null invocation.
            var handler = this.PropertyChanged;
            if (handler != null)
            {
                handler(this, new PropertyChangedEventArgs(info));
            }
        }

        /// <summary>
        ///     The register license command_ can execute.
        /// </summary>
        /// <param name="sender">
        ///     The sender.
        /// </param>
        /// <param name="e">
        ///     The e.
        /// </param>
        private void RegisterLicenseCommand_CanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            // Registration is always enabled; path checks happen in OnRegister instead.
            e.CanExecute = true;
        }

        /// <summary>
        ///     The register license command_ executed.
        /// </summary>
        /// <param name="sender">
        ///     The sender.
        /// </param>
        /// <param name="e">
        ///     The e.
        /// </param>
        private void RegisterLicenseCommand_Executed(object sender, ExecutedRoutedEventArgs e)
        {
            // Closes without setting DialogResult, unlike OnRegister, so no license is loaded on
            // this path.
            this.Close();
        }

        /// <summary>
        ///     The cancel command_ can execute.
        /// </summary>
        /// <param name="sender">
        ///     The sender.
        /// </param>
        /// <param name="e">
        ///     The e.
        /// </param>
        private void CancelCommand_CanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            e.CanExecute = true;
        }

        /// <summary>
        ///     The cancel command_ executed.
        /// </summary>
        /// <param name="sender">
        ///     The sender.
        /// </param>
        /// <param name="e">
        ///     The e.
        /// </param>
        private void CancelCommand_Executed(object sender, ExecutedRoutedEventArgs e)
        {
            this.Close();
        }

        /// <summary>
        ///     The select license command_ can execute.
        /// </summary>
        /// <param name="sender">
        ///     The sender.
        /// </param>
        /// <param name="e">
        ///     The e.
        /// </param>
        private void SelectLicenseCommand_CanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            e.CanExecute = true;
        }

        /// <summary>
        ///     The select license command_ executed.
        /// </summary>
        /// <param name="sender">
        ///     The sender.
        /// </param>
        /// <param name="e">
        ///     The e.
        /// </param>
        private void SelectLicenseCommand_Executed(object sender, ExecutedRoutedEventArgs e)
        {
        }

        /// <summary>
        ///     The on select.
        /// </summary>
        /// <param name="sender">
        ///     The sender.
        /// </param>
        /// <param name="e">
        ///     The e.
        /// </param>
        private void OnSelect(object sender, RoutedEventArgs e)
        {
            // The picker's result is stored as is, even if null or empty; OnRegister checks for
            // that before loading.
            this.LicensePath = LicenseManager.PickLicenseFile();
        }

        /// <summary>
        ///     The on cancel.
        /// </summary>
        /// <param name="sender">
        ///     The sender.
        /// </param>
        /// <param name="e">
        ///     The e.
        /// </param>
        private void OnCancel(object sender, RoutedEventArgs e)
        {
            // DialogResult is set before Close so a ShowDialog caller reads false.
            this.DialogResult = false;
            this.Close();
        }

        /// <summary>
        ///     The on register.
        /// </summary>
        /// <param name="sender">
        ///     The sender.
        /// </param>
        /// <param name="e">
        ///     The e.
        /// </param>
        private void OnRegister(object sender, RoutedEventArgs e)
        {
            // An empty path or a missing file returns without closing, so the window stays open
            // with DialogResult unset.
            if (string.IsNullOrEmpty(this.LicensePath))
            {
                return;
            }

            if (!File.Exists(this.LicensePath))
            {
                return;
            }

            try
            {
                var registration = LicenseManager.LoadLicense(this.LicensePath);
                // Assigning DialogResult is only valid on a window opened with ShowDialog.
                // Otherwise it throws, and the catch below runs as if loading had failed.
                this.DialogResult = true;
                this.Close();
            }
            catch
            {
                // Any exception from LoadLicense or the closing steps ends up here. The file at
                // AppSettings.licenseFilePath is removed if present, and the dialog reports false.
                if (File.Exists(AppSettings.licenseFilePath))
                {
                    File.Delete(AppSettings.licenseFilePath);
                }

                this.DialogResult = false;
                this.Close();
            }
        }
    }
}
