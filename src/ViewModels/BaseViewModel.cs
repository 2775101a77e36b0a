/*
 * Common base for the view models: it raises PropertyChanged through SetProperty and gives each
 * instance its own RestService, created in the constructor.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using DravaTia.Services;
using Xamarin.Forms;

namespace DravaTia.ViewModels
{
    public class BaseViewModel : INotifyPropertyChanged
    {
        bool isBusy = false;
        string title = string.Empty;
        private readonly RestService restService;

        public BaseViewModel()
        {
             restService = new RestService();
        }

        public bool IsBusy
        {
            get { return isBusy; }
            set { SetProperty(ref isBusy, value); }
        }

        public string Title
        {
            get { return title; }
            set { SetProperty(ref title, value); }
        }

        protected bool SetProperty<T>(ref T backingStore, T value,
            [CallerMemberName] string propertyName = "",
            Action onChanged = null)
        {
            // An unchanged value returns false without raising PropertyChanged, so repeated
            // assignments from bindings cause no further events.
            if (EqualityComparer<T>.Default.Equals(backingStore, value))
                return false;

            backingStore = value;
            // onChanged runs after the new value is stored and before PropertyChanged for the
            // property itself; propertyName defaults to the calling setter's name via
            // CallerMemberName.
            onChanged?.Invoke();
            OnPropertyChanged(propertyName);
            return true;
        }

        #region INotifyPropertyChanged
        public event PropertyChangedEventHandler PropertyChanged;
        protected void OnPropertyChanged([CallerMemberName] string propertyName = "")
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }
        #endregion

        public RestService RestService => restService;
    }
}
