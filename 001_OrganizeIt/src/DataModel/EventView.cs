/*
 * Row shape for the EventView table: event id, type id, times, title and note, plus Color. It
 * declares its own Id and does not inherit BaseTable.
 */
using System;
using SQLite.Net;
using SQLite.Net.Attributes;

namespace OrganizeIt.DataModel
{
	[TableAttribute("EventView")]
	public class EventView
	{

		public int Id { get; set; }

		public int EventTypeId { get; set;}

		public DateTime EventDateTime {get;set;}
		public DateTime FinishDateTime {get;set;}

		public string EventTitle {get;set;}
		public string EventNote {get;set;}

		public string Color {get; set;}
	}
}
