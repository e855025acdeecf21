/*
 * Backs the side menu of event types. It loads the types from the database, puts an in-memory
 * "All" row at index 0 (recognized by Id 0), and tracks which types are selected. Selection is
 * stored in each type's isSelected column, so loadEventTypes can rebuild it from the table.
 * arrayTypes gives the ids the calendar should show. editColor and deleteColor are set to 1 or .50
 * to shade the edit and delete items. Setting isPresented to false closes the menu before a page
 * is pushed.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows.Input;
using OrganizeIt.DataModel;
using Xamarin.Forms;
using OrganizeIt.View;

namespace OrganizeIt.ViewModel
{
    public class NavigationModel: BaseModel
    {
        ObservableCollection<EventType> _eventTypes;
        /// <summary>
        /// Holds the chosen real types, never the "All" row. Its count drives the shading and
        /// decides whether delete and edit act.
        /// </summary>
        ObservableCollection<EventType> _selectedEvents;
        bool _editEnabled;
        bool _deleteEnabled;
        /// <summary>
        /// Ids the calendar filters by. When nothing is selected it holds every stored type's id.
        /// </summary>
        int[] _arrayTypes;
        double _deleteColor;
        double _editColor;
        bool _isPresented;

        public NavigationModel()
        {
            loadEventTypes();
        }

        /***************************************************************
         * 
         *      PROPERTIES
         * 
         * *************************************************************/
        public ObservableCollection<EventType> eventTypes
        {
            get { return _eventTypes; }
            set { SetProperty(ref _eventTypes, value); }
        }

        public bool editEnabled
        {
            get { return _editEnabled; }
            set { SetProperty(ref _editEnabled, value); }
        }

        public bool deleteEnabled
        {
            get { return _deleteEnabled; }
            set { SetProperty(ref _deleteEnabled, value); }
        }

        public int[] arrayTypes
        { get { return _arrayTypes; } }

        public bool isPresented
        {
            get { return _isPresented; }
            set { SetProperty(ref _isPresented, value); }
        }

        public double editColor
        {
            get { return _editColor; }
            set { SetProperty(ref _editColor, value); }
        }

        public double deleteColor
        {
            get { return _deleteColor; }
            set { SetProperty(ref _deleteColor, value); }
        }

        /***************************************************************
         * 
         *      METHODS
         * 
         * *************************************************************/
        public void loadEventTypes()
        {
            deleteColor = 1;
            editColor = 1;
            deleteEnabled = true;
            eventTypes = new ObservableCollection<EventType>(App.DataAccess.db.Table<EventType>());
            _selectedEvents = new ObservableCollection<EventType>(from c in eventTypes where c.isSelected == true select c);
            _arrayTypes = (from c in _selectedEvents select c.Id).ToArray();

            // insert all events at the top
            EventType insert = new EventType();
            insert.Description = "All";
            insert.Detail = "All Scheduled Events";
            insert.Color = "#FFFFFF";

            // check to see if all events are selected
            if (_selectedEvents.Count == 0)
            {
                insert.isSelected = true;
                // The "All" row is not inserted yet, so only stored ids are collected here.
                _arrayTypes = (from c in _eventTypes select c.Id).ToArray();
                deleteColor = .50;
                editColor = .50;
                deleteEnabled = false;
            }
            else if (_selectedEvents.Count > 1)
            {
                editColor = .50;
            }

            // Inserted last, so the queries above never see it. It is only added to the list and
            // never written to the database.
            eventTypes.Insert(0, insert);
        }

        /// <summary>
        /// Each read returns a new Command wrapping the handler.
        /// </summary>
        public ICommand addEventType
        {
            get { return new Command(onAddEventType); }
        }

        private void onAddEventType()
        {
            isPresented = false;
            _currentPage.Navigation.PushAsync(new EventTypePage(new EventTypeModel()));
        }

        public ICommand deleteEventType
        {
            get { return new Command(onDeleteEventType); }
        }

        private async void onDeleteEventType()
        {
            // Only runs while delete is enabled, which holds while at least one real type is
            // selected.
            if (deleteEnabled == true)
            {
                // prevents all events type from being deleted
                if (App.DataAccess.db.Table<EventType>().Count() <= _selectedEvents.Count)
                {
                    await _currentPage.DisplayAlert("Error", "You must have at least one event type. Please create a new event type, then delete this one.", "Ok");
                }
                else
                { 
                    // Only Proceed returns true; Cancel leaves everything unchanged.
                    if (await _currentPage.DisplayAlert("Warning", "Delete " + _selectedEvents.Count + " event type? All associated events will be deleted?", "Proceed", "Cancel") == true)
                    {
                        foreach (EventType et in _selectedEvents)
                        {
                            // delete associated events
                            ObservableCollection<DataModel.Event> e = new ObservableCollection<DataModel.Event>(App.DataAccess.db.Table<DataModel.Event>().Where(c => c.EventTypeId == et.Id));

                            foreach (DataModel.Event c in e)
                            {
                                // Deleting the row leaves c in memory, so c.Id can still find its
                                // notifications below.
                                App.DataAccess.db.Delete(c);
                                // Its reminder is cancelled and its row deleted, or it would still fire.
                                foreach (EventNotification n in App.DataAccess.db.Table<EventNotification>().Where(r => r.EventId == c.Id).ToList())
                                {
                                    DependencyService.Get<INotify>().Delete(n.Id, n.Title, n.Message);
                                    App.DataAccess.db.Delete(n);
                                }
                            }

                            // delete from event types
                            eventTypes.Remove(et);
                            // Removed from the menu list as well as the table, so the menu updates
                            // without a reload.
                            App.DataAccess.db.Delete(et);
                        }

                        // This is cleared after the loop, because removing items while enumerating
                        // would throw. With none selected, "All" is shown again.
                        _selectedEvents.Clear();
                        // Selecting "All" recomputes arrayTypes from the remaining types, shades
                        // edit and delete, and disables delete.
                        onEventTypeSelected(eventTypes[0]);
                    }
                }
            }
        }

        public ICommand eventTypeSelected
        {
            get { return new Command<EventType>(onEventTypeSelected); }
        }

        /// <summary>
        /// Tapping "All" clears every other selection, while tapping a real type toggles it.
        /// Example: with {5} selected, tapping 5 empties the selection and falls back to "All".
        /// Tapping 7 instead gives {5, 7}, shades edit and sets arrayTypes to {5, 7}.
        /// </summary>
        private void onEventTypeSelected(EventType et)
        {
            // if select all is selected
            if (et.Id == 0)
            {
                et.isSelected = true;
                editColor = .50;
                deleteColor = .50;
                deleteEnabled = false;

                foreach (EventType _et in _selectedEvents)
                {
                    _et.isSelected = false;
                    // Persisted so the cleared selection survives the next loadEventTypes.
                    App.DataAccess.db.Update(_et);
                }

                _selectedEvents.Clear();
                // Leaves out the "All" row, which is in the list at this point.
                _arrayTypes = (from c in _eventTypes where c.Id != 0 select c.Id).ToArray();
            }
            else
            {
                deleteEnabled = true;

                if (et.isSelected == true)
                {
                    et.isSelected = false;
                    _selectedEvents.Remove(et);
                }
                else
                {
                    et.isSelected = true;
                    _selectedEvents.Add(et);
                }

                // remove all from being
                // selected since another
                // event is being selected
                eventTypes[0].isSelected = false;
                // Only the tapped type is written, because the "All" row exists only in memory.
                App.DataAccess.db.Update(et);

                // shade edit item if more than 1
                // is selected
                if (_selectedEvents.Count == 1)
                { editColor = 1; }
                else
                { editColor = .50; }

                // unshade delete item if at least 1
                // is selected
                if (_selectedEvents.Count > 0)
                { deleteColor = 1; }

                // if no events are selected
                // show all
                if (_selectedEvents.Count == 0)
                { onEventTypeSelected(eventTypes[0]); return; }


                // Reached only with one or more selected types.
                _arrayTypes = (from c in _selectedEvents select c.Id).ToArray();
            }
        }


        public ICommand editEventType
        {
            get { return new Command(onEditEventType); }
        }

        private void onEditEventType()
        {
            // Does nothing unless exactly one type is selected, matching when the edit item is
            // unshaded.
            if (_selectedEvents.Count == 1)
            {
                isPresented = false;
                _currentPage.Navigation.PushAsync(new EventTypePage(new EventTypeModel(_selectedEvents[0])));
            } 
        }

    }
}
