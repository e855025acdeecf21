/*
 * Root page pairing the event-type menu, as master, with the calendar inside a navigation bar, as
 * detail. IsPresented is bound two-way to the menu model, so the model can close the menu by
 * setting isPresented. When the menu closes, the calendar receives the selected type ids. An
 * "EventTypeAdded" message reloads the types, refreshes the calendar's ids and reopens the menu.
 */
using OrganizeIt.ViewModel;
using System;
using Xamarin.Forms;

namespace OrganizeIt.View
{
    public class MasterNavigationPage : MasterDetailPage
    {
        CalendarModel cm;
        NavigationModel nm;
        CalendarPage cp;
        int[] _ids;

        public MasterNavigationPage()
        {
            cm = new CalendarModel();
            nm = new NavigationModel();
            cp = new CalendarPage(cm);

            Master = new NavigationMenu(nm);
            Detail = new NavigationPage(cp)
            {
                BarBackgroundColor = Color.FromHex("3498DB"),
                BarTextColor = Color.White
            };

            SetBinding(MasterDetailPage.IsPresentedProperty, new Binding("isPresented", BindingMode.TwoWay, source: nm));

            IsPresentedChanged += (sender, e) => { onPresentedChanged(); };
            MessagingCenter.Subscribe<EventTypeModel>(this, "EventTypeAdded", (sender) => { eventTypeAdded(); });
        }

        private void eventTypeAdded()
        {
            nm.loadEventTypes();
            cm.updateEventTypeIds();
            IsPresented = true;
        }

        private async void onPresentedChanged()
        {
            if (IsPresented == false)
            { cm.eventTypeChange(nm.arrayTypes); }
        }
    }
}
