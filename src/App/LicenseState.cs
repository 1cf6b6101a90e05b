/*
 * Keeps the user name and version in one shared instance, created on the first GetInstance call.
 * Each setter raises a change notification through the base class, so views bound to it can
 * refresh.
 */
using System;
using System.Runtime.CompilerServices;
using System.Text;

namespace App
{
    public sealed class LicenseState : ObservableObject
    {
        String userName;
        string version;
        /// <summary>
        /// Stays null until GetInstance first runs; later calls return this same object.
        /// </summary>
        static LicenseState instance;

        public String UserName
        {
            get { return userName; }
            set
            {
                userName = value;
                // The notification is raised on every assignment, even when the value is
                // unchanged.
                RaisePropertyChanged(StringConstants.GetString(2411));
            }
        }

        public string Version
        {
            get { return version; }
            set
            {
                version = value;
                RaisePropertyChanged(StringConstants.GetString(2428));
            }
        }

        public static LicenseState GetInstance()
        {
            if (instance == null)
            {
                instance = new LicenseState();
            }
            return instance;
        }
    }
}
