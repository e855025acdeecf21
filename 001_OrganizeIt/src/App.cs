/*
 * Builds the app's shared state from an Autofac container: it resolves the iConnStr connection
 * string, the SQLite platform and the device, then opens the database and sizes popups. The
 * database and size values sit in static fields that other code reads through static properties,
 * so each new App overwrites them. DataAccess stays null until setDatabaseConnection has run.
 * OnStart then sets the main navigation page.
 */
using Xamarin.Forms;
using SQLite.Net;

using Autofac;

using XLabs.Platform.Device;

using OrganizeIt.View;
using OrganizeIt.DataModel;

namespace OrganizeIt
{
	public class App : Application
	{
		private static DataAccessLayer database;
        
		private static double _popupWidth;
		private static double _popupHeight;
		
		private static double _screenWidth;
		private static double _screenHeight;
        
		public App(IContainer container)
		{
			var db = container.Resolve<iConnStr>();
            var platform = container.Resolve<SQLite.Net.Interop.ISQLitePlatform>();

            var device = container.Resolve<IDevice>();

			string conn = db.strConn;

			setDatabaseConnection(conn, platform);
			setDimensions(device);
		}


		/// <summary>
		/// Tables are created and the default EventType seeded before the layer is stored, so
		/// DataAccess is published only after setup; if setup throws, the previous value stays.
		/// </summary>
		public static void setDatabaseConnection(string strConn, SQLite.Net.Interop.ISQLitePlatform platform)
		{
			DataAccessLayer DAL = new DataAccessLayer(strConn, platform);
			DAL.CreateAllTables();

			database = DAL;
		}

		public static DataAccessLayer DataAccess
		{
			get { return database; }
		}

		public static double popupWidth {get {return _popupWidth;} set{_popupWidth = value;}}
		public static double popupHeight {get {return _popupHeight;} set{_popupHeight = value;}}

		public static double screenHeight {get {return _screenHeight;} set{_screenHeight = value;}}
		public static double screenWidth {get {return _screenWidth;} set{_screenWidth = value;}}

		private void setDimensions(IDevice dev)
		{
			// The display's size in inches goes through the device's WidthRequestInInches and
			// HeightRequestInInches to get the stored screen size.
			screenWidth = dev.WidthRequestInInches(dev.Display.ScreenWidthInches());
			screenHeight = dev.HeightRequestInInches(dev.Display.ScreenHeightInches());


			// Tablets get a fixed 350 x 500 popup. Phones scale to the screen: a 360 x 640 screen
			// gives 342 x 448.
			if (Device.Idiom == TargetIdiom.Tablet)
			{
				popupWidth = 350;
				popupHeight = 500;
			}
			else
			{
				// Phone..
				popupWidth = screenWidth * 0.95;
				popupHeight = screenHeight * 0.7;
			
			}
		
		}
		
		protected override void OnStart()
		{
            MainPage = new MasterNavigationPage();
		}

		protected override void OnSleep()
		{
		}

		protected override void OnResume()
		{
		}
	}
}
