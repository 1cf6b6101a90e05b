using System;
using System.ComponentModel;
using System.Runtime.CompilerServices;

namespace App
{
    public class ObservableObject : INotifyPropertyChanged
    {
        public event PropertyChangedEventHandler PropertyChanged;

        protected void RaisePropertyChanged(String name)
        {
            if (PropertyChanged != null)
            {
                SharedHolder29.Call(PropertyChanged, this, DefaultHolder078.Invoke(name));
            }
        }
    }
}
