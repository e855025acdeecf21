using System.Collections.Generic;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using Xamarin.Forms;

namespace OrganizeIt.ViewModel
{
    /// <summary>
    /// Base of every view model. The models navigate and show alerts from _currentPage, the page
    /// that appeared last.
    /// </summary>
    public class BaseModel : INotifyPropertyChanged
    {
        public static Page _currentPage;

        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Called by BasePage when its page appears; that page becomes the current one.
        /// </summary>
        public virtual void OnAppearing(Page page)
        {
            _currentPage = page;
        }

        protected bool SetProperty<T>(ref T field, T value, [CallerMemberName] string propertyName = null)
        {
            if (EqualityComparer<T>.Default.Equals(field, value))
                return false;

            field = value;
            OnPropertyChanged(propertyName);
            return true;
        }

        protected void OnPropertyChanged(string propertyName)
        {
            var handler = PropertyChanged;
            if (handler != null)
                handler(this, new PropertyChangedEventArgs(propertyName));
        }
    }
}
