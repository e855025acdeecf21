/*
 * Drives the calendar page through AppDriver: paging the three-day strip with its arrow images,
 * jumping to a date from the month calendar, opening new and stored events from an hour slot or a
 * strip day, and sorting events into hour slots. After Start the strip's first day is today, so
 * slot 24 + 14 is 14:00 tomorrow. After each change of the shown days, the tests call
 * Host.WaitForLoad before they read dates or slots.
 */
using System;
using System.Linq;
using Android.App;
using OrganizeIt.Controls;
using OrganizeIt.Launcher;
using OrganizeIt.View;
using OrganizeIt.ViewModel;
using Xamarin.Forms;
using Xunit;

namespace OrganizeIt.Tests
{
	public class CalendarTests : AppDriver
	{
		static readonly DateTime today = DateTime.Today;

		/// <summary>
		/// Reads the strip's three day numbers from the second, fourth and sixth of the calendar
		/// page's texts.
		/// </summary>
		string[] StripDates()
		{
			var texts = Host.Texts(Calendar);
			return new[] { texts[1], texts[3], texts[5] };
		}

		/// <summary>
		/// Gives the day numbers the strip should show from first on; for the 30th of a 31-day
		/// month they are 30, 31 and 01.
		/// </summary>
		static string[] Dates(DateTime first)
		{
			return Enumerable.Range(0, 3).Select(i => first.AddDays(i).ToString("dd")).ToArray();
		}

		[Fact]
		public void ArrowsPageThreeDaysAndReloadTheEvents()
		{
			Start();
			TapImage(Calendar, "ic_action_next_item.png");
			Host.WaitForLoad();
			// The first tap on the next arrow moves the strip to today + 3, so Ahead is stored at
			// 10:00 on that day.
			AddEvent(10, "Ahead");

			TapImage(Calendar, "ic_action_previous_item.png");
			Host.WaitForLoad();
			Assert.Equal(Dates(today), StripDates());
			Assert.DoesNotContain(Blocks().Values, titles => titles.Contains("Ahead"));

			TapImage(Calendar, "ic_action_next_item.png");
			Host.WaitForLoad();
			Assert.Equal(today.AddDays(3), Model.selectedDay);
			Assert.Equal(Dates(today.AddDays(3)), StripDates());
			Assert.Equal(new[] { "Ahead" }, Blocks()[10]);

			// Two quick taps: the second load waits for the first, and only its events are drawn.
			Store(today.AddDays(9).AddHours(11), today.AddDays(9).AddHours(12), "Later");
			// The strip moves from today + 3 through today + 6 to today + 9, so Later, at 11:00 on
			// its first day, lands in slot 11.
			TapImage(Calendar, "ic_action_next_item.png");
			TapImage(Calendar, "ic_action_next_item.png");
			Host.WaitForLoad();
			Assert.Equal(Dates(today.AddDays(9)), StripDates());
			Assert.Equal(new[] { 11 }, Blocks().Keys);
			Assert.Equal(new[] { "Later" }, Blocks()[11]);
		}

		[Fact]
		public void PickingADateInTheMonthCalendarShowsItFirst()
		{
			Start();
			// Every month has a 28th, and on the 28th the 1st is taken instead, so the picked date
			// is never today.
			var picked = new DateTime(today.Year, today.Month, today.Day == 28 ? 1 : 28);
			Store(picked.AddHours(8), picked.AddHours(9), "Picked");

			Tap((Xamarin.Forms.View)Find<Image>(Calendar, i => ((FileImageSource)i.Source).File == "ic_action_go_to_today.png").Parent);
			Assert.True(Model.stackCal.IsVisible);
			Click(Find<BindableCalendar>(Calendar), picked.Day.ToString());
			Host.WaitForLoad();

			Assert.False(Model.stackCal.IsVisible);
			Assert.Equal(picked, Model.selectedDay);
			Assert.Equal(Dates(picked), StripDates());
			Assert.Equal(new[] { "Picked" }, Blocks()[8]);
		}

