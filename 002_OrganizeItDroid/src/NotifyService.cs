/*
 * Schedules and cancels timed local notifications through the alarm service, and posts them when
 * an alarm fires. Notify puts title, message and id on a broadcast intent and sets an alarm for
 * it. Delete rebuilds the same pending intent so the alarm service can match and cancel it. The
 * receiver reads the extras back and shows a notification that opens the main activity when
 * tapped. The notification id is also each pending intent's request code, which ties one alarm to
 * one id.
 */
using System;
using Xamarin.Forms;
using Android.Support.V4.App;
using Android.Content;
using Android.App;
using Android.Media;
using Android.OS;
using Android.Graphics;
using Java.Lang;

[assembly: Dependency(typeof(OrganizeIt.Droid.AndroidNotifyService))]
namespace OrganizeIt.Droid
{
    public class AndroidNotifyService : INotify
    {
        public AndroidNotifyService() { }

        public void Notify(int notificationId, string title, string message, DateTime datetime)
        {
            var alarmMgr = (AlarmManager)Forms.Context.GetSystemService(Context.AlarmService);

            // A time 90 seconds ahead gives 90000. A past time gives a negative delay, and the
            // alarm then fires at once.
            long delay = (long)(datetime - DateTime.Now).TotalMilliseconds;

            var intent = new Intent(Forms.Context, typeof(NotifyReceiver));
            intent.PutExtra("title", title);
            intent.PutExtra("message", message);
            intent.PutExtra("notificationId", notificationId);
            // UpdateCurrent with the id as request code means scheduling an id again updates the
            // extras and replaces its alarm rather than adding a second.
            PendingIntent pendingIntent = PendingIntent.GetBroadcast(Forms.Context, notificationId, intent, PendingIntentFlags.UpdateCurrent);
            // Elapsed time since boot does not wake the device, so delivery can wait until it
            // wakes.
            alarmMgr.Set(AlarmType.ElapsedRealtime, SystemClock.ElapsedRealtime() + delay, pendingIntent);

            
        }
        public void Delete(int notificationId, string title, string message)
        {
            Intent provIntent = new Intent(Forms.Context, typeof(NotifyReceiver));
            provIntent.PutExtra("title", title);
            provIntent.PutExtra("message", message);
            provIntent.PutExtra("notificationId", notificationId);
            // Matching ignores extras, so the id alone decides which alarm is cancelled.
            PendingIntent pendingIntent = PendingIntent.GetBroadcast(Forms.Context, notificationId, provIntent, PendingIntentFlags.UpdateCurrent);

            AlarmManager alarm = (AlarmManager)Forms.Context.GetSystemService(Context.AlarmService);
            alarm.Cancel(pendingIntent);

        }
    }

    [BroadcastReceiver]
    public class NotifyReceiver : BroadcastReceiver
    {
        public override void OnReceive(Context context, Intent intent)
        {
            string message = intent.GetStringExtra("message");
            string title = intent.GetStringExtra("title");
            // Falls back to 0 if the extra is absent.
            int id = intent.GetIntExtra("notificationId", 0);

            var resultIntent = new Intent(context, typeof(MainActivity));
            // CancelCurrent replaces any earlier tap intent with this id.
            PendingIntent resultPendingIntent = PendingIntent.GetActivity(context, id, resultIntent, PendingIntentFlags.CancelCurrent);


            var notificationManager = NotificationManagerCompat.From(context);

            var bigTextStyle = new NotificationCompat.BigTextStyle();
            bigTextStyle.BigText(message);

            var wearableExtender = new NotificationCompat.WearableExtender()
                                .SetBackground(
                                    BitmapFactory.DecodeResource(context.Resources, OrganizeIt.Droid.Resource.Drawable.notification)
                                );//setting the notification image

            var noti = new NotificationCompat.Builder(context)
            .SetSound(RingtoneManager.GetDefaultUri(RingtoneType.Alarm)) //setting the notification sound
            .SetContentIntent(resultPendingIntent)
            .SetSmallIcon(OrganizeIt.Droid.Resource.Drawable.notification) //setting the notification image
            .SetContentTitle(title)
            .SetContentText(message)
            .SetStyle(bigTextStyle)
            .SetWhen(global::Java.Lang.JavaSystem.CurrentTimeMillis())
            .SetAutoCancel(true)
            .Extend(wearableExtender);

            var notification = noti.Build();

            notificationManager.Notify(id, notification);

        }
    }
}
