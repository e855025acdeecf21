// Stand-in for the Android API (Mono.Android), which needs an Android SDK this machine lacks. Only
// what the app calls is here. StartActivity creates the activity that the intent names and runs its
// OnCreate. GetSystemService(AlarmService) gives the one AlarmManager. PendingIntent keeps one
// pending intent per kind, component and request code; UpdateCurrent replaces its extras. An alarm
// replaces any alarm of the same pending intent and, when it falls due on ElapsedRealtime, hands the
// intent to a new instance of its receiver. Graphics and views are plain and draw nothing.
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Threading;

namespace Java.Lang
{
	public class Object : IDisposable
	{
		public void Dispose()
		{
		}
	}

	public static class JavaSystem
	{
		public static long CurrentTimeMillis()
		{
			return DateTimeOffset.UtcNow.ToUnixTimeMilliseconds();
		}
	}
}

namespace Android.Runtime
{
	public static class ResourceIdManager
	{
		static bool _updated;

		/// <summary>
		/// Runs the app's Resource.UpdateIdValues once, which hands its ids to the libraries'
		/// Resource classes.
		/// </summary>
		public static void UpdateIdValues()
		{
			if (_updated)
				return;
			_updated = true;
			string stubs = typeof(ResourceIdManager).Assembly.GetName().Name;
			var update = AppDomain.CurrentDomain.GetAssemblies()
				.Where(a => a.GetReferencedAssemblies().Any(n => n.Name == stubs))
				.SelectMany(a => a.GetExportedTypes())
				.Where(t => t.Name == "Resource")
				.Select(t => t.GetMethod("UpdateIdValues", BindingFlags.Public | BindingFlags.Static))
				.FirstOrDefault(m => m != null);
			if (update != null)
				update.Invoke(null, null);
		}
	}
}

namespace Android.OS
{
	public class Bundle : Java.Lang.Object
	{
	}

	public enum BuildVersionCodes
	{
		JellyBeanMr2 = 18,
		Lollipop = 21
	}

	public static class Build
	{
		public static class VERSION
		{
			public static BuildVersionCodes SdkInt
			{
				// Always reports Lollipop (21) in this stub, whereas a real device reports its own
				// API level, so code that branches on SdkInt only ever takes the Lollipop path
				// here.
				get { return BuildVersionCodes.Lollipop; }
			}
		}
	}

	public static class SystemClock
	{
		/// <summary>
		/// Milliseconds since the machine started.
		/// </summary>
		public static long ElapsedRealtime()
		{
			return Environment.TickCount64;
		}
	}
}

namespace Android.Content
{
	public class Context : Java.Lang.Object
	{
		public const string AlarmService = "alarm";

		static readonly Android.App.AlarmManager alarmManager = new Android.App.AlarmManager();

		public Context ApplicationContext
		{
			get { return Android.App.Application.Context; }
		}

		public Android.Content.Res.Resources Resources { get; } = new Android.Content.Res.Resources();

		public Java.Lang.Object GetSystemService(string name)
		{
			// Gives the alarm manager only and null for any other name, whereas Android returns a
			// service for each system service name it defines.
			return name == AlarmService ? alarmManager : null;
		}

		public void StartActivity(Intent intent)
		{
			// Creates the activity and runs its OnCreate at once on the calling thread, whereas
			// Android queues the launch and creates the activity later on the app's main thread.
			var activity = (Android.App.Activity)Activator.CreateInstance(intent.Component);
			activity.Create(null);
		}

		/// <summary>
		/// No services are declared, so none is started and null is returned.
		/// </summary>
		public ComponentName StartService(Intent service)
		{
			return null;
		}
	}

	public class ComponentName : Java.Lang.Object
	{
	}

	public class Intent : Java.Lang.Object
	{
		internal Dictionary<string, object> extras = new Dictionary<string, object>();

		public Intent(string action)
		{
			Action = action;
		}

		public Intent(Context packageContext, Type type)
		{
			Component = type;
		}

		public string Action { get; set; }

		public Type Component { get; private set; }

		public Intent PutExtra(string name, string value)
		{
			extras[name] = value;
			return this;
		}

		public Intent PutExtra(string name, int value)
		{
			extras[name] = value;
			return this;
		}

		public string GetStringExtra(string name)
		{
			object value;
			return extras.TryGetValue(name, out value) ? value as string : null;
		}

		public int GetIntExtra(string name, int defaultValue)
		{
			object value;
			return extras.TryGetValue(name, out value) && value is int ? (int)value : defaultValue;
		}
	}

	public abstract class BroadcastReceiver : Java.Lang.Object
	{
		public abstract void OnReceive(Context context, Intent intent);
	}

