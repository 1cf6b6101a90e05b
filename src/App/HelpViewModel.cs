using System;

namespace App
{
    public sealed class HelpViewModel : ObservableObject
    {
        String userName;
        static HelpViewModel instance;

        public string Title
        {
            get { return AppSettings.Title; }
        }

        public string Version
        {
            get { return AppSettings.Version; }
        }

        public String UserName
        {
            get { return userName; }
            set
            {
                userName = value;
                RaisePropertyChanged("UserName");
            }
        }

        public static HelpViewModel GetInstance()
        {
            if (instance == null)
            {
                instance = new HelpViewModel();
            }
            return instance;
        }
    }
}
