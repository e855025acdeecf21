/*
 * View model for one day. The constructor turns 24 hourly event lists into groups keyed by hour
 * for a grouped list, and a command opens the chosen event on its own page. ConvertDateTime
 * formats event times relative to the viewed day.
 */
using System;
using System.Collections.ObjectModel;
using OrganizeIt.DataModel;
using Xamarin.Forms;
using OrganizeIt.View;
using System.Windows.Input;
using Autofac;
using System.Collections.Generic;

namespace OrganizeIt.ViewModel
{
	public class DayModel:BaseModel
	{
		public DayModel (ObservableCollection<EventView>[] dayEvents, DateTime day)
		{
			viewDate = day;
			grouping = new ObservableCollection<Grouping<DateTime, EventView>> (); 
			// Expects at least 24 lists, where index i holds hour i. Empty hours are left out, and
			// a null entry or a shorter array throws.
			for (int i = 0; i < 24; i++) {
				if (dayEvents [i].Count > 0)
					grouping.Add (new Grouping<DateTime, EventView> (day.Date.AddHours (i), dayEvents [i]));
			}
		}

		public DateTime viewDate { get; set; }

		ObservableCollection<Grouping<DateTime, EventView>> _grouping;

		public ObservableCollection<Grouping<DateTime, EventView>> grouping {
			get{ return _grouping; }
			set{ SetProperty (ref _grouping,value); }
		}

		public ICommand eventSelected{ 
			get{
				// Each read returns a new Command wrapping onEventSelected.
				return new Command<EventView> (onEventSelected);

			}
		}

		async void onEventSelected(EventView ev){
			// Loads the full Event by the view's Id, then pushes its page onto the current page's
			// navigation stack.
			var eventData = App.DataAccess.db.Get<Event>(ev.Id);
			await _currentPage.Navigation.PushAsync (new EventPage (new EventModel (eventData)));
		}

	}

	public class Grouping<K, T> : ObservableCollection<T>
	{
		public K Key { get; private set; }

		public Grouping (K key, IEnumerable<T> items)
		{
			Key = key;
			foreach (var item in items)
				this.Items.Add (item);
		}
	}

	public class ConvertDateTime:IValueConverter{
		#region IValueConverter implementation

		public object Convert (object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
		{
			try{
				var dtEvent = (DateTime) value;
				var DtView = (DateTime)parameter;
				// Only dates count here. An event at 01:00 on the 11th, seen from the 10th, gives
				// a delta of 1 day and shows "01:00 AM (+1)".
				var delta = dtEvent.Date - DtView.Date;

				var days = delta.Days;
				if (days != 0) {
					var dayDelta = "";
					if (days > 0)
						dayDelta = "+"+days.ToString ();
					else
						dayDelta = days.ToString ();
					return dtEvent.ToString ("hh:mm tt")+ " ("+ dayDelta + ")";
				} else
					return dtEvent.ToString ("hh:mm tt");
			}catch{
				// A value or parameter that isn't a DateTime ends up here and shows as empty text.
				return "";				
			}
		}

		public object ConvertBack (object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
		{
			throw new NotSupportedException ();
		}

		#endregion

	}

}
