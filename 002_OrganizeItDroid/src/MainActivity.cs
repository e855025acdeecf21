/*
 * Builds an Autofac container at startup and hands it to the shared Forms app. The container holds
 * a database-path provider, the Android SQLite platform and the current device. Forms is then
 * initialised and the app loaded. The nested provider supplies the database file path.
 */
using System;

using Android.App;
using Android.Content.PM;
using Android.OS;

using Xamarin.Forms;
using Xamarin.Forms.Platform.Android;

using Autofac;
using XLabs.Platform.Device;
using SQLite.Net.Interop;
using SQLite.Net.Platform.XamarinAndroid;

using System.IO;

using OrganizeIt;

namespace OrganizeIt.Droid
{
    [Activity(
        Label = "OrganizeIt", Icon = "@drawable/icon",
        Theme = "@android:style/Theme.Holo.Light",
        ConfigurationChanges = ConfigChanges.ScreenSize,
        ScreenOrientation = ScreenOrientation.Portrait
    )]
    public class MainActivity : FormsApplicationActivity
    {
        protected override void OnCreate(Bundle bundle)
        {
            base.OnCreate(bundle);

            ContainerBuilder builder = new ContainerBuilder();
            // Registered both as the default iConnStr and under the key "db", so it resolves
            // either way. Each resolve builds a new instance with no path set.
            builder.Register(c => new dbConn())
                    .As<iConnStr>()
                    .Keyed<iConnStr>("db");

            builder.Register(c => new SQLitePlatformAndroid())
                    .As<ISQLitePlatform>();

            // The lambda reads the current device at each resolve rather than capturing it at
            // registration.
            builder.Register(c => AndroidDevice.CurrentDevice);

            var container = builder.Build();

            // Init runs after the container is built and before LoadApplication, which needs Forms
            // initialised.
            global::Xamarin.Forms.Forms.Init(this, bundle);
            LoadApplication(new App(container));
        }

        public class dbConn : iConnStr
        {
            private string _strConn;

            /// <summary>
            /// Database file path: the one set, else the app's documents folder joined with
            /// "OrganizeIt.db3".
            /// </summary>
            public string strConn
            {
                get
                {
                    return _strConn ?? Path.Combine(
                        Environment.GetFolderPath(Environment.SpecialFolder.MyDocuments),
                        "OrganizeIt.db3"
                    );
                }
                set
                {
                    // Setting null brings back the documents-folder default on the next read.
                    _strConn = value;
                }
            }
        }
    }
}
