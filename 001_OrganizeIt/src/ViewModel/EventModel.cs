using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using System.Windows.Input;
using Xamarin.Forms;


namespace OrganizeIt.ViewModel
{
    /// <summary>
    /// View model for creating or editing one dated event. Both constructors funnel into init, the
    /// commands below change its bound properties, and saving or deleting writes through
    /// App.DataAccess.db, then sends an "updateEvents" message and pops the current page.
    /// </summary>
    public class EventModel : BaseModel
    {
        private DataModel.Event _activeEvent;
        private DataModel.EventType _activeEventType;
        private DateTime _repititionDate;
        private ObservableCollection<DataModel.EventType> _eventTypes;
        private TimeSpan _eventTime, _endTime;
        private string _notifySelected;
        /// <summary>
        /// Weekday numbers as strings, "0" for Sunday through "6" for Saturday as DayOfWeek gives
        /// them, kept in the order they were tapped. onDaySelected joins them into
        /// repititionPattern. The list is created in init, so it is null until init runs.
        /// </summary>
        List<string> reoccurDays;
        private Color _eventTypeColor;
        private bool _showTypes, _repititionEnabled;
        /// <summary>
        /// Comma-separated weekday digits such as "1,3". Saving tests each day by substring match,
        /// which works because every entry is a single digit.
        /// </summary>
        private string _repititionPattern;
        /// <summary>
        /// The shown code always sets each edit flag together with its no-edit partner, giving the
        /// two opposite values.
        /// </summary>
        private bool _editTitle, _editNote, _noEditTitle, _noEditNote;

        /// <summary>
        /// Builds a new list on each read. An option's position is what gets stored in
        /// Event.Notification and used to index notifyTimes, so the entries must stay in step with
        /// that list.
        /// </summary>
        public List<string> notifyOptions
        {
            get
            {
                List<string> _n = new List<string>();
                _n.Add("No Notification");
                _n.Add("Notify");
                _n.Add("5 Minutes Before");
                _n.Add("15 Minutes Before");
                _n.Add("30 Minutes Before");
                _n.Add("1 Hours Before");

                return _n;
            }
        }


        /// <summary>
        /// Minutes before the start for each notifyOptions position. Indexes 0 and 1 are both 0, so
        /// "Notify" fires at the start time itself; index 3 gives 15 minutes.
        /// </summary>
        private List<int> notifyTimes
        {
            get
            {
                List<int> _n = new List<int>();
                _n.Add(0);
                _n.Add(0);
                _n.Add(5);
                _n.Add(15);
                _n.Add(30);
                _n.Add(60);
                return _n;
            }
        }

        public DataModel.Event activeEvent
        {
            get { return _activeEvent; }
            set { SetProperty<DataModel.Event>(ref _activeEvent, value, "activeEvent"); }
        }

        public DataModel.EventType activeEventType
        {
            get { return _activeEventType; }
            set { SetProperty<DataModel.EventType>(ref _activeEventType, value, "activeEventType"); }
        }

        public ObservableCollection<DataModel.EventType> eventTypes
        {
            get { return _eventTypes; }
            set { SetProperty<ObservableCollection<DataModel.EventType>>(ref _eventTypes, value, "eventTypes"); }
        }

        public TimeSpan eventTime
        {
            get { return _eventTime; }
            set { SetProperty<TimeSpan>(ref _eventTime, value, "eventTime"); }
        }

        public TimeSpan endTime
        {
            get { return _endTime; }
            set { SetProperty<TimeSpan>(ref _endTime, value, "endTime"); }
        }

        public string notifySelected
        {
            get { return _notifySelected; }
            set { SetProperty<string>(ref _notifySelected, value, "notifySelected"); }
        }

        public Color eventTypeColor
        {
            get { return _eventTypeColor; }
            set { SetProperty<Color>(ref _eventTypeColor, value, "eventTypeColor"); }
        }

        public bool showTypes
        {
            get { return _showTypes; }
            set { SetProperty<bool>(ref _showTypes, value, "showTypes"); }
        }

        public DateTime repititionDate
        {
            get { return _repititionDate; }
            set { SetProperty<DateTime>(ref _repititionDate, value, "repititionDate"); }
        }

        public bool repititionEnabled
        {
            get { return _repititionEnabled; }
            set { SetProperty<bool>(ref _repititionEnabled, value, "repititionEnabled"); }
        }

        public string repititionPattern
        {
            get { return _repititionPattern; }
            set { SetProperty<string>(ref _repititionPattern, value, "repititionPattern"); }
        }

