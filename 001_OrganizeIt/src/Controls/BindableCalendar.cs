/*
 * Extends the XLabs calendar view so that a bindable command receives each selected date. The
 * constructor subscribes to DateSelected, and the handler passes the date to ItemClickedCommand
 * when one is set and it allows running.
 */
using System;
using System.Windows.Input;
using XLabs.Forms.Controls;
using Xamarin.Forms;

namespace OrganizeIt.Controls
{
    public class BindableCalendar : CalendarView
    {
        public static BindableProperty ItemClickedCommandProperty =
            BindableProperty.Create<BindableCalendar, ICommand>(o => o.ItemClickedCommand, default(ICommand), BindingMode.OneWay);
        public ICommand ItemClickedCommand
        {
            get { return (ICommand)GetValue(ItemClickedCommandProperty); }
            set { SetValue(ItemClickedCommandProperty, value); }
        }

        public BindableCalendar()
            : base()
        {
            DateSelected += OnItemTapped;
        }

        private void OnItemTapped(object sender, DateTime e)
        {
            // When no command is bound, or CanExecute returns false for that date, the selection
            // does nothing.
            if (ItemClickedCommand != null && ItemClickedCommand.CanExecute(e))
            {
                ItemClickedCommand.Execute(e);
            }
        }
    }
}