	[AttributeUsage(AttributeTargets.Class)]
	public class BroadcastReceiverAttribute : Attribute
	{
	}
}

namespace Android.Content.Res
{
	public class Resources : Java.Lang.Object
	{
	}
}

namespace Android.Content.PM
{
	[Flags]
	public enum ConfigChanges
	{
		Orientation = 128,
		ScreenSize = 1024
	}

	public enum ScreenOrientation
	{
		Portrait = 1
	}
}

namespace Android.App
{
	using Android.Content;

	public class Application : Context
	{
		public static Context Context { get; } = new Application();
	}

	public class Activity : Context
	{
		internal void Create(Android.OS.Bundle savedInstanceState)
		{
			OnCreate(savedInstanceState);
		}

		protected virtual void OnCreate(Android.OS.Bundle savedInstanceState)
		{
		}

		public bool IsFinishing { get; private set; }

		public virtual void OnBackPressed()
		{
			Finish();
		}

		public void Finish()
		{
			IsFinishing = true;
		}
	}

	[AttributeUsage(AttributeTargets.Class)]
	public class ActivityAttribute : Attribute
	{
		public string Label { get; set; }
		public string Icon { get; set; }
		public string Theme { get; set; }
		public bool MainLauncher { get; set; }
		public bool NoHistory { get; set; }
		public Android.Content.PM.ConfigChanges ConfigurationChanges { get; set; }
		public Android.Content.PM.ScreenOrientation ScreenOrientation { get; set; }
	}

	[AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
	public class IntentFilterAttribute : Attribute
	{
		public IntentFilterAttribute(string[] actions)
		{
			Actions = actions;
		}

		public string[] Actions { get; private set; }
	}

	[Flags]
	public enum PendingIntentFlags
	{
		CancelCurrent = 268435456,
		UpdateCurrent = 134217728
	}

	public class PendingIntent : Java.Lang.Object
	{
		static readonly Dictionary<Tuple<bool, Type, int>, PendingIntent> pending = new Dictionary<Tuple<bool, Type, int>, PendingIntent>();

		readonly bool broadcast;
		readonly Context context;

		PendingIntent(bool broadcast, Context context, Intent intent)
		{
			this.broadcast = broadcast;
			this.context = context;
			Intent = intent;
		}

		public Intent Intent { get; private set; }

		public static PendingIntent GetBroadcast(Context context, int requestCode, Intent intent, PendingIntentFlags flags)
		{
			return Get(true, context, requestCode, intent, flags);
		}

		public static PendingIntent GetActivity(Context context, int requestCode, Intent intent, PendingIntentFlags flags)
		{
			return Get(false, context, requestCode, intent, flags);
		}

		static PendingIntent Get(bool broadcast, Context context, int requestCode, Intent intent, PendingIntentFlags flags)
		{
			// The key holds only the kind, component and request code, whereas Android also
			// compares the intent's action, data, type and categories when matching a pending
			// intent.
			var key = Tuple.Create(broadcast, intent.Component, requestCode);
			lock (pending)
			{
				PendingIntent existing;
				if (pending.TryGetValue(key, out existing) && (flags & PendingIntentFlags.CancelCurrent) == 0)
				{
					if ((flags & PendingIntentFlags.UpdateCurrent) != 0)
						existing.Intent.extras = new Dictionary<string, object>(intent.extras);
					return existing;
				}
				return pending[key] = new PendingIntent(broadcast, context, intent);
			}
		}

		internal void Send()
		{
			if (broadcast)
				((Android.Content.BroadcastReceiver)Activator.CreateInstance(Intent.Component)).OnReceive(context, Intent);
			else
				context.StartActivity(Intent);
		}
	}

	public enum AlarmType
	{
		ElapsedRealtime = 3
	}

	public class AlarmManager : Java.Lang.Object
	{
		readonly ConcurrentDictionary<PendingIntent, Tuple<long, Timer>> alarms = new ConcurrentDictionary<PendingIntent, Tuple<long, Timer>>();

		/// <summary>
		/// The alarms set and not yet fallen due, with the ElapsedRealtime each falls due at.
		/// </summary>
		public IDictionary<PendingIntent, long> Scheduled
		{
			get { return alarms.ToDictionary(a => a.Key, a => a.Value.Item1); }
		}

		/// <summary>
		/// The alarm type is ignored and the timer fires at the exact time, whereas Android treats
		/// Set as inexact from API 19 on and may deliver it later.
		/// </summary>
		public void Set(AlarmType type, long triggerAtMillis, PendingIntent operation)
		{
			Cancel(operation);
			var timer = new Timer(_ =>
			{
				Tuple<long, Timer> fired;
				if (alarms.TryRemove(operation, out fired))
				{
					fired.Item2.Dispose();
					// Runs on a thread-pool thread, whereas Android hands a broadcast to the
					// receiver's OnReceive on the main thread.
					operation.Send();
				}
			});
			alarms[operation] = Tuple.Create(triggerAtMillis, timer);
			long delay = Math.Max(0, triggerAtMillis - Android.OS.SystemClock.ElapsedRealtime());
			// A timer waits 49 days at most; an alarm further ahead stays set without one.
			if (delay <= uint.MaxValue - 1)
				timer.Change(delay, Timeout.Infinite);
		}

		public void Cancel(PendingIntent operation)
		{
			Tuple<long, Timer> alarm;
			if (alarms.TryRemove(operation, out alarm))
				alarm.Item2.Dispose();
		}
	}

	/// <summary>
	/// What a notification builder was given.
	/// </summary>
	public class Notification : Java.Lang.Object
	{
		public string ContentTitle { get; internal set; }
		public string ContentText { get; internal set; }
	}
}

namespace Android.Net
{
	public class Uri : Java.Lang.Object
	{
	}
}

namespace Android.Media
{
	public enum RingtoneType
	{
		Alarm = 4
	}

