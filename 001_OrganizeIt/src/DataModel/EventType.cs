/*
 * EventType table row with a description, a detail, a six-character color string and a selection
 * flag. Each setter stores the value, then calls OnPropertyChanged with the property's name.
 */
using SQLite.Net;
using SQLite.Net.Attributes;

using Xamarin.Forms;


namespace OrganizeIt.DataModel
{
	[TableAttribute("EventType")]
	public class EventType : BaseTable
	{
		bool _isSelected;

		string _Description;
		string _Detail;

		string _Color;

		public EventType()
		{
			// New types get this color, but the Default row seeded in DataAccessLayer sets its
			// own.
			_Color = "6C6C6C";
			
			_Description = "";
			_Detail = "";
			_isSelected = false;
		}

		public string Description {get{return _Description;} set{_Description = value; OnPropertyChanged("Description");}}

		public string Detail {get{return _Detail;} set{_Detail = value; OnPropertyChanged("Detail");}}

		public string Color {get{return _Color;} set{_Color = value; OnPropertyChanged("Color");}}

		public bool isSelected{get{return _isSelected;} set{_isSelected = value; OnPropertyChanged("isSelected");}}

	}
}
