/*
 * Lets the user pick a license file and, if it passes a chain of checks, loads it and gets its
 * terms using AppSettings.PublicKey. The user name from those terms is then written to both
 * AppSettings and the shared LicenseState. The constructor fills that shared state from
 * AppSettings, and SelectButton is updated at startup, after a successful load and after a failed
 * one.
 */
using System;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Navigation;
using System.Windows.Media.Animation;

namespace App
{
    public sealed partial class LicensePanel : UserControl
    {
        string _LicensePath;

        /// <summary>
        /// This is static, so every panel uses the single LicenseState instance that GetInstance
        /// returns.
        /// </summary>
        static LicenseState vm = LicenseState.GetInstance();

        public LicensePanel()
        {
            Holder31.Invoke(this);
            Holder65.Invoke(this, vm);
            // These values are copied in before the check below, so that check reads the values
            // just taken from AppSettings.
            InstanceHolder133.Call(vm, AppSettings.UserName);
            SharedHolder79.Call(vm, AppSettings.Version);
            if (!InstanceHolder122.Call(Holder1122.Call(vm), StringConstants.GetString(2376)))
            {
                Holder143.Call(SelectButton, CodeMapper.GetCode(208) != 0);
            }
        }

        public string LicensePath
        {
            get { return _LicensePath; }
            set { _LicensePath = value; }
        }

        private void OnSelect(object sender, RoutedEventArgs e)
        {
            Holder79.Invoke(this, LicenseManager.PickLicenseFile());
            // Each nested test uses the path that Holder79 has just stored. If any test fails, the
            // handler returns without loading a license.
            if (!DefaultHolder086.Invoke(DefaultHolder065.Invoke(this)))
            {
                if (InstanceHolder21.Call(DefaultHolder065.Invoke(this), StringConstants.GetString(2193)))
                {
                    if (InstanceHolder60.Invoke(DefaultHolder065.Invoke(this)))
                    {
                        try
                        {
                            General.Security.License license = LicenseManager.LoadLicense(DefaultHolder065.Invoke(this));
                            General.Security.LicenseAuthorization.LicenseTerms ltd = SingletonHolder44.Invoke(license, AppSettings.PublicKey);

                            // The same terms value feeds both AppSettings and vm, so the stored
                            // and displayed user names match.
                            AppSettings.UserName = SharedHolder009.Call(ltd);
                            InstanceHolder133.Call(vm, SharedHolder009.Call(ltd));

                            Holder143.Call(SelectButton, CodeMapper.GetCode(172) != 0);
                        }
                        catch
                        {
                            if (InstanceHolder60.Invoke(AppSettings.licenseFilePath))
                            {
                                SingletonHolder70.Invoke(AppSettings.licenseFilePath);
                            }
                            Holder143.Call(SelectButton, CodeMapper.GetCode(176) != 0);
                            MessageBoxResult m = Holder77.Invoke(StringConstants.GetString(2202), StringConstants.GetString(612), (MessageBoxButton)CodeMapper.GetCode(180), (MessageBoxImage)CodeMapper.GetCode(184));
                        }
                    }
                }
            }
        }

        void WebLink_RequestNavigate(object sender, RequestNavigateEventArgs e)
        {
            System.Diagnostics.Process p = Holder09.Invoke(InstanceHolder69.Invoke(SharedHolder43.Call(InstanceHolder78.Call(e))));
            SharedHolder070.Call(e, CodeMapper.GetCode(188) != 0);
        }
    }
}
