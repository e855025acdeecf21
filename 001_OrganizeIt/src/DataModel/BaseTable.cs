using System.ComponentModel;

using SQLite.Net.Attributes;

namespace OrganizeIt.DataModel
{
	/// <summary>
	/// Base of every stored row: the auto-increment Id, and change notices for bound rows.
	/// </summary>
	public class BaseTable : INotifyPropertyChanged
	{
		[PrimaryKey, AutoIncrement]
		public int Id { get; set; }

		public event PropertyChangedEventHandler PropertyChanged;

		protected void OnPropertyChanged(string propertyName)
		{
			var handler = PropertyChanged;
			if (handler != null)
				handler(this, new PropertyChangedEventArgs(propertyName));
		}
	}
}
