/*
 * Row of the Event table holding type, notification and recurrence ids, start, finish,
 * notification and repetition times, plus title, note and pattern text. The constructor starts all
 * three strings as empty.
 */
using System;

using SQLite.Net;
using SQLite.Net.Attributes;

using Xamarin.Forms;

namespace OrganizeIt.DataModel
{
	[TableAttribute("Event")]
	public class Event : BaseTable
	{
		public Event()
		{
			EventTitle = "";
			EventNote = "";
			RepititionPattern = "";
		}

		public int EventTypeId { get; set;}
		public int Notification { get; set;}
		public int ReoccurenceId { get; set;}

		public DateTime EventDateTime {get;set;}
		public DateTime FinishDateTime {get;set;}
		public DateTime NotificationTime {get;set;}

		public DateTime RepititionDate {get;set;}
		public string EventTitle {get;set;}
		public string EventNote {get;set;}

		public string RepititionPattern {get;set;}

	}
}
