// Plays the Android host, which this machine does not have: it launches the activity marked
// MainLauncher and waits for the first events load, then boots the stand-in device by delivering
// BOOT_COMPLETED to each receiver that filters for it (a phone delivers it only to an app that has
// been started before), and prints what the first screen shows. The thread that launches the app
// is its main thread: as on a phone, the rest of an await begun there waits in the main looper's
// queue, which the host runs while it waits for a load.
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Reflection;
using System.Threading;
using Android.App;
using Android.Content;
using AndroidHUD;
using OrganizeIt.View;
using OrganizeIt.ViewModel;
using Xamarin.Forms;

namespace OrganizeIt.Launcher
{
	/// <summary>
	/// The main thread's looper: what is posted to it waits in its queue until the main thread
	/// runs it.
	/// </summary>
	public class MainLooper : SynchronizationContext
	{
		readonly BlockingCollection<Tuple<SendOrPostCallback, object>> queue = new BlockingCollection<Tuple<SendOrPostCallback, object>>();

		public override void Post(SendOrPostCallback d, object state)
		{
			queue.Add(Tuple.Create(d, state));
		}

		/// <summary>
		/// Runs the first work queued, waiting for it at most the given time.
		/// </summary>
		public void RunNext(TimeSpan timeout)
		{
			Tuple<SendOrPostCallback, object> work;
			if (queue.TryTake(out work, timeout))
				work.Item1(work.Item2);
		}
	}

	public static class Host
	{
		const string BootCompleted = "android.intent.action.BOOT_COMPLETED";

		static readonly Assembly app = typeof(OrganizeIt.Droid.MainActivity).Assembly;

		static readonly MainLooper looper = new MainLooper();

		public static void Boot()
		{
			var receivers = app.GetTypes().Where(t => t.GetCustomAttributes<IntentFilterAttribute>().Any(f => f.Actions.Contains(BootCompleted)));
			foreach (var receiver in receivers)
				((BroadcastReceiver)Activator.CreateInstance(receiver)).OnReceive(Android.App.Application.Context, new Intent(BootCompleted));
		}

		/// <summary>
		/// Launches the activity marked MainLauncher on the calling thread, which becomes the main
		/// thread, and waits until the first events load ends.
		/// </summary>
		public static MasterNavigationPage Launch()
		{
			SynchronizationContext.SetSynchronizationContext(looper);
			var launcher = app.GetTypes().Single(t => t.GetCustomAttribute<ActivityAttribute>()?.MainLauncher == true);
			Android.App.Application.Context.StartActivity(new Intent(Android.App.Application.Context, launcher));
			WaitForLoad();
			return (MasterNavigationPage)Xamarin.Forms.Application.Current.MainPage;
		}

		/// <summary>
		/// Runs the main thread's queued work, ten seconds at most, until the loading indicator is
		/// dismissed.
		/// </summary>
		public static void WaitForLoad()
		{
			var clock = Stopwatch.StartNew();
			while (AndHUD.Shared.IsShowing && clock.Elapsed < TimeSpan.FromSeconds(10))
				looper.RunNext(TimeSpan.FromMilliseconds(10));
		}

		/// <summary>
		/// The texts of the visible labels on a page, in the order they stand.
		/// </summary>
		public static List<string> Texts(Element element)
		{
			var texts = new List<string>();
			var visual = element as VisualElement;
			if (visual != null && !visual.IsVisible)
				return texts;
			var label = element as Label;
			if (label != null)
			{
				string text = label.FormattedText != null ? label.FormattedText.ToString() : label.Text;
				if (!string.IsNullOrEmpty(text))
					texts.Add(text);
			}
			foreach (var child in ((IElementController)element).LogicalChildren)
				texts.AddRange(Texts(child));
			return texts;
		}

		static void Main()
		{
			var main = Launch();
			Boot();
			var calendar = (CalendarPage)((NavigationPage)main.Detail).CurrentPage;
			Console.WriteLine(calendar.Title);
			Console.WriteLine(string.Join(" | ", Texts(calendar)));
			var menu = ((NavigationModel)main.Master.BindingContext).eventTypes;
			Console.WriteLine("Menu: " + string.Join(", ", menu.Select(t => t.Description + (t.isSelected ? " (selected)" : ""))));
		}
	}
}