        public bool editTitle
        {
            get { return _editTitle; }
            set { SetProperty<bool>(ref _editTitle, value, "editTitle"); }
        }

        public bool editNote
        {
            get { return _editNote; }
            set { SetProperty<bool>(ref _editNote, value, "editNote"); }
        }

        public bool noEditTitle
        {
            get { return _noEditTitle; }
            set { SetProperty<bool>(ref _noEditTitle, value, "noEditTitle"); }
        }

        public bool noEditNote
        {
            get { return _noEditNote; }
            set { SetProperty<bool>(ref _noEditNote, value, "noEditNote"); }
        }

        #region Constructor
        public EventModel(DateTime eventDateTime)
        {
            // A new event ends one hour after the given moment, and its RepititionDate starts at
            // that same moment.
            activeEvent = new DataModel.Event();
            activeEvent.EventDateTime = eventDateTime;
            activeEvent.FinishDateTime = eventDateTime.AddHours(1);
            activeEvent.RepititionDate = eventDateTime;
            notifySelected = notifyOptions[0];
            // Must be non-null before init runs, because init reads its Color. The first stored
            // type is used.
            activeEventType = App.DataAccess.db.Table<DataModel.EventType>().FirstOrDefault();
            repititionPattern = "";

            // A new event opens with editNote and editTitle false and the no-edit flags true. The
            // editing constructor sets the reverse.
            editNote = false;
            noEditNote = true;
            editTitle = false;
            noEditTitle = true;
            init();

        }

        public EventModel(DataModel.Event e)
        {
            activeEvent = e;
            // Loads the event's type by key. notifySelected is recovered from the stored option
            // index.
            activeEventType = App.DataAccess.db.Get<DataModel.EventType>(e.EventTypeId);
            notifySelected = notifyOptions[e.Notification];
            editNote = true;
            noEditNote = false;
            editTitle = true;
            noEditTitle = false;
            // init must come before the pattern is parsed, because it creates reoccurDays and
            // resets repititionEnabled to false, which the lines below then override. For example,
            // a stored "1,3" gives reoccurDays ["1","3"] and enables repetition.
            init();

            if (e.RepititionPattern != "")
            {
                reoccurDays.AddRange(e.RepititionPattern.Split(new[] { "," }, StringSplitOptions.None));
                repititionEnabled = true;
            }
        }


        private void init()
        {
            reoccurDays = new List<string>();
            // The times are held apart from the dates. onSaveEvent adds them back onto the event's
            // dates.
            eventTime = activeEvent.EventDateTime.TimeOfDay;
            endTime = activeEvent.FinishDateTime.TimeOfDay;
            repititionPattern = activeEvent.RepititionPattern;
            // A fresh copy of all stored types for the type list.
            eventTypes = new ObservableCollection<DataModel.EventType>(App.DataAccess.db.Table<DataModel.EventType>());
            eventTypeColor = Color.FromHex(activeEventType.Color);
            showTypes = false;
            repititionEnabled = false;
            
        }
        #endregion

        #region Commands
        /// <summary>
        /// Each read returns a new Command. Its int parameter is a weekday number passed to
        /// onDaySelected.
        /// </summary>
        public ICommand daySelected
        {
            get { return new Command<int>(onDaySelected); }
        }
        public ICommand typeTapped
        {
            get { return new Command(onTypeTapped); }
        }

