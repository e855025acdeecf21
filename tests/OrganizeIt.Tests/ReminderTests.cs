using System;
using System.Diagnostics;
using System.Linq;
using System.Threading;
using Android.App;
using Android.Support.V4.App;
using OrganizeIt.Controls;
using OrganizeIt.DataModel;
using OrganizeIt.Launcher;
using Xamarin.Forms;
using Xunit;

namespace OrganizeIt.Tests
{
	public class ReminderTests : AppDriver
	{
		static readonly NotificationManagerCompat notifications = NotificationManagerCompat.From(Android.App.Application.Context);

		public ReminderTests()
		{
			notifications.Posted.Clear();
		}

		/// <summary>
		/// Waits, ten seconds at most, for a notification that the receiver posts.
		/// </summary>
		static Notification Posted(Func<Notification, bool> match)
		{
			var clock = Stopwatch.StartNew();
			Notification notification;
			while ((notification = notifications.Posted.Values.FirstOrDefault(match)) == null && clock.Elapsed < TimeSpan.FromSeconds(10))
				Thread.Sleep(20);
			return notification;
		}

		/// <summary>
		/// Adds an event to an hour that has events, through its popup's "Add Event".
		/// </summary>
		void AddFromPopup(int slot, string title, DateTime start)
		{
			TapSlot(slot);
			Click(Find<Popup>(Calendar), "Add Event");
			var page = (OrganizeIt.View.EventPage)Current;
			Find<Entry>(page).Text = title;
			At(start)(page);
			TapToolbar(page, "ic_action_accept.png");
		}

		/// <summary>
		/// Fills the event page for an event at start with a reminder at its start.
		/// </summary>
		static Action<OrganizeIt.View.EventPage> At(DateTime start)
		{
			return page =>
			{
				var times = All(page).OfType<TimePicker>().ToList();
				times[0].Time = start.TimeOfDay;
				times[1].Time = start.TimeOfDay.Add(TimeSpan.FromMinutes(1));
				Find<BindablePicker>(page).SelectedItem = "Notify";
			};
		}

		[Fact]
		public void ADueReminderPostsANotification()
		{
			Start();
			var start = DateTime.Now.AddSeconds(3);
			int slot = (int)(start.Date - DateTime.Today).TotalDays * 24 + start.Hour;
			AddEvent(slot, "Call", At(start));
			AddFromPopup(slot, "Text", start);
			AddFromPopup(slot, "Cancelled", start.AddSeconds(1));
			TapSlot(slot);
			TapRow(Find<BindableListView>(Calendar), e => ((EventView)e).EventTitle == "Cancelled");
			TapToolbar(Current, "ic_action_discard.png");

			var notification = Posted(n => n.ContentText == "Call");
			Assert.Equal("Default in 0 minutes ", notification.ContentTitle);
			Thread.Sleep(TimeSpan.FromSeconds(2));
			// Each reminder posts under its own id, so the one due with it is not replaced.
			Assert.Equal(new[] { "Call", "Text" }, notifications.Posted.Values.Select(n => n.ContentText).OrderBy(t => t));
		}

		[Fact]
		public void BootSchedulesTheStoredRemindersStillAhead()
		{
			Start();
			var past = new EventNotification { Title = "Past", Message = "Gone", NotificationTime = DateTime.Now.AddMinutes(-5) };
			var ahead = new EventNotification { Title = "Default in 0 minutes ", Message = "Call", NotificationTime = DateTime.Now.AddSeconds(2) };
			App.DataAccess.db.Insert(past);
			App.DataAccess.db.Insert(ahead);

			Host.Boot();

			Assert.Equal(new[] { ahead.Id }, Alarms().Keys);
			var notification = Posted(n => true);
			Assert.Equal(new[] { "Default in 0 minutes ", "Call" }, new[] { notification.ContentTitle, notification.ContentText });
		}
	}
}
