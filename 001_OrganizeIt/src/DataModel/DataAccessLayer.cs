/*
 * Holds a lazily opened SQLiteConnection for a path or connection string. The db property opens
 * the connection on first use and reuses it afterwards. CreateAllTables creates tables for the
 * four entity types and seeds a default EventType. wipeDB drops those tables without recreating
 * them. Changing dbConn after the connection is open does not reopen it.
 */
using System;
using System.Linq;

using SQLite.Net;
using SQLite.Net.Attributes;

using Xamarin.Forms;

namespace OrganizeIt.DataModel
{
	public class DataAccessLayer
	{
		SQLiteConnection _db;
        private readonly SQLite.Net.Interop.ISQLitePlatform _platform;
        
		private string _dbConn = "";

		public DataAccessLayer(string dbConnStr, SQLite.Net.Interop.ISQLitePlatform platform)
		{
			_dbConn = dbConnStr;
            _platform = platform;
		}

		public string dbConn
		{
			set{_dbConn = value;}
			get{return _dbConn;}
		}

		/// <summary>
		/// Returns true on both paths; the existing connection is kept rather than replaced.
		/// </summary>
		private bool OpenDatabase()
		{

			if(_db != null)
			{
				return true;
			}

			_db = new SQLiteConnection(_platform,_dbConn);
			return true;
		}

		public SQLiteConnection db
		{
			get{ OpenDatabase(); return _db; }
		}

		public bool CreateAllTables()
		{
			OpenDatabase();

			db.CreateTable<EventType>();
			db.CreateTable<Event>();
			db.CreateTable<EventReoccurence>();
			db.CreateTable<EventNotification>();

			loadDefaults();

			return true;
		}

		public void wipeDB()
		{
			db.DropTable<EventType>();
			db.DropTable<Event>();
			db.DropTable<EventReoccurence>();
			db.DropTable<EventNotification>();
		}

		private void loadDefaults()
		{
			// Seeding only when the table is empty means repeated CreateAllTables calls never add
			// a second Default row.
			int count = db.Table<EventType>().Count();
			if(count == 0)
			{
				EventType type = new EventType();
					type.Description = "Default";
					type.Detail = "Generic event";
					type.isSelected = false;
					type.Color = "9fe3ff";

				db.Insert(type);
			}
		}

	}
}
