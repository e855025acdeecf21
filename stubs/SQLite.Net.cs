// Stand-in for SQLite.Net-PCL and its Xamarin.Android platform, which NuGet does not serve. It
// hands every call on to sqlite-net-pcl. Date-times are stored as ISO text, so SQLite's DateTime()
// reads them. sqlite-net only sees its own attributes, so each type is mapped from SQLite.Net's
// PrimaryKey and AutoIncrement before sqlite-net first uses it; the tables keep their class names,
// which are the names their Table attributes give.
using System;
using System.Linq;

namespace SQLite.Net
{
	public class SQLiteConnection : global::SQLite.SQLiteConnection
	{
		public SQLiteConnection(Interop.ISQLitePlatform platform, string databasePath)
			: base(databasePath, false)
		{
			string stubs = typeof(SQLiteConnection).Assembly.GetName().Name;
			var tables = AppDomain.CurrentDomain.GetAssemblies()
				.Where(a => a.GetReferencedAssemblies().Any(n => n.Name == stubs))
				.SelectMany(a => a.GetTypes())
				.Where(t => t.IsDefined(typeof(Attributes.TableAttribute), false));
			foreach (var table in tables)
				Map(table);
		}

		/// <summary>
		/// sqlite-net keeps the first mapping of a type, so this one, made from SQLite.Net's
		/// attributes, is the one its later calls use.
		/// </summary>
		void Map(Type type)
		{
			var createFlags = global::SQLite.CreateFlags.None;
			var key = type.GetProperties().FirstOrDefault(p => p.IsDefined(typeof(Attributes.PrimaryKeyAttribute), true));
			// sqlite-net's implicit key is the property named Id.
			if (key != null && key.Name == "Id")
				createFlags |= global::SQLite.CreateFlags.ImplicitPK;
			if (key != null && key.IsDefined(typeof(Attributes.AutoIncrementAttribute), true))
				createFlags |= global::SQLite.CreateFlags.AutoIncPK;
			GetMapping(type, createFlags);
		}
	}
}

namespace SQLite.Net.Attributes
{
	[AttributeUsage(AttributeTargets.Class)]
	public class TableAttribute : Attribute
	{
		public TableAttribute(string name)
		{
			Name = name;
		}

		public string Name { get; set; }
	}

	[AttributeUsage(AttributeTargets.Property)]
	public class PrimaryKeyAttribute : Attribute
	{
	}

	[AttributeUsage(AttributeTargets.Property)]
	public class AutoIncrementAttribute : Attribute
	{
	}
}

namespace SQLite.Net.Interop
{
	public interface ISQLitePlatform
	{
	}
}

namespace SQLite.Net.Platform.XamarinAndroid
{
	public class SQLitePlatformAndroid : Interop.ISQLitePlatform
	{
	}

	public partial class Resource
	{
		public partial class String
		{
			public static int ApplicationName;
			public static int Hello;
		}
	}
}