        public ICommand editNoteTapped
        {
            get { return new Command(onEditNoteTapped); }
        }
        public ICommand editTitleTapped
        {
            get { return new Command(onEditTitleTapped); }
        }
        public ICommand eventTypeSelected
        {
            get { return new Command<DataModel.EventType>(onEventTypeSelected); }
        }
        public ICommand saveEvent
        {
            get { return new Command(onSaveEvent); }
        }
        public ICommand deleteEvent
        {
            get { return new Command(onDeleteEvent); }
        }
        #endregion
        #region onSaveEvent
        /// <summary>
        /// Writes the active event and, for a repeating event, one copy per matching weekday up to
        /// RepititionDate, and schedules reminders. It then sends subscribers a two-item array: new
        /// EventView entries, and Event rows read from storage (empty for a new event).
        /// </summary>
        async void onSaveEvent()
        {
            // notifySelected must be one of the notifyOptions strings. The index drives both the
            // reminder offset and whether any reminder is scheduled, which happens only above 0.
            int notifyIndex = notifyOptions.IndexOf(notifySelected);
            // Taken before the picked time is applied. The repeat loops step from this date, and
            // CopyActiveEvent keeps only its date part.
            DateTime dt = activeEvent.EventDateTime;
            ObservableCollection<DataModel.EventView> viewEvents = new ObservableCollection<DataModel.EventView>();
            ObservableCollection<DataModel.Event> reoccurEvents = new ObservableCollection<DataModel.Event>();

            DataModel.EventReoccurence er = new DataModel.EventReoccurence();

            DataModel.EventView ev = new DataModel.EventView();

            // Keeps each stored date but replaces its time of day with the picked one; a date at
            // 00:00 plus 09:30 gives 09:30 that day.
            activeEvent.EventDateTime = activeEvent.EventDateTime.Date.Add(eventTime);
            activeEvent.FinishDateTime = activeEvent.FinishDateTime.Date.Add(endTime);
            // The reminder falls the chosen minutes before the start.
            activeEvent.NotificationTime = activeEvent.EventDateTime.AddMinutes(-1 * notifyTimes[notifyIndex]);

            activeEvent.Notification = notifyOptions.IndexOf(notifySelected);
            activeEvent.EventTypeId = activeEventType.Id;
            activeEvent.RepititionPattern = repititionPattern;

            // A single view entry for the active event. The copies for repeats are cloned from it
            // in the loops.
            ev.Color = activeEventType.Color;
            ev.EventDateTime = activeEvent.EventDateTime;
            ev.EventNote = activeEvent.EventNote;
            ev.EventTitle = activeEvent.EventTitle;
            ev.FinishDateTime = activeEvent.FinishDateTime;
            ev.EventTypeId = activeEventType.Id;

            // Id 0 marks an event not yet stored.
            if (activeEvent.Id == 0)
            {
                // The reoccurrence row is inserted only to get an id that links the event and
                // every copy. The code relies on Insert filling er.Id and activeEvent.Id, which
                // are read right after.
                App.DataAccess.db.Insert(er);
                activeEvent.ReoccurenceId = er.Id;
                App.DataAccess.db.Insert(activeEvent);
                ev.Id = activeEvent.Id;
                viewEvents.Add(ev);
                if (notifyIndex > 0)
                    addNotification(activeEvent.Id, activeEvent.EventDateTime, notifyIndex);

                // Steps one day at a time, starting the day after the start, while dt is earlier
                // than RepititionDate. For example, a start on Sunday with pattern "1,3" and
                // RepititionDate the following Sunday gives copies on Monday and Wednesday.
                do
                {
                    dt = dt.AddDays(1);
                    // Casting DayOfWeek gives 0 for Sunday to 6 for Saturday, matching the digits
                    // stored by onDaySelected.
                    if (repititionPattern.Contains(((int)dt.DayOfWeek).ToString()))
                    {
                        DataModel.Event newEvent = CopyActiveEvent(dt);
                        App.DataAccess.db.Insert(newEvent);
                        DataModel.EventView nev = CopyEventView(ev);
                        nev.EventDateTime = newEvent.EventDateTime;
                        nev.FinishDateTime = newEvent.FinishDateTime;
                        nev.Id = newEvent.Id;
                        viewEvents.Add(nev);
                        if (notifyIndex > 0)
                            addNotification(newEvent.Id, newEvent.EventDateTime, notifyIndex);
                    }
                }
                while (dt < activeEvent.RepititionDate);
            }
            else
            {
                // Later occurrences of the same series, found by their shared ReoccurenceId and a
                // start after the edited event's new start.
                reoccurEvents = new ObservableCollection<DataModel.Event>(App.DataAccess.db.Table<DataModel.Event>()
                                                                .Where(c => c.ReoccurenceId == activeEvent.ReoccurenceId &
                                                                            c.EventDateTime > this.activeEvent.EventDateTime));
                if (reoccurEvents.Count > 0)
                {
                    // The prompt only appears when later occurrences exist. Answering No leaves
                    // them as they were.
                    bool msgResponse = await _currentPage.DisplayAlert("Alert", "Event reoccurs.\nUpdate all future events?" , "Yes", "No");
                    if (msgResponse)
                    {
                        // New copies are built from the edited event first. Only after that are
                        // the old later occurrences removed, with their reminders and reminder rows.
                        do
                        {
                            dt = dt.AddDays(1);
                            if (repititionPattern.Contains(((int)dt.DayOfWeek).ToString()))
                            {
                                DataModel.Event newEvent = CopyActiveEvent(dt.Date);
                                App.DataAccess.db.Insert(newEvent);
                                DataModel.EventView nev = CopyEventView(ev);
                                nev.EventDateTime = newEvent.EventDateTime;
                                nev.FinishDateTime = newEvent.FinishDateTime;
                                nev.Id = newEvent.Id;
                                viewEvents.Add(nev);
                                if (notifyIndex > 0)
                                    addNotification(newEvent.Id, newEvent.EventDateTime, notifyIndex);
                            }
                        }
                        while (dt < activeEvent.RepititionDate);

                        // deleteNotification looks up the reminder row to cancel it, so it has to
                        // run before that row is deleted.
                        foreach (DataModel.Event e in reoccurEvents)
                        {

                            App.DataAccess.db.Delete(e);
                            if (e.Notification > 0)
                            {
                                deleteNotification(e.Id);
                                DataModel.EventNotification rN = App.DataAccess.db.Table<DataModel.EventNotification>().FirstOrDefault(c => c.EventId == e.Id);
                                if (rN != null)
                                    App.DataAccess.db.Delete(rN);
                            }

                        }
                    }
                }
                // The edited event itself is updated in place, not recreated.
                ev.Id = activeEvent.Id;
                viewEvents.Add(ev);

                // Read before Update, so subscribers get the old stored times of the edited event.
                reoccurEvents.Add(App.DataAccess.db.Get<DataModel.Event>(activeEvent.Id));

                App.DataAccess.db.Update(activeEvent);
                // Any existing reminder is cancelled on the device and its row removed before a
                // fresh one is scheduled, if one is chosen. This avoids two reminders for one event.
                DataModel.EventNotification n = App.DataAccess.db.Table<DataModel.EventNotification>().FirstOrDefault(c => c.EventId == this.activeEvent.Id);
                if (n != null)
                {
                    deleteNotification(activeEvent.Id);
                    App.DataAccess.db.Delete(n);
                }

                if (notifyIndex > 0)
                    addNotification(activeEvent.Id, activeEvent.EventDateTime, notifyIndex);
            }
            // Index 0 holds EventView entries to show and index 1 holds Event rows read from
            // storage. "updateEvents" subscribers receive both.
            object[] objs = new object[2];
            objs[0] = viewEvents;
            objs[1] = reoccurEvents;
            MessagingCenter.Send<EventModel, object[]>(this, "updateEvents", objs);
            _currentPage.Navigation.PopAsync();
        }

