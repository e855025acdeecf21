/*
 * Adds, edits and deletes events through the event page, then checks the stored Event and
 * EventNotification rows, the alarms that AssertReminders compares with them, and the calendar's
 * hour slots. Most tests start from the series that AddRepeatingGym makes. The repeat question is
 * answered by Answer: false keeps a change to the opened event, and true carries it to the events
 * after it as well.
 */
using System;
using System.Linq;
using OrganizeIt.Controls;
using OrganizeIt.DataModel;
using OrganizeIt.View;
using Xamarin.Forms;
using Xunit;

namespace OrganizeIt.Tests
{
	public class EventTests : AppDriver
	{
		// The first shown day after today, so that every reminder is still ahead.
		static readonly DateTime day = DateTime.Today.AddDays(1);

		/// <summary>
		/// Gives the titles of the stored events that start exactly at start.
		/// </summary>
		static string[] Titles(DateTime start)
		{
			return Rows<Event>().Where(e => e.EventDateTime == start).Select(e => e.EventTitle).ToArray();
		}

		/// <summary>
		/// Adds "Gym" at 9:00 on the day with a 15-minute reminder, repeating on the two days after
		/// it until the second.
		/// </summary>
		void AddRepeatingGym()
		{
			// Slot 24 + 9 is 9:00 on day. The series is day, day + 1 and day + 2, each with its
			// own reminder.
			AddEvent(24 + 9, "Gym", page =>
			{
				Find<BindablePicker>(page).SelectedIndex = 3;
				Repeat(page, day.AddDays(2), day.AddDays(1), day.AddDays(2));
			});
		}

		[Fact]
		public void SavingANewEventStoresItsRepeatsAndReminders()
		{
			var work = StartWithType("Work");
			TapSlot(24 + 9);
			var page = (EventPage)Current;
			ChooseType(page, "Work");
			var times = All(page).OfType<TimePicker>().ToList();
			times[0].Time = TimeSpan.FromHours(10);
			times[1].Time = TimeSpan.FromHours(11.5);
			Find<Entry>(page).Text = "Gym";
			Find<Editor>(page).Text = "Legs";
			Find<BindablePicker>(page).SelectedItem = "15 Minutes Before";
			Click(page, "Mon");
			Click(page, "Wed");
			All(page).OfType<DatePicker>().Last().Date = day.AddDays(9);
			TapToolbar(page, "ic_action_accept.png");

			// The series is day itself, whatever its weekday, then each Monday and Wednesday from
			// day + 1 to day + 9, all at the new 10:00 start.
			var days = Enumerable.Range(1, 9).Select(d => day.AddDays(d)).Where(d => d.DayOfWeek == DayOfWeek.Monday || d.DayOfWeek == DayOfWeek.Wednesday);
			var events = Rows<Event>().OrderBy(e => e.EventDateTime).ToList();
			Assert.Equal(days.Prepend(day).Select(d => d.AddHours(10)), events.Select(e => e.EventDateTime));
			Assert.All(events, e => Assert.Equal(new object[] { "Gym", "Legs", work.Id, events[0].ReoccurenceId, TimeSpan.FromHours(1.5) },
				new object[] { e.EventTitle, e.EventNote, e.EventTypeId, e.ReoccurenceId, e.FinishDateTime - e.EventDateTime }));
			AssertReminders(events, 15);
			// A reminder's title is the type's description, then the lead time, then a trailing
			// space.
			Assert.Equal("Work in 15 minutes ", Rows<EventNotification>()[0].Title);
			Assert.Same(Calendar, Current);
			var blocks = Blocks();
			// Only the three shown days are drawn. A slot is the hours from today to the start, so
			// day at 10:00 is slot 34.
			foreach (var shown in events.Where(e => e.EventDateTime < DateTime.Today.AddDays(3)))
				Assert.Equal(new[] { "Gym" }, blocks[(int)(shown.EventDateTime - DateTime.Today).TotalHours]);
		}

		[Fact]
		public void RepeatsFallOnTheChosenWeekdaysAfterTheEventUpToTheRepeatDate()
		{
			Start();
			AddEvent(24 + 9, "Gym", page => Repeat(page, day.AddDays(7), day, day.AddDays(1)));

			// The weekdays of day and day + 1, repeated up to day + 7, give day, day + 1 and day +
			// 7. Day + 8 falls past the repeat date, and day itself is stored once.
			Assert.Equal(new[] { day, day.AddDays(1), day.AddDays(7) }.Select(d => d.AddHours(9)), Rows<Event>().Select(e => e.EventDateTime).OrderBy(d => d));
		}