		[Fact]
		public void AnEmptyHourOpensANewEventOfAnHour()
		{
			Start();
			// A new event lasts an hour and has one toolbar item, where an opened event has two.
			TapSlot(24 + 14);

			var page = (EventPage)Current;
			Assert.Equal(today.AddDays(1), All(page).OfType<DatePicker>().First().Date);
			Assert.Equal(new[] { TimeSpan.FromHours(14), TimeSpan.FromHours(15) }, All(page).OfType<TimePicker>().Select(t => t.Time));
			Assert.Equal("Default", ((EventModel)page.BindingContext).activeEventType.Description);
			Assert.Equal("No Notification", Find<BindablePicker>(page).SelectedItem);
			Assert.Single(page.ToolbarItems);
		}

		[Fact]
		public void AnHourWithEventsListsThemInThePopup()
		{
			Start();
			AddEvent(9, "Standup", page => Find<Editor>(page).Text = "Daily");
			var popup = Find<Popup>(Calendar);

			TapSlot(9);
			Assert.True(popup.IsVisible);
			var row = ((ViewCell)Find<BindableListView>(popup).TemplatedItems.Single()).View;
			// The row shows the title, then the note, then the start and finish in 12-hour form,
			// an hour apart.
			Assert.Equal(new[] { "Standup", "Daily", "09:00 AM", "10:00 AM" }, Host.Texts(row));
			((Activity)Forms.Context).OnBackPressed();
			Assert.False(popup.IsVisible);
			Assert.Same(Calendar, Current);

			TapSlot(9);
			Click(popup, "Add Event");
			Assert.Equal(TimeSpan.FromHours(9), ((EventModel)Current.BindingContext).eventTime);
			Assert.Single(Current.ToolbarItems);
			((Activity)Forms.Context).OnBackPressed();

			TapSlot(9);
			TapRow(Find<BindableListView>(popup), e => ((OrganizeIt.DataModel.EventView)e).EventTitle == "Standup");
			Assert.Equal("Standup", ((EventModel)Current.BindingContext).activeEvent.EventTitle);
			Assert.Equal(2, Current.ToolbarItems.Count);
		}

		[Fact]
		public void ADayOfTheStripOpensItsEventsByHour()
		{
			Start();
			AddEvent(24 + 14, "Review");
			AddEvent(24 + 9, "Standup");

			// The strip day whose tap parameter is 1 is tomorrow. Its page groups the events by
			// start hour in time order, 9:00 before 14:00, though 14:00 was added first.
			Tap<StackLayout>(Calendar, 1);
			var page = (DayPage)Current;
			var model = (DayModel)page.BindingContext;
			Assert.Equal("Day At A Glance", page.Title);
			Assert.Equal(today.AddDays(1), model.viewDate);
			Assert.Equal(new[] { today.AddDays(1).AddHours(9), today.AddDays(1).AddHours(14) }, model.grouping.Select(g => g.Key));
			Assert.Equal("Review", model.grouping[1].Single().EventTitle);

			// Group 1, row 0 is the only event of the 14:00 group.
			Find<BindableListView>(page).NotifyRowTapped(1, 0, null);
			Assert.Equal("Review", ((EventModel)Current.BindingContext).activeEvent.EventTitle);
		}

		[Fact]
		public void AnHourHoldsTheEventsRunningAtItsStartAndThoseBeginningInIt()
		{
			Start();
			Store(today.AddHours(-1), today.AddMinutes(30), "Overnight");
			Store(today.AddHours(9.5), today.AddHours(11), "Meeting");
			Store(today.AddHours(23.5), today.AddHours(25), "Late");

			// Overnight gives slot 0 and Meeting gives slot 10 with no title, since they only run
			// at those hours' start. Late ends at 1:00 tomorrow, so it gives slot 24.
			var slots = Model.generateEvents().ToDictionary(s => s.index, s => Host.Texts(s).Select(t => t.Split('\n')[0]));

			Assert.Equal(new[] { 0, 9, 10, 23, 24 }, slots.Keys.OrderBy(i => i));
			Assert.Equal(new[] { "Meeting" }, slots[9]);
			Assert.Equal(new[] { "Late" }, slots[23]);
			Assert.Empty(slots[0]);
			Assert.Empty(slots[24]);

			// An event running from before the first day to after the last fills every hour.
			Store(today.AddDays(-1), today.AddDays(4), "Trip");
			// Three days of 24 hours give the 72 slots.
			Assert.Equal(72, Model.generateEvents().Count);
		}
	}
}