        /// <summary>
        /// Inserts the reminder row first so that its Id exists, then hands that Id, with title,
        /// message and time, to the platform's INotify service. For example, index 3 with a type
        /// described as Meeting gives the title "Meeting in 15 minutes ".
        /// </summary>
        void addNotification(int EventId, DateTime eventDate, int index)
        {
            DataModel.EventNotification n = new DataModel.EventNotification();
            n.EventId = EventId;
            n.NotificationTime = eventDate.AddMinutes(-1 * notifyTimes[index]);
            n.Title = activeEventType.Description + " in " + notifyTimes[index] + " minutes ";
            n.Message = activeEvent.EventTitle;
            App.DataAccess.db.Insert(n);
            INotify nObj = DependencyService.Get<INotify>();
            nObj.Notify(n.Id, n.Title, n.Message, n.NotificationTime);
        }

        /// <summary>
        /// Cancels a scheduled reminder using the values kept in its row. The row itself stays, so
        /// callers delete it afterwards; if there is no row, nothing is cancelled.
        /// </summary>
        void deleteNotification(int eventId)
        {
            DataModel.EventNotification n = App.DataAccess.db.Table<DataModel.EventNotification>().Where(c => c.EventId == eventId).FirstOrDefault();

            if (n != null)
            {
                INotify obj = DependencyService.Get<INotify>();
                obj.Delete(n.Id, n.Title, n.Message);
            }
        }

        /// <summary>
        /// Builds an unsaved copy on newDate's date at the active event's time of day, keeping its
        /// length and its reminder offset. For example, 09:00 to 10:30 with a 15-minute reminder,
        /// copied to a Wednesday, gives 09:00 to 10:30 with the reminder at 08:45 on that
        /// Wednesday.
        /// </summary>
        DataModel.Event CopyActiveEvent(DateTime newDate)
        {
            DataModel.Event copyEvent = new DataModel.Event();
            copyEvent.EventNote = activeEvent.EventNote;
            copyEvent.EventTitle = activeEvent.EventTitle;
            copyEvent.EventTypeId = activeEventType.Id;
            copyEvent.Notification = activeEvent.Notification;
            copyEvent.ReoccurenceId = activeEvent.ReoccurenceId;
            copyEvent.RepititionDate = activeEvent.RepititionDate;
            copyEvent.RepititionPattern = activeEvent.RepititionPattern;
            copyEvent.EventDateTime = newDate.Date.Add(activeEvent.EventDateTime.TimeOfDay);
            copyEvent.FinishDateTime = copyEvent.EventDateTime.Add(activeEvent.FinishDateTime - activeEvent.EventDateTime);
            copyEvent.NotificationTime = copyEvent.EventDateTime.Add(activeEvent.NotificationTime - activeEvent.EventDateTime);
            return copyEvent;
        }


