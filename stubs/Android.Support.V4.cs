// Stand-in for the Android Support v4 notification classes, which need an Android SDK this machine
// lacks. The builder makes a Notification of the title and text it was given;
// NotificationManagerCompat.Notify posts it under its id, replacing any notification of the same
// id, and prints it.
using System;
using System.Collections.Concurrent;
using Android.App;
using Android.Content;

namespace Android.Support.V4.App
{
	public static class NotificationCompat
	{
		public class Style : Java.Lang.Object
		{
		}

		public class BigTextStyle : Style
		{
			public BigTextStyle BigText(string cs)
			{
				return this;
			}
		}

		public class WearableExtender : Java.Lang.Object
		{
			public WearableExtender SetBackground(Android.Graphics.Bitmap background)
			{
				return this;
			}
		}

		public class Builder : Java.Lang.Object
		{
			readonly Notification notification = new Notification();

			public Builder(Context context)
			{
			}

			public Builder SetSound(Android.Net.Uri sound)
			{
				return this;
			}

			public Builder SetContentIntent(PendingIntent intent)
			{
				return this;
			}

			public Builder SetSmallIcon(int icon)
			{
				return this;
			}

			public Builder SetContentTitle(string title)
			{
				notification.ContentTitle = title;
				return this;
			}

			public Builder SetContentText(string text)
			{
				notification.ContentText = text;
				return this;
			}

			public Builder SetStyle(Style style)
			{
				return this;
			}

			public Builder SetWhen(long when)
			{
				return this;
			}

			public Builder SetAutoCancel(bool autoCancel)
			{
				return this;
			}

			public Builder Extend(WearableExtender extender)
			{
				return this;
			}

			public Notification Build()
			{
				return notification;
			}
		}
	}

	public class NotificationManagerCompat : Java.Lang.Object
	{
		static readonly NotificationManagerCompat manager = new NotificationManagerCompat();

		/// <summary>
		/// The notifications posted, by id.
		/// </summary>
		public ConcurrentDictionary<int, Notification> Posted { get; } = new ConcurrentDictionary<int, Notification>();

		public static NotificationManagerCompat From(Context context)
		{
			return manager;
		}

		public void Notify(int id, Notification notification)
		{
			Posted[id] = notification;
			Console.WriteLine("Notification " + id + ": " + notification.ContentTitle + "/ " + notification.ContentText);
		}
	}
}
