using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Android.App;
using Android.Content;
using Android.OS;
using OrganizeIt.Controls;
using OrganizeIt.DataModel;
using OrganizeIt.Launcher;
using OrganizeIt.View;
using OrganizeIt.ViewModel;
using Xamarin.Forms;
using AlertArguments = Xamarin.Forms.Internals.AlertArguments;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace OrganizeIt.Tests
{
	/// <summary>
	/// Starts the app as the launcher does, on a database of its own, answers its dialogs and
	/// drives its pages through their bound controls.
	/// </summary>
	public class AppDriver : IDisposable
	{
		static MasterNavigationPage running;

		public readonly List<string> Alerts = new List<string>();
		public bool Answer = true;
		public MasterNavigationPage Main;

		public AppDriver()
		{
			// The database is in the documents folder or, where the home folder has none, in the
			// current one.
			string folder = Directory.CreateTempSubdirectory("organizeit").FullName;
			Environment.SetEnvironmentVariable("HOME", folder);
			Directory.SetCurrentDirectory(folder);
			// No alarm of an earlier test is left, as after a reboot.
			foreach (var alarm in AlarmManager.Scheduled.Keys)
				AlarmManager.Cancel(alarm);
			MessagingCenter.Subscribe<Page, AlertArguments>(this, Page.AlertSignalName, (page, alert) =>
			{
				Alerts.Add(alert.Message);
				alert.SetResult(Answer);
			});
		}

		public void Dispose()
		{
			MessagingCenter.Unsubscribe<Page, AlertArguments>(this, Page.AlertSignalName);
		}

		/// <summary>
		/// Launches the app; the menu page of an earlier start in this process stops listening, as it
		/// would with the process gone.
		/// </summary>
		public AppDriver Start()
		{
			if (running != null)
				MessagingCenter.Unsubscribe<EventTypeModel>(running, "EventTypeAdded");
			Main = running = Host.Launch();
			return this;
		}

		public NavigationPage Navigation
		{
			get { return (NavigationPage)Main.Detail; }
		}

		public Page Current
		{
			get { return Navigation.CurrentPage; }
		}

		public CalendarPage Calendar
		{
			get { return (CalendarPage)Navigation.RootPage; }
		}

		public CalendarModel Model
		{
			get { return Calendar.model; }
		}

		public NavigationModel Menu
		{
			get { return (NavigationModel)Main.Master.BindingContext; }
		}

		public static IEnumerable<Element> All(Element root)
		{
			yield return root;
			foreach (var child in ((IElementController)root).LogicalChildren)
				foreach (var element in All(child))
					yield return element;
		}

		public static T Find<T>(Element root, Func<T, bool> match = null) where T : Element
		{
			return All(root).OfType<T>().First(e => match == null || match(e));
		}

		public static void Tap(Xamarin.Forms.View view)
		{
			foreach (var tap in view.GestureRecognizers.OfType<TapGestureRecognizer>())
				tap.SendTapped(view);
		}

		/// <summary>
		/// Taps the view that carries a tap bound to the command with the given parameter.
		/// </summary>
		public static void Tap<T>(Element root, object parameter) where T : Xamarin.Forms.View
		{
			Tap(Find<T>(root, v => v.GestureRecognizers.OfType<TapGestureRecognizer>().Any(t => Equals(t.CommandParameter, parameter))));
		}

		public static void TapImage(Element root, string source)
		{
			Tap(Find<Image>(root, i => ((FileImageSource)i.Source).File == source));
		}

		public static void TapToolbar(Page page, string icon)
		{
			((IMenuItemController)page.ToolbarItems.First(i => i.Icon.File == icon)).Activate();
		}

		public static void TapRow(ListView list, Func<object, bool> match)
		{
			var items = list.ItemsSource.Cast<object>().ToList();
			list.NotifyRowTapped(items.FindIndex(i => match(i)), null);
		}

		public static void Click(Element root, string text)
		{
			Find<Button>(root, b => b.Text == text).SendClicked();
		}

		/// <summary>
		/// Taps the hour slot (day * 24 + hour) of the calendar.
		/// </summary>
		public void TapSlot(int slot)
		{
			Tap<BoxView>(Calendar, slot);
		}

		/// <summary>
		/// The titles drawn in each hour slot of the calendar.
		/// </summary>
		public Dictionary<int, List<string>> Blocks()
		{
			return All(Model.absLay).OfType<ExtendedAbsoluteLayout>()
				.ToDictionary(slot => slot.index, slot => Host.Texts(slot).Select(t => t.Split('\n')[0]).ToList());
		}

		/// <summary>
		/// Adds an event through the app: taps its empty hour slot, gives it a title, lets fill set
		/// the rest of the event page and saves.
		/// </summary>
		public void AddEvent(int slot, string title, Action<EventPage> fill = null)
		{
			TapSlot(slot);
			var page = (EventPage)Current;
			Find<Entry>(page).Text = title;
			if (fill != null)
				fill(page);
			TapToolbar(page, "ic_action_accept.png");
		}

		/// <summary>
		/// Stores an event of the first type through the app's data layer.
		/// </summary>
		public static Event Store(DateTime start, DateTime finish, string title)
		{
			var e = new Event { EventDateTime = start, FinishDateTime = finish, EventTitle = title, EventTypeId = Rows<EventType>()[0].Id };
			App.DataAccess.db.Insert(e);
			return e;
		}

		/// <summary>
		/// Starts the app with a second type stored beside "Default".
		/// </summary>
		public EventType StartWithType(string description)
		{
			Start();
			var type = new EventType { Description = description, Color = "#FF0000" };
			App.DataAccess.db.Insert(type);
			Start();
			return type;
		}

		/// <summary>
		/// Taps the event page's type and chooses one in the type popup.
		/// </summary>
		public static void ChooseType(EventPage page, string description)
		{
			Tap(Find<StackLayout>(page, s => s.GestureRecognizers.Count > 0));
			TapRow(Find<BindableListView>(page), t => ((EventType)t).Description == description);
		}

		/// <summary>
		/// Taps an hour slot with events and the first event in its popup.
		/// </summary>
		public EventPage Open(int slot)
		{
			TapSlot(slot);
			Find<BindableListView>(Calendar).NotifyRowTapped(0, null);
			return (EventPage)Current;
		}

		/// <summary>
		/// Chooses the weekdays of the given dates and the date the repeats run until.
		/// </summary>
		public static void Repeat(EventPage page, DateTime until, params DateTime[] days)
		{
			foreach (var day in days)
				Click(page, day.DayOfWeek.ToString().Substring(0, 3));
			All(page).OfType<DatePicker>().Last().Date = until;
		}

		public static AlarmManager AlarmManager
		{
			get { return (AlarmManager)Android.App.Application.Context.GetSystemService(Context.AlarmService); }
		}

		/// <summary>
		/// The alarms set, by notification id, with the time each falls due.
		/// </summary>
		public static Dictionary<int, DateTime> Alarms()
		{
			long now = SystemClock.ElapsedRealtime();
			return AlarmManager.Scheduled.ToDictionary(a => a.Key.Intent.GetIntExtra("notificationId", 0), a => DateTime.Now.AddMilliseconds(a.Value - now));
		}

		/// <summary>
		/// Each reminder row belongs to one of the events, falls the given minutes before its start,
		/// when its event says, and has its alarm set for then; no other alarm is set.
		/// </summary>
		public static void AssertReminders(IEnumerable<Event> events, int minutes)
		{
			var alarms = Alarms();
			var reminders = Rows<EventNotification>();
			Assert.Equal(reminders.Select(r => r.Id).OrderBy(i => i), alarms.Keys.OrderBy(i => i));
			Assert.Equal(events.Select(e => e.Id).OrderBy(i => i), reminders.Select(r => r.EventId).OrderBy(i => i));
			foreach (var reminder in reminders)
			{
				var owner = events.Single(e => e.Id == reminder.EventId);
				Assert.Equal(owner.EventDateTime.AddMinutes(-minutes), reminder.NotificationTime);
				Assert.Equal(owner.NotificationTime, reminder.NotificationTime);
				Assert.InRange((alarms[reminder.Id] - reminder.NotificationTime).TotalSeconds, -5, 5);
			}
		}

		public static List<T> Rows<T>() where T : new()
		{
			return App.DataAccess.db.Table<T>().ToList();
		}
	}
}