        /// <summary>
        /// Copies only the fields shared by every occurrence. Callers fill in the times and the Id.
        /// </summary>
        DataModel.EventView CopyEventView(DataModel.EventView view)
        {
            DataModel.EventView newView = new DataModel.EventView();
            newView.Color =    view.Color;
            newView.EventNote =    view.EventNote;
            newView.EventTitle =    view.EventTitle;
            newView.EventTypeId =    view.EventTypeId;
            return newView;
        }

        #endregion
        #region onDeleteEvent

        /// <summary>
        /// Removes the active event and, if the user agrees, every later occurrence of its series.
        /// It then sends subscribers an empty view list together with the removed rows.
        /// </summary>
        async void onDeleteEvent()
        {
            ObservableCollection<DataModel.Event> reoccurEvents = new ObservableCollection<DataModel.Event>();
            deleteNotification(activeEvent.Id);
            // The stored version, since the date pickers have cut the times off activeEvent, so
            // subscribers find the hours it was drawn in.
            reoccurEvents.Add(App.DataAccess.db.Get<DataModel.Event>(activeEvent.Id));

            // Only events with a repeat pattern prompt the user; a single event is removed without
            // asking.
            if (activeEvent.RepititionPattern != "")
            {
                bool response = await _currentPage.DisplayAlert("Alert", "Event is reoccuring.  Delete all future events as well?", "Yes", "No");
                if (response)
                {

                    ObservableCollection<DataModel.Event> futureEvents = new ObservableCollection<DataModel.Event>(App.DataAccess.db.Table<DataModel.Event>()
                                                                            .Where(c => c.ReoccurenceId == activeEvent.ReoccurenceId &
                                                                                        c.EventDateTime > this.activeEvent.EventDateTime));
                    foreach (DataModel.Event e in futureEvents)
                    {
                        reoccurEvents.Add(e);
                    }
                }
            }
            // Each removed row first loses its reminder on the device if it had one, then its
            // event row and its reminder row are deleted.
            foreach (DataModel.Event e in reoccurEvents)
            {
                if (e.Notification > 0)
                    deleteNotification(e.Id);
                App.DataAccess.db.Delete(e);
                // Its reminder row goes too, or a reboot would schedule it again.
                App.DataAccess.db.Table<DataModel.EventNotification>().Delete(c => c.EventId == e.Id);
            }


            object[] args = new object[2];
            args[0] = new ObservableCollection<DataModel.EventView>();
            args[1] = reoccurEvents;

            MessagingCenter.Send<EventModel, object[]>(this, "updateEvents", args);
            _currentPage.Navigation.PopAsync();
            
        }

        #endregion

        #region events
        /// <summary>
        /// Toggles a weekday: with reoccurDays ["1"], tapping 3 gives "1,3", and tapping 1 after
        /// that gives "3". Repetition is enabled exactly while at least one day is chosen, and an
        /// empty list joins to "".
        /// </summary>
        void onDaySelected(int day)
        {
            string dayString = day.ToString();
            if (reoccurDays.Contains(dayString))
            {
                reoccurDays.Remove(dayString);
            }
            else
            {
                reoccurDays.Add(dayString);

            }

            if (reoccurDays.Count > 0)
            {
                repititionEnabled = true;
            }
            else
            {
                repititionEnabled = false;
            }
            repititionPattern = string.Join(",", reoccurDays.ToArray());
        }

        /// <summary>
        /// Opens the type list; onEventTypeSelected closes it.
        /// </summary>
        void onTypeTapped()
        {
            showTypes = true;
        }

        /// <summary>
        /// Switches the note out of edit mode by setting both flags of the pair.
        /// </summary>
        void onEditNoteTapped()
        {
            editNote = false;
            noEditNote = true;
        }

        void onEditTitleTapped()
        {
            editTitle = false;
            noEditTitle = true;
        }

        /// <summary>
        /// Keeps eventTypeColor in step with the chosen type and hides the list again.
        /// </summary>
        void onEventTypeSelected(DataModel.EventType et)
        {
            activeEventType = et;
            eventTypeColor = Color.FromHex(et.Color);
            showTypes = false;
        }
        #endregion

    }
}