		[Fact]
		public void EditingAnEventStoresItAndMovesItsReminder()
		{
			Start();
			AddRepeatingGym();
			var page = Open(24 + 9);
			var entry = Find<Entry>(page);
			var editor = Find<Editor>(page);
			Assert.False(entry.IsVisible || editor.IsVisible);
			// The title and note entries stay hidden until every pencil image on the page is
			// tapped.
			foreach (var pencil in All(page).OfType<Image>().Where(i => ((FileImageSource)i.Source).File == "ic_action_edit.png").ToList())
				Tap(pencil);
			Assert.True(entry.IsVisible && editor.IsVisible);
			entry.Text = "Swim";
			editor.Text = "Pool";
			All(page).OfType<TimePicker>().First().Time = TimeSpan.FromHours(8);
			// Declining the repeat question changes only the opened event. Swim moves to 8:00 on
			// day and its reminder moves to 7:45, while day + 1 and day + 2 keep Gym at 9:00.
			Answer = false;
			TapToolbar(page, "ic_action_accept.png");

			Assert.Equal(new[] { "Event reoccurs.\nUpdate all future events?" }, Alerts);
			var edited = Rows<Event>().Single(e => e.EventTitle == "Swim");
			Assert.Equal(new object[] { "Pool", day.AddHours(8) }, new object[] { edited.EventNote, edited.EventDateTime });
			Assert.Equal(new[] { "Gym" }, Titles(day.AddDays(1).AddHours(9)));
			Assert.Equal(new[] { "Gym" }, Titles(day.AddDays(2).AddHours(9)));
			AssertReminders(Rows<Event>(), 15);
			Assert.Equal(new[] { "Swim" }, Blocks()[24 + 8]);
			// The 9:00 slot stays in Blocks, but it draws no title.
			Assert.Empty(Blocks()[24 + 9]);
		}

		[Fact]
		public void UpdatingAllFutureEventsRebuildsThemAndTheirReminders()
		{
			Start();
			AddRepeatingGym();
			var page = Open(24 + 9);
			// The default answer carries the change to all future events, so the whole series
			// moves to 11:00 to 12:00.
			All(page).OfType<TimePicker>().First().Time = TimeSpan.FromHours(11);
			All(page).OfType<TimePicker>().Last().Time = TimeSpan.FromHours(12);
			TapToolbar(page, "ic_action_accept.png");

			var events = Rows<Event>();
			Assert.Equal(new[] { 0, 1, 2 }.Select(d => day.AddDays(d).AddHours(11)), events.Select(e => e.EventDateTime).OrderBy(d => d));
			Assert.All(events, e => Assert.Equal(e.EventDateTime.AddHours(1), e.FinishDateTime));
			AssertReminders(events, 15);
			Assert.Equal(new[] { "Gym" }, Blocks()[2 * 24 + 11]);
		}

		[Fact]
		public void TurningTheReminderOffCancelsIt()
		{
			Start();
			AddRepeatingGym();

			// Slot 2 * 24 + 9 is day + 1, and declining removes only its reminder. Then, from day
			// with Answer true, every reminder and alarm goes, but all three events remain.
			Answer = false;
			var page = Open(2 * 24 + 9);
			Find<BindablePicker>(page).SelectedItem = "No Notification";
			TapToolbar(page, "ic_action_accept.png");
			AssertReminders(Rows<Event>().Where(e => e.EventDateTime.Date != day.AddDays(1)), 15);

			Answer = true;
			page = Open(24 + 9);
			Find<BindablePicker>(page).SelectedItem = "No Notification";
			TapToolbar(page, "ic_action_accept.png");
			Assert.Equal(3, Rows<Event>().Count);
			AssertReminders(new Event[0], 0);
		}

		[Fact]
		public void DeletingAnEventRemovesItAndItsReminder()
		{
			Start();
			AddRepeatingGym();

			// Declining deletes only day + 1 and its reminder, and its slot stays with no title.
			// Deleting day with Answer true then removes day + 2 as well.
			Answer = false;
			TapToolbar(Open(2 * 24 + 9), "ic_action_discard.png");
			Assert.Equal(new[] { "Event is reoccuring.  Delete all future events as well?" }, Alerts);
			Assert.Equal(new[] { day.AddHours(9), day.AddDays(2).AddHours(9) }, Rows<Event>().Select(e => e.EventDateTime).OrderBy(d => d));
			Assert.Empty(Blocks()[2 * 24 + 9]);
			AssertReminders(Rows<Event>(), 15);

			Answer = true;
			TapToolbar(Open(24 + 9), "ic_action_discard.png");
			Assert.Empty(Rows<Event>());
			AssertReminders(Rows<Event>(), 15);
			Assert.Empty(Blocks()[24 + 9]);
		}
	}
}
