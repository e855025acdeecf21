/*
 * Row type for the EventReoccurence table, which adds no columns beyond BaseTable.
 */
using SQLite.Net;
using SQLite.Net.Attributes;

using Xamarin.Forms;

namespace OrganizeIt.DataModel
{
	[TableAttribute("EventReoccurence")]
	public class EventReoccurence : BaseTable
	{
		public EventReoccurence()
		{
			
		}

	}
}