	public static class RingtoneManager
	{
		public static Android.Net.Uri GetDefaultUri(RingtoneType type)
		{
			return new Android.Net.Uri();
		}
	}
}

namespace Android.Graphics
{
	public struct Color
	{
		public static Color White
		{
			get { return new Color(); }
		}
	}

	public class Canvas : Java.Lang.Object
	{
		public int Save()
		{
			return 1;
		}

		public void Restore()
		{
		}

		public bool ClipPath(Path path)
		{
			return true;
		}

		public void DrawPath(Path path, Paint paint)
		{
		}
	}

	public class Path : Java.Lang.Object
	{
		public sealed class Direction
		{
			public static readonly Direction Ccw = new Direction();
		}

		public void AddCircle(float x, float y, float radius, Direction dir)
		{
		}

		public void AddRect(float left, float top, float right, float bottom, Direction dir)
		{
		}
	}

	public class Paint : Java.Lang.Object
	{
		public sealed class Style
		{
			public static readonly Style Stroke = new Style();
		}

		public bool AntiAlias { get; set; }
		public float StrokeWidth { get; set; }
		public Color Color { get; set; }

		public void SetStyle(Style style)
		{
		}
	}

	public class Bitmap : Java.Lang.Object
	{
	}

	public static class BitmapFactory
	{
		public static Bitmap DecodeResource(Android.Content.Res.Resources res, int id)
		{
			return new Bitmap();
		}
	}
}

namespace Android.Graphics.Drawables
{
	public class Drawable : Java.Lang.Object
	{
	}

	public class ShapeDrawable : Drawable
	{
		public ShapeDrawable(Shapes.Shape shape)
		{
		}

		public Paint Paint { get; } = new Paint();
	}
}

namespace Android.Graphics.Drawables.Shapes
{
	public class Shape : Java.Lang.Object
	{
	}

	public class RectShape : Shape
	{
	}
}

namespace Android.Views
{
	public enum LayerType
	{
		Software = 1
	}

	public class MotionEvent : Java.Lang.Object
	{
	}

	public class View : Java.Lang.Object
	{
		public class TouchEventArgs : EventArgs
		{
			public MotionEvent Event { get; set; }
		}

		public class GenericMotionEventArgs : EventArgs
		{
			public MotionEvent Event { get; set; }
		}

		public event EventHandler<TouchEventArgs> Touch;
		public event EventHandler<GenericMotionEventArgs> GenericMotion;

		public int Width { get; set; }
		public int Height { get; set; }

		public virtual void Draw(Android.Graphics.Canvas canvas)
		{
		}

		public void SetLayerType(LayerType layerType, Android.Graphics.Paint paint)
		{
		}

		public void SetBackgroundDrawable(Android.Graphics.Drawables.Drawable background)
		{
		}
	}

	public class GestureDetector : Java.Lang.Object
	{
		public class SimpleOnGestureListener : Java.Lang.Object
		{
			public virtual bool OnSingleTapUp(MotionEvent e)
			{
				return false;
			}

			public virtual void OnLongPress(MotionEvent e)
			{
			}
		}

		public GestureDetector(SimpleOnGestureListener listener)
		{
		}

		public bool OnTouchEvent(MotionEvent e)
		{
			// Never calls the listener and returns false, so OnSingleTapUp and OnLongPress never
			// run here, unlike Android, which detects taps and long presses from the touch events.
			return false;
		}
	}
}

namespace Android.Widget
{
	public class TextView : Android.Views.View
	{
	}

	public class EditText : TextView
	{
	}

	public class ImageView : Android.Views.View
	{
	}
}
