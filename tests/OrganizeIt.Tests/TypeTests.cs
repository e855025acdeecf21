/*
 * Exercises the event-type menu from start to finish: filtering the calendar by the types that are
 * selected, falling back to "All" once the last selection is cleared, adding and editing a type
 * through its page, and deleting types together with their events. The helpers open the master
 * menu, tap rows or icons, close it again and wait for the calendar to reload. Assertions then
 * read the drawn blocks, the stored rows, the menu model and any alerts.
 */
using System;
using System.Linq;
using OrganizeIt.Controls;
using OrganizeIt.DataModel;
using OrganizeIt.Launcher;
using OrganizeIt.View;
using OrganizeIt.ViewModel;
using Xamarin.Forms;
using Xunit;

namespace OrganizeIt.Tests
{
	public class TypeTests : AppDriver
	{
		/// <summary>
		/// Starts the app with a second type, "Work", and an event of each type in view.
		/// </summary>
		void StartWithWork()
		{
			StartWithType("Work");
			AddEvent(9, "Standup");
			// Meeting at 10 gets the Work type, while Standup at 9 keeps the default, so each
			// filter has exactly one event to show.
			AddEvent(10, "Meeting", page => ChooseType(page, "Work"));
		}

		/// <summary>
		/// Opens the menu, taps the types and closes the menu.
		/// </summary>
		void Choose(params string[] types)
		{
			// The menu has to be presented before its rows are tapped, and waiting after closing
			// it lets the calendar redraw before anything is asserted.
			Main.IsPresented = true;
			foreach (var type in types)
				TapRow(Find<BindableListView>(Main.Master), t => ((EventType)t).Description == type);
			Main.IsPresented = false;
			Host.WaitForLoad();
		}

		void TapMenu(string icon)
		{
			TapImage(Main.Master, icon);
			Host.WaitForLoad();
		}

		string[] Shown()
		{
			// The titles from all blocks are flattened and sorted, so assertions do not depend on
			// hours or drawing order.
			return Blocks().Values.SelectMany(titles => titles).OrderBy(t => t).ToArray();
		}

		[Fact]
		public void TheMenuFiltersTheCalendarByType()
		{
			StartWithWork();

			Choose("Work");
			Assert.Equal(new[] { "Meeting" }, Shown());
			Assert.True(Rows<EventType>().Single(t => t.Description == "Work").isSelected);

			Choose("All");
			Assert.Equal(new[] { "Meeting", "Standup" }, Shown());
			// Choosing All clears every type's selected flag rather than setting them all.
			Assert.DoesNotContain(Rows<EventType>(), t => t.isSelected);
		}

		[Fact]
		public void DeselectingTheLastSelectedTypeSelectsAll()
		{
			StartWithWork();

			// The first tap selects Work and the second deselects it, so with nothing left
			// selected the menu reverts to All, disables delete and filters by every stored type
			// id.
			Choose("Work", "Work");

			Assert.True(Menu.eventTypes[0].isSelected);
			Assert.False(Menu.deleteEnabled);
			Assert.Equal(Rows<EventType>().Select(t => t.Id), Menu.arrayTypes);
			Assert.Equal(new[] { "Meeting", "Standup" }, Shown());
		}

		[Fact]
		public void AddingATypeStoresItWithAnUnusedColour()
		{
			Start();
			TapMenu("ic_action_new.png");
			var page = (EventTypePage)Current;
			var model = (EventTypeModel)page.BindingContext;
			// The new type's colour matches no stored type.
			Assert.DoesNotContain(Rows<EventType>(), t => Color.FromHex(t.Color) == model.color);

			TapToolbar(page, "ic_action_accept.png");
			// Saving without a description shows an alert and stores nothing.
			Assert.Equal(new[] { "Description required" }, Alerts);
			Assert.Single(Rows<EventType>());

			All(page).OfType<Entry>().First().Text = "Work";
			TapToolbar(page, "ic_action_accept.png");
			var added = Rows<EventType>().Single(t => t.Description == "Work");
			// The colour is stored as two uppercase hex digits for each of r, g and b.
			Assert.Equal(string.Format("#{0:X2}{1:X2}{2:X2}", model.r, model.g, model.b), added.Color);
			Assert.Same(Calendar, Current);
			Assert.Equal(new[] { "All", "Default", "Work" }, Menu.eventTypes.Select(t => t.Description));
			Assert.True(Main.IsPresented);
		}

		[Fact]
		public void EditingTheOneSelectedTypeUpdatesIt()
		{
			StartWithWork();
			Choose("Default", "Work");
			// With two types selected, edit opens no page and the calendar stays current.
			TapMenu("ic_action_edit.png");
			Assert.Same(Calendar, Current);

			Choose("Work");
			TapMenu("ic_action_edit.png");
			var page = (EventTypePage)Current;
			var steppers = All(page).OfType<Stepper>().ToList();
			Assert.Equal(new double[] { 159, 227, 255 }, steppers.Select(s => s.Value));
			steppers[0].Value = 16;
			steppers[1].Value = 32;
			steppers[2].Value = 48;
			All(page).OfType<Entry>().First().Text = "Home";
			TapToolbar(page, "ic_action_accept.png");

			var edited = Rows<EventType>().Single(t => t.Description == "Home");
			// The steppers map to red, green and blue, so 16, 32 and 48 become 10, 20 and 30 in
			// hex.
			Assert.Equal("#102030", edited.Color);
		}

		[Fact]
		public void DeletingATypeDeletesItsEvents()
		{
			StartWithWork();
			// Slot 24 + 11 is 11:00 on the following day.
			AddEvent(24 + 11, "Review", page =>
			{
				ChooseType(page, "Work");
				Find<BindablePicker>(page).SelectedItem = "Notify";
			});
			// With All selected, delete shows no alert.
			TapMenu("ic_action_discard.png");
			Assert.Empty(Alerts);

			Choose("Default", "Work");
			TapMenu("ic_action_discard.png");
			// Deleting both types would leave none, so the refusal appears and both rows remain.
			Assert.StartsWith("You must have at least one event type.", Alerts.Single());
			Assert.Equal(2, Rows<EventType>().Count);

			// Default was selected, so tapping it again leaves only Work selected, and the delete
			// removes Work along with Meeting and Review.
			Choose("Default");
			TapMenu("ic_action_discard.png");
			Assert.Equal("Delete 1 event type? All associated events will be deleted?", Alerts.Last());
			Assert.Equal(new[] { "Default" }, Rows<EventType>().Select(t => t.Description));
			Assert.Equal(new[] { "Standup" }, Rows<Event>().Select(e => e.EventTitle));
			// Review's Notify reminder belonged to a deleted event, so the reminder check runs
			// against an empty event list.
			AssertReminders(new Event[0], 0);
		}
	}
}
