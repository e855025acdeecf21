/*
 * Re-creates pending notification alarms after the device boots, since AlarmManager alarms do not
 * survive a reboot. It reads every EventNotification whose time is still in the future from the
 * app's SQLite database. It then schedules one broadcast to NotifyReceiver per row, carrying the
 * title, message and id.
 */
using System;
using System.Collections.ObjectModel;
using System.Linq;
using Android.App;
using Android.Content;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using OrganizeIt.DataModel;
using System.IO;

namespace OrganizeIt.Droid
{
    [BroadcastReceiver]
	[IntentFilter(new string[]{"android.intent.action.BOOT_COMPLETED"})]
    public class RestartReceiver : BroadcastReceiver
    {
        public override void OnReceive(Context context, Intent intent)
        {
            string action = intent.Action;
            if (action != null && action == "android.intent.action.BOOT_COMPLETED")
            {
                context.ApplicationContext.StartService(new Intent(context, typeof(NotifyReceiver)));

                string dbPath = Path.Combine(System.Environment.GetFolderPath(System.Environment.SpecialFolder.Personal), "OrganizeIt.db3");
                AlarmManager alarmManager = (AlarmManager)context.GetSystemService(Context.AlarmService);
                DataAccessLayer dal = new DataAccessLayer(dbPath, new SQLite.Net.Platform.XamarinAndroid.SQLitePlatformAndroid());
                var notifications =
                    new ObservableCollection<EventNotification>(
                        dal.db.Table<EventNotification>()
                            .Where(c => c.NotificationTime > DateTime.Now));


                foreach (var ev in notifications)
                {
                    var intentAlarm = new Intent(context, typeof(NotifyReceiver));
                    intentAlarm.PutExtra("title", ev.Title);
                    intentAlarm.PutExtra("message", ev.Message);
                    intentAlarm.PutExtra("notificationId", ev.Id);

                    // Using the notification id as the request code gives each row its own
                    // PendingIntent, and UpdateCurrent refreshes the extras when that id is
                    // scheduled again.
                    var pendingIntent = PendingIntent.GetBroadcast(context, ev.Id, intentAlarm, PendingIntentFlags.UpdateCurrent);

                    // The alarm uses the elapsed-realtime clock, so the wall-clock time is turned
                    // into an offset: a notification 90 seconds away gives a delay of 90000 ms,
                    // which is added to ElapsedRealtime().
                    long delay = (long)(ev.NotificationTime - DateTime.Now).TotalMilliseconds;

                    alarmManager.Set(AlarmType.ElapsedRealtime, SystemClock.ElapsedRealtime() + delay, pendingIntent);
                }
            }
        }
    }
}
