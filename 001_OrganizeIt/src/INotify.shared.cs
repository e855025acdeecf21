/*
 * Contract for scheduling a notification at a time and deleting it by id.
 */
using System;

namespace OrganizeIt
{
	public interface INotify{
	void Notify (int notificationId, string title, string message, DateTime datetime);
		void Delete (int notificationId, string title, string message);
	}
}
