/*
 * Drives the app through the shared test driver to check startup and loading. One test builds its
 * own data layer over a temporary database file, while the others call Start first and then read
 * the calendar, the menu, the captured console, the layout's added elements or the renderer
 * registrar. Together they check that type seeding happens once, that the calendar opens on today,
 * that the loading indicator comes and goes, that events are drawn on the test's own thread, and
 * that each custom control has its renderer.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using AndroidHUD;
using OrganizeIt.Controls;
using OrganizeIt.DataModel;
using OrganizeIt.Launcher;
using Xamarin.Forms;
using Xamarin.Forms.Internals;
using Xunit;

namespace OrganizeIt.Tests
{
	public class StartTests : AppDriver
	{
		[Fact]
		public void CreateAllTablesSeedsOnlyAnEmptyTypeTable()
		{
			// A fresh file name for each run keeps rows from earlier runs out of this check.
			string path = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".db3");
			var platform = new SQLite.Net.Platform.XamarinAndroid.SQLitePlatformAndroid();
			// Tables are created once here and again through a second layer on the same file, so a
			// second seeding would show up as a duplicate "Default".
			new DataAccessLayer(path, platform).CreateAllTables();
			var dal = new DataAccessLayer(path, platform);
			dal.CreateAllTables();

			Assert.Equal(new[] { "Default" }, dal.db.Table<EventType>().ToList().Select(t => t.Description));
		}

		[Fact]
		public void StartShowsTheCalendarFromTodayAndTheMenu()
		{
			Start();

			Assert.Equal(new[] { "Default" }, Rows<EventType>().Select(t => t.Description));
			Assert.Empty(Rows<Event>());
			var texts = Host.Texts(Calendar);
			Assert.Equal("Organize It", Calendar.Title);
			Assert.Equal(DateTime.Today.ToString("MMMM yyyy"), texts[0]);
			// The day headers sit at every other text after the month title, so indices 1, 3 and 5
			// give today, tomorrow and the day after as two-digit days.
			Assert.Equal(Enumerable.Range(0, 3).Select(i => DateTime.Today.AddDays(i).ToString("dd")), new[] { texts[1], texts[3], texts[5] });
			Assert.Equal(new[] { "All", "Default" }, Menu.eventTypes.Select(t => t.Description));
			Assert.True(Menu.eventTypes[0].isSelected);

			// A second start must leave a single type row and still accept a new event at slot 9.
			Start();
			Assert.Single(Rows<EventType>());
			AddEvent(9, "Standup");
			Assert.Equal(new[] { "Standup" }, Blocks()[9]);

			var conn = new OrganizeIt.Droid.MainActivity.dbConn();
			conn.strConn = "Other.db3";
			Assert.Equal("Other.db3", conn.strConn);
		}

		[Fact]
		public void EveryEventsLoadShowsTheLoadingIndicatorUntilItEnds()
		{
			Start();
			var output = new StringWriter();
			var console = Console.Out;
			// A synchronized writer lets writes from any thread reach the captured text, and the
			// finally puts the real console back even if the load throws.
			Console.SetOut(TextWriter.Synchronized(output));
			try
			{
				TapImage(Calendar, "ic_action_next_item.png");
				Host.WaitForLoad();
			}
			finally
			{
				Console.SetOut(console);
			}

			// The captured line shows the indicator appeared during the load, and IsShowing being
			// false shows it was hidden once the load ended.
			Assert.Contains("AndHUD: Loading", output.ToString());
			Assert.False(AndHUD.Shared.IsShowing);
		}

		[Fact]
		public void LoadsDrawTheirEventsOnTheThreadThatLaunchedTheApp()
		{
			Start();
			// The event is three days ahead, so it is drawn only by the load that follows the
			// next-item tap.
			Store(DateTime.Today.AddDays(3).AddHours(9), DateTime.Today.AddDays(3).AddHours(10), "Standup");
			var threads = new List<int>();
			// Each element added to the layout records the thread that added it, for comparison
			// with the test's own thread.
			Model.absLay.DescendantAdded += (sender, e) => threads.Add(Environment.CurrentManagedThreadId);

			TapImage(Calendar, "ic_action_next_item.png");
			Host.WaitForLoad();

			Assert.Equal(new[] { "Standup" }, Blocks()[9]);
			Assert.All(threads, id => Assert.Equal(Environment.CurrentManagedThreadId, id));
		}

		[Fact]
		public void EachCustomControlHasItsRenderer()
		{
			Start();
			var controls = new[] { typeof(CircleView), typeof(CircleImage), typeof(ExtendedBox), typeof(ExtendedEditor), typeof(ExtendedEntry), typeof(ExtendedLabel) };

			// The registrar must map each control to a handler type named after it plus
			// "Renderer".
			foreach (var control in controls)
				Assert.Equal(control.Name + "Renderer", Registrar.Registered.GetHandlerType(control).Name);
		}
	}
}
