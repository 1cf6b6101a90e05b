/*
 * Gives derived classes one helper that tells subscribers of PropertyChanged which property
 * changed.
 */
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
            // With no subscribers the event is null, so nothing is raised.
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(name));
            }
        }
    }
}
