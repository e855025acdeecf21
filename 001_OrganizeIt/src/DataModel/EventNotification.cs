/*
 * Row of the EventNotification table that ties a title, message and notification time to an event
 * through EventId.
 */
using System;

using SQLite.Net;
using SQLite.Net.Attributes;


namespace OrganizeIt.DataModel
{
	[TableAttribute("EventNotification")]
	public class EventNotification : BaseTable
	{

		public int EventId { get; set; }

		public string Title { get; set; }
		public string Message { get; set; }

		public DateTime NotificationTime { get; set; }

		public EventNotification()
		{

		}

	}
}
