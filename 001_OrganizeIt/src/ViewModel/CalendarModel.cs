/*
 * Builds a multi-day hour grid of calendar events from three layers stacked in absLay: a
 * background of hour rows and day columns, the drawn event blocks, and transparent tap targets.
 * Events for the shown days are read from SQLite and bucketed into hour slots numbered day * 24 +
 * hour in orderedEvents. Each non-empty slot is drawn as one ExtendedAbsoluteLayout tagged with
 * its slot number. loadEvents rebuilds every slot, while updateEvents, driven by an "updateEvents"
 * message from EventModel, patches and redraws only the slots an added or removed event touches;
 * both hold slotsLock, so they never interleave. Commands bound from the view move the shown
 * range, pick a day in a pop-up month calendar, and open event, add and single-day pages.
 */
using OrganizeIt.DataModel;
using SQLite.Net;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Input;
using OrganizeIt.Controls;
using Xamarin.Forms;
using OrganizeIt.View;

namespace OrganizeIt.ViewModel
{
    /// <summary>
    /// Slot state, layers and _dayNumber are static, so each new model replaces what the previous
    /// one drew and reads the same arrays; once a phone model sets _dayNumber to 3, nothing shown
    /// sets it back.
    /// </summary>
    public class CalendarModel : BaseModel
    {
        /// <summary>
        /// Events returned by the latest generateEvents query, before they are split into slots.
        /// </summary>
        private ObservableCollection<EventView> events;

        /// <summary>
        /// One collection per hour slot across the shown days, indexed day * 24 + hour. An event
        /// spanning several hours sits in each slot it overlaps, and onGridTap hands a slot's
        /// collection out by reference.
        /// </summary>
        private static ObservableCollection<EventView>[] orderedEvents;

        private ObservableCollection<EventView> _selectedEvents;
        private DateTime _selectedDay;
        private DateTime _selectedTime;
        private bool _calendarVisible;
        private bool _showSelectedEvents;

        /// <summary>
        /// Background grid with its hour label column, built by slGrid only once across all models.
        /// </summary>
        private static StackLayout stackGrid;
        /// <summary>
        /// Layer holding one ExtendedAbsoluteLayout per non-empty slot; updateEvents finds a slot's
        /// drawing by its index property.
        /// </summary>
        private static AbsoluteLayout absEvents;
        private static AbsoluteLayout[] absAllEvents;

        /// <summary>
        /// Pixels per minute: an hour row is 60 * 2 = 120 px tall and is followed by a 1 px grid
        /// line, so rows repeat every 121 px.
        /// </summary>
        private static int _scaleFactor = 2;
        /// <summary>
        /// Number of day columns shown: 5, or 3 on phones.
        /// </summary>
        private static int _dayNumber = 5;
        /// <summary>
        /// Event type ids currently shown. When it is the same array instance as _allIds,
        /// generateEvents adds no type filter to its query, so reference identity, not content,
        /// marks the unfiltered state.
        /// </summary>
        private static int[] _ids;
        private static int[] _allIds;

        // Loads and updates rewrite the static slots and layouts, so they run one at a time; the
        // indicator stays up until the last load asked for has ended.
        private static readonly SemaphoreSlim slotsLock = new SemaphoreSlim(1);
        /// <summary>
        /// Incremented before a load waits on slotsLock and decremented after it releases the lock.
        /// </summary>
        private static int _loadsAsked;
        // The slots are static too, so only the model built last is subscribed to updates.
        private static readonly object updateSubscriber = new object();

        /// <summary>
        /// Holds the pop-up month calendar, hidden at start and toggled by the day header and by
        /// picking a day.
        /// </summary>
        public StackLayout stackCal;

        public CalendarModel()
        {
            if (Device.Idiom == TargetIdiom.Phone)
            {
                _dayNumber = 3;
            }
            selectedDay = DateTime.Today;
            showSelectedEvents = false;

            absLay = new AbsoluteLayout();

            absEvents = new AbsoluteLayout();
            events = new ObservableCollection<EventView>();
            var ctypes = new ObservableCollection<OrganizeIt.DataModel.EventType>(App.DataAccess.db.Table<OrganizeIt.DataModel.EventType>().Where(c => c.isSelected == true));
            var allTypes = new ObservableCollection<OrganizeIt.DataModel.EventType>(App.DataAccess.db.Table<OrganizeIt.DataModel.EventType>());
            _ids = ctypes.Select(c => c.Id).ToArray();
            _allIds = allTypes.Select(c => c.Id).ToArray();
            // If no type is marked selected, _ids is pointed at the very same array as _allIds, so
            // the queries treat the view as unfiltered.
            if (_ids.Count() == 0)
            {
                _ids = _allIds;
            }
            // Day columns share the screen width minus 120 px; for example, a width of 480 on a
            // phone gives (480 - 120) / 3 = 120 px per day.
            CellWidth = (int)(App.screenWidth - 120) / _dayNumber;
            // Only the first model builds the background grid; later models reuse it at the sizes
            // it was built with.
            if (stackGrid == null)
            {
                stackGrid = slGrid();
            }
            stackCal = new StackLayout() { HorizontalOptions = LayoutOptions.FillAndExpand };
            // Device.OnPlatform takes iOS, Android and Windows Phone actions in that order, so
            // only Android builds the month calendar here; elsewhere onDayTapped builds it on
            // first use.
            Device.OnPlatform(null, loadCalendar, null);
            stackCal.IsVisible = false;

            // Sized for 24 hour slots per shown day; entries stay null until generateEvents fills
            // them.
            orderedEvents = new ObservableCollection<EventView>[24 * _dayNumber];
            absAllEvents = new AbsoluteLayout[24 * _dayNumber];
            selectedEvents = new ObservableCollection<EventView>();

            // The order sets stacking: the background grid first, then the event layer at the
            // origin, then addBoxes appends the transparent tap grid last, so it lies over both.
            absLay.Children.Add(stackGrid);
            absLay.Children.Add(absEvents, new Point(0, 0));

            addBoxes();
            // Starts an asynchronous load, so the constructor returns before events are drawn.
            loadEvents();
            // Unsubscribing the shared static key first keeps a single handler however many models
            // are built. The message carries the new or changed event views in args[0] and the
            // events to take away in args[1].
            MessagingCenter.Unsubscribe<EventModel, object[]>(updateSubscriber, "updateEvents");
            MessagingCenter.Subscribe<EventModel, object[]>(updateSubscriber, "updateEvents", async (sender, args) =>
            {
                // Waits for any running load, so slots are not patched while generateEvents is
                // rebuilding them.
                await slotsLock.WaitAsync();
                updateEvents((ObservableCollection<EventView>)args[0], (ObservableCollection<Event>)args[1]);
                slotsLock.Release();
            });
        }

        public DateTime selectedDay
        {
            get { return _selectedDay; }
            set { SetProperty(ref _selectedDay, value); }
        }

        public DateTime selectedTime
        {
            get { return _selectedTime; }
            set { SetProperty(ref _selectedTime, value); }
        }

        public bool calendarVisible
        {
            get { return _calendarVisible; }
            set { SetProperty(ref _calendarVisible, value); }
        }

        public ObservableCollection<EventView> selectedEvents
        {
            get { return _selectedEvents; }
            set { SetProperty(ref _selectedEvents, value); }
        }

        public bool showSelectedEvents
        {
            get { return _showSelectedEvents; }
            set { SetProperty(ref _showSelectedEvents, value); }
        }

        public int dayNumber
        {
            get { return _dayNumber; }
        }

        public int CellWidth
        {
            get;
            set;
        }

        public AbsoluteLayout absLay
        {
            get;
            set;
        }

        public void updateEventTypeIds()
        {
            var allTypes = new ObservableCollection<OrganizeIt.DataModel.EventType>(App.DataAccess.db.Table<OrganizeIt.DataModel.EventType>());
            // With no filter, _ids shares the full list, so it takes the new one as well.
            bool allShown = _ids == _allIds;
            _allIds = allTypes.Select(c => c.Id).ToArray();
            if (allShown)
            {
                _ids = _allIds;
            }
        }

        /// <summary>
        /// Patches only the slots touched by the given events, then redraws each touched slot in
        /// place. An event's slots run from the hour it starts to the hour holding one minute
        /// before it ends, counted from the first shown day. For example, an event from 9:30 to
        /// 11:00 on the first day gives s = 9 and f = 10 (from 10:59), so slots 9 and 10, matching
        /// how generateEvents buckets it.
        /// </summary>
        private void updateEvents(ObservableCollection<EventView> newEvents, ObservableCollection<Event> removeEvents)
        {
            //add or remove from orderedEvents based on view settings then redraw
            DateTime startDate = _selectedDay.Date;
            DateTime finishDate = _selectedDay.AddDays(_dayNumber).Date;
            // Only events that start inside the shown days and have a shown type are applied.
            var newValues = newEvents.Where(c => c.EventDateTime >= startDate && c.EventDateTime < finishDate && _ids.Contains(c.EventTypeId));
            var oldValues = removeEvents.Where(c => c.EventDateTime >= startDate && c.EventDateTime < finishDate && _ids.Contains(c.EventTypeId));
            var indices = new List<int>();
            foreach (Event e in oldValues)
            {
                TimeSpan startSpan = e.EventDateTime - selectedDay.Date;
                // Taking off a minute keeps an event that ends exactly on the hour out of the next
                // slot.
                TimeSpan finishSpan = e.FinishDateTime.AddMinutes(-1) - selectedDay.Date;
                int s = (int)startSpan.TotalHours;
                int f = (int)finishSpan.TotalHours;
                for (int i = s; i <= f; i++)
                {
                    // Slots past the last shown hour are skipped, so an event running beyond the
                    // last day is clipped.
                    if (i <= _dayNumber * 24 - 1)
                    {
                        // Matched by Id because the removed item is an Event while the slot holds
                        // EventView objects.
                        EventView removeE = orderedEvents[i].FirstOrDefault(c => c.Id == e.Id);
                        if (removeE != null)
                        {
                            orderedEvents[i].Remove(removeE);
                        }
                        // A slot is listed once even when several events touch it, so it is
                        // redrawn once.
                        if (!indices.Contains(i))
                        {
                            indices.Add(i);
                        }
                    }
                }
            }
            foreach (EventView e in newValues)
            {
                TimeSpan startSpan = e.EventDateTime - selectedDay.Date;
                TimeSpan finishSpan = e.FinishDateTime.AddMinutes(-1) - selectedDay.Date;
                int s = (int)startSpan.TotalHours;
                int f = (int)finishSpan.TotalHours;
                for (int i = s; i <= f; i++)
                {
                    if (i <= _dayNumber * 24 - 1)
                    {
                        orderedEvents[i].Add(e);
                        if (!indices.Contains(i))
                        {
                            indices.Add(i);
                        }
                    }
                }
            }
            //draw
            foreach (int i in indices)
            {
                bool found = false;
                // Looks for the drawing already tagged with this slot. Replacing it at the same
                // child position keeps the layer order, and setting j to the count ends the scan.
                for (int j = 0; j < absEvents.Children.Count(); j++)
                {
                    if (absEvents.Children[j].GetType() == typeof(ExtendedAbsoluteLayout))
                    {
                        ExtendedAbsoluteLayout eab = absEvents.Children[j] as ExtendedAbsoluteLayout;
                        if (eab.index == i)
                        {
                            //remove and redraw
                            ExtendedAbsoluteLayout newEvents1 = new ExtendedAbsoluteLayout();

                            drawCollection(ref newEvents1, orderedEvents[i], i);

                            absEvents.Children.RemoveAt(j);
                            absEvents.Children.Insert(j, newEvents1);
                            j = absEvents.Children.Count();
                            found = true;
                        }
                    }
                }
                // No drawing is tagged with this slot yet, as when it was empty before, so a new
                // one is appended.
                if (!found)
                {
                    ExtendedAbsoluteLayout newEvents1 = new ExtendedAbsoluteLayout();
                    drawCollection(ref newEvents1, orderedEvents[i], i);
                    absEvents.Children.Add(newEvents1);
                }
            }
        }

        /// <summary>
        /// The arrays are compared by reference. Passing the same array again does nothing, while a
        /// new array, even with the same ids, reloads and also turns on the type filter in
        /// generateEvents, which needs at least one id in it.
        /// </summary>
        public void eventTypeChange(int[] ids)
        {
            if (_ids != ids)
            {
                _ids = ids;
                loadEvents();
            }
        }

        /// <summary>
        /// Rebuilds every slot and its drawing for the shown days. The indicator is shown before
        /// waiting on slotsLock. The query and bucketing run inside Task.Factory.StartNew, and the
        /// resulting layouts are added to absEvents after that task is awaited.
        /// </summary>
        public async void loadEvents()
        {
            ILoadingService loadingService = DependencyService.Get<ILoadingService>();
            loadingService.Show("Loading");
            Interlocked.Increment(ref _loadsAsked);
            await slotsLock.WaitAsync();

            // Old drawings are removed before the new ones are generated, so nothing stale stays
            // on screen while loading.
            absEvents.Children.Clear();

            var result = new List<ExtendedAbsoluteLayout>();

            await Task.Factory.StartNew(() => result = generateEvents());

            foreach (var layout in result)
            {
                absEvents.Children.Add(layout);
            }
            slotsLock.Release();

            if (Interlocked.Decrement(ref _loadsAsked) == 0)
                DependencyService.Get<ILoadingService>().Hide();
        }

        /// <summary>
        /// Reloads all slots from the database and returns one drawing per non-empty slot, leaving
        /// the caller to attach them.
        /// </summary>
        public List<ExtendedAbsoluteLayout> generateEvents()
        {
            var returnStuff = new List<ExtendedAbsoluteLayout>();
            for (int i = 0; i < orderedEvents.Count(); i++)
            {
                orderedEvents[i] = new ObservableCollection<EventView>(); //this clears the event layout
            }
            // Dates are passed as text, and the query wraps each column in SQLite's DateTime() so
            // stored values compare in one format. An event is kept if it starts in the range,
            // ends in the range, or starts before and ends after it; the end bound is midnight
            // after the last shown day and is inclusive.
            string startText = selectedDay.Date.ToString("yyyy-MM-dd");
            string finishText = selectedDay.Date.AddDays(_dayNumber).ToString("yyyy-MM-dd");
            var queryArgs = new List<object> { startText, finishText, startText, finishText, startText, finishText };
            string eventCmdText = "SELECT Event.Id, Event.EventTypeId, Event.EventDateTime, Event.FinishDateTime, Event.EventTitle, Event.EventNote, EventType.Color"
                                 + " FROM Event LEFT JOIN EventType ON Event.EventTypeId==EventType.Id WHERE ((DateTime(Event.EventDateTime) >= ?"
                                 + " AND DateTime(Event.EventDateTime) <= ?)"
                                 + " OR (DateTime(Event.FinishDateTime) >= ?"
                                 + " AND DateTime(Event.FinishDateTime) <= ?)"
                                 + " OR (DateTime(Event.EventDateTime) < ?"
                                 + " AND DateTime(Event.FinishDateTime) > ?))";
            // The filter is added only when _ids is a different array from _allIds, with one
            // placeholder per id joined by OR; _ids[0] is read without a check, so the array must
            // not be empty.
            if (_ids != _allIds)
            {
                eventCmdText += " AND ( EventType.Id == ?";
                queryArgs.Add(_ids[0]);
                for (int i = 1; i < _ids.Count(); i++)
                {
                    eventCmdText += " OR  EventType.Id == ?";
                    queryArgs.Add(_ids[i]);
                }
                eventCmdText += " )";
            }
            // Each row, with the Color joined from its event type, becomes an EventView.
            events = new ObservableCollection<EventView>(App.DataAccess.db.Query<EventView>(eventCmdText, queryArgs.ToArray()));

            List<int> usedIndices = new List<int>();

            // Slot i covers the hour from start + i h to start + (i + 1) h and holds events
            // already running at its start plus events starting within it. An event from 9:30 to
            // 11:00 lands in slot 9 as starting and in slot 10 as running, but not in slot 11,
            // since it ends exactly at 11:00.
            for (int i = 0; i < _dayNumber * 24; i++)
            {
                DateTime startTime = _selectedDay.Date.AddHours(i);
                DateTime endTime = startTime.AddHours(1);
                var olderevents = new ObservableCollection<EventView>(events.Where(c => c.EventDateTime <= startTime && c.FinishDateTime > startTime));
                var newerevents = new ObservableCollection<EventView>(events.Where(c => c.EventDateTime >= startTime && c.EventDateTime < endTime));
                // Both sets draw the same objects from events, so Union drops the duplicate when
                // an event starting exactly on the hour falls in both.
                orderedEvents[i] = new ObservableCollection<EventView>(olderevents.Union(newerevents));
                if (orderedEvents[i].Count > 0)
                {
                    usedIndices.Add(i);
                }
            }

            drawCollections(ref returnStuff, usedIndices.ToArray());
            return returnStuff;
        }
        /// <summary>
        /// Draws absolute layouts for given indices
        /// </summary>
        /// <param name="allLayout">
        /// list the drawn layouts are added to
        /// </param>
        /// <param name="indices">
        /// indices to draw
        /// </param>
        private void drawCollections(ref List<ExtendedAbsoluteLayout> allLayout, int[] indices)
        {
            ExtendedAbsoluteLayout newEvents;
            foreach (int i in indices)
            {
                newEvents = new ExtendedAbsoluteLayout();
                drawCollection(ref newEvents, orderedEvents[i], i);
                allLayout.Add(newEvents);
            }
        }

        /// <summary>
        /// Draws one slot's events into a child layout placed at the slot's cell. Events running in
        /// from earlier hours become plain continuation boxes at the top, latest start first,
        /// splitting the width among themselves. Events starting in the slot get titled blocks
        /// pushed down by their start minute and split the width by the slot's full count. For
        /// example, index 53 is day 2, hour 5, placed at y = 5 * 120 + 5 = 605, and an event
        /// starting at 5:20 sits 40 px down inside it.
        /// </summary>
        private void drawCollection(ref ExtendedAbsoluteLayout alEvents, ObservableCollection<EventView> es, int index)
        {
            alEvents.index = index;
            DateTime startTime = _selectedDay.Date.AddHours(index);
            int day = index / 24;
            int hourIndex = index - 24 * day;
            AbsoluteLayout layout = new AbsoluteLayout();
            var olderevents = new ObservableCollection<EventView>(es.Where(c => c.EventDateTime < startTime).OrderByDescending(c => c.EventDateTime));
            var newerevents = new ObservableCollection<EventView>(es.Where(c => c.EventDateTime >= startTime));
            int i = 0;
            foreach (EventView e in olderevents)
            {
                int width = CellWidth / olderevents.Count();
                StackLayout newE = slContinue(e, width, startTime);
                int px = width * i;
                layout.Children.Add(newE, new Point(px, 0));
                i++;
            }
            i = 0;
            foreach (EventView e in newerevents)
            {
                int width = CellWidth / es.Count();
                StackLayout newE = slEvents(e, width, startTime);
                int py = e.EventDateTime.Minute * _scaleFactor;
                int px = width * i;
                layout.Children.Add(newE, new Point(px, py));
                i++;
            }
            // 60 px skips the hour label column, and the extra hourIndex pixels add the 1 px line
            // after each earlier row.
            int hourPx = 60 + day * CellWidth;
            int minPx = hourIndex * (60 * _scaleFactor) + hourIndex;
            alEvents.Children.Add(layout, new Point(hourPx, minPx));
        }

        /// <summary>
        /// Builds a titled block for an event starting in the slot: a type-colored bar over a
        /// bordered label holding the bold title and the note, clipped to its height. For 9:30 to
        /// 11:00 in slot 9, the height is Min(61 - 30, 90) = 31 minutes, which is 62 px.
        /// </summary>
        private StackLayout slEvents(EventView e, double width, DateTime startTime)
        {
            Color eventTypeColor = Color.FromHex(e.Color);
            // Height is the minutes left from the later of the slot start and the event start,
            // capped at 61 less the start minute so the part shown in this slot, drawn that many
            // minutes down, fills at most the rest of the row plus its spacing line.
            double height = Math.Min(61 - e.EventDateTime.Minute, (e.FinishDateTime - new DateTime(Math.Max(startTime.Ticks, e.EventDateTime.Ticks))).TotalMinutes);
            var stackE = new StackLayout()
            {
                Spacing = 0,
                HorizontalOptions = LayoutOptions.FillAndExpand,
                HeightRequest = height * _scaleFactor,
                WidthRequest = width,
                IsClippedToBounds = true
            };
            var labelEvent = new ExtendedLabel
            {
                BorderColor = eventTypeColor,
                BorderWidth = 1,
                HorizontalOptions = LayoutOptions.FillAndExpand,
                VerticalOptions = LayoutOptions.FillAndExpand,
                FontSize = 6,
                BackgroundColor = eventTypeColor.WithLuminosity(0.9)
            };
            // drawCollection passes only events starting at or after the slot start, so from there
            // this branch always adds the title and the bar.
            if (e.EventDateTime >= startTime)
            {
                var fs1 = new FormattedString();
                fs1.Spans.Add(new Span() { Text = e.EventTitle, FontAttributes = FontAttributes.Bold, FontSize = 6 });
                fs1.Spans.Add(new Span() { Text = "\n" + e.EventNote });
                labelEvent.FormattedText = fs1;

                var boxEventColor = new BoxView()
                {
                    HeightRequest = 10,
                    HorizontalOptions = LayoutOptions.FillAndExpand,
                    BackgroundColor = eventTypeColor
                };
                stackE.Children.Add(boxEventColor);
            }
            stackE.Children.Add(labelEvent);

            return stackE;
        }

        /// <summary>
        /// Builds an untitled bordered box for an event that started in an earlier hour. Its height
        /// counts from the slot start to the event end, capped at 61 minutes, so for 9:30 to 11:00
        /// in slot 10 it is Min(61, 60) = 60 minutes, which is 120 px.
        /// </summary>
        private StackLayout slContinue(EventView e, double width, DateTime startTime)
        {
            Color eventTypeColor = Color.FromHex(e.Color);
            double height = Math.Min(61, (e.FinishDateTime - new DateTime(Math.Max(startTime.Ticks, e.EventDateTime.Ticks))).TotalMinutes);
            var stackC = new StackLayout()
            {
                Spacing = 0,
                HorizontalOptions = LayoutOptions.FillAndExpand,
                HeightRequest = height * _scaleFactor,
                WidthRequest = width,
                IsClippedToBounds = true
            };
            var labelContinue = new ExtendedBox
            {
                VerticalOptions = LayoutOptions.FillAndExpand,
                HorizontalOptions = LayoutOptions.FillAndExpand,
                BackgroundColor = eventTypeColor.WithLuminosity(0.9),
                BorderWidth = 1,
                BorderColor = eventTypeColor
            };
            stackC.Children.Add(labelContinue);

            return stackC;
        }

        /// <summary>
        /// Lays a transparent box over every cell as a tap target, offset 60 px right like the
        /// event layer. Each box's command parameter is its slot number i * 24 + j, and its
        /// position uses the same 121 px row pitch as drawCollection, so the box for day 1 at 3 AM
        /// sits at y = 363 and sends slot 27.
        /// </summary>
        private void addBoxes()
        {
            var absGrid = new AbsoluteLayout();
            for (int i = 0; i < _dayNumber; i++)
            {
                for (int j = 0; j < 24; j++)
                {
                    var gBox = new BoxView()
                    {
                        HeightRequest = 60 * _scaleFactor,
                        WidthRequest = CellWidth,
                        Color = Color.Transparent,
                    };
                    //events
                    var tg = new TapGestureRecognizer();
                    // The command path resolves against the binding context the box inherits from
                    // its parents.
                    tg.SetBinding(TapGestureRecognizer.CommandProperty, "gridTap");
                    tg.CommandParameter = i * 24 + j;
                    gBox.GestureRecognizers.Add(tg);

                    int px = i * (CellWidth);
                    int py = j * (60 * _scaleFactor) + j;
                    absGrid.Children.Add(gBox, new Point(px, py));
                }
            }
            absLay.Children.Add(absGrid, new Point(60, 0));
        }

        /// <summary>
        /// A new Command is returned on every read; each command property in this class only
        /// forwards to its handler.
        /// </summary>
        public ICommand gridTap
        {
            get
            {
                return new Command<int>((index) =>
                {
                    onGridTap(index);
                });
            }
        }

        /// <summary>
        /// Shows the tapped slot's events if it has any; otherwise it goes straight to adding an
        /// event at that hour. selectedEvents becomes the slot collection itself, so changes
        /// updateEvents makes to that slot show in the list, while a reload replaces the slot with
        /// a new collection.
        /// </summary>
        private void onGridTap(int index)
        {
            selectedEvents = orderedEvents[index];
            // The slot index counts hours from the first shown day, so index 27 gives the second
            // day at 3 AM.
            selectedTime = selectedDay.Date.AddHours(index);
            if (selectedEvents.Count > 0)
            {
                showSelectedEvents = true;
            }
            else
            {
                onAddEvent();
            }
        }

        public ICommand addEvent
        {
            get
            {
                return new Command(() =>
                {
                    onAddEvent();
                });
            }
        }

        /// <summary>
        /// Opens an event page for a new event at selectedTime, the hour last set by a grid tap;
        /// _currentPage is inherited.
        /// </summary>
        private async void onAddEvent()
        {
            showSelectedEvents = false;
            await _currentPage.Navigation.PushAsync(new EventPage(new EventModel(selectedTime)));
        }

        /// <summary>
        /// Builds the month calendar and adds it to stackCal. Dates are limited to a year either
        /// side of now, the selection starts at selectedDay, and picks reach daySelected through a
        /// binding.
        /// </summary>
        private void loadCalendar()
        {
            var _calendar = new BindableCalendar()
            {
                HorizontalOptions = LayoutOptions.CenterAndExpand,
                VerticalOptions = LayoutOptions.FillAndExpand,
                MinDate = DateTime.Now.AddYears(-1),
                MaxDate = DateTime.Now.AddYears(1),
                HighlightedDateBackgroundColor = Color.FromHex("3498DB"),
                ShouldHighlightDaysOfWeekLabels = false,
                SelectionBackgroundStyle = XLabs.Forms.Controls.CalendarView.BackgroundStyle.CircleFill,
                TodayBackgroundStyle = XLabs.Forms.Controls.CalendarView.BackgroundStyle.CircleOutline,
                TodayDateBackgroundColor = Color.FromHex("3498DB").WithLuminosity(0.9),
                HighlightedDaysOfWeek = new DayOfWeek[] { DayOfWeek.Saturday, DayOfWeek.Sunday }
            };

            // This later assignment overrides the highlight color set in the initializer.
            _calendar.HighlightedDateBackgroundColor = Color.FromHex("FFA330").WithLuminosity(0.9);
            _calendar.ShowNavigationArrows = true;
            _calendar.MonthTitleFont = Font.OfSize("Open 24 Display St", NamedSize.Medium);

            _calendar.SelectedDate = selectedDay;
            _calendar.SetBinding(BindableCalendar.ItemClickedCommandProperty, "daySelected");

            stackCal.Children.Add(_calendar);
        }

        //StackLayout Grid
        private StackLayout slGrid()
        {
            var stack = new StackLayout { Spacing = 1, Orientation = StackOrientation.Horizontal };
            var columnLabels = new StackLayout { Spacing = 0, WidthRequest = 60, BackgroundColor = Color.White };
            var grid = new Grid();

            string text = "";
            int cell = 60 * _scaleFactor;

            grid.HorizontalOptions = LayoutOptions.FillAndExpand;
            var w = new GridLength(1, GridUnitType.Auto);
            grid.BackgroundColor = Color.FromHex("eeeeee");
            grid.ColumnSpacing = 1;
            grid.RowSpacing = 1;
            string situate = " AM ";
            int labelno = 0;
            //build grid
            //columns
            for (int j = 0; j < _dayNumber; j++)
            {
                grid.ColumnDefinitions.Add(new ColumnDefinition { Width = w });
            }
            grid.ColumnDefinitions.Add(new ColumnDefinition { Width = 60 });
            //rows
            for (int i = 0; i < 24; i++)
            {
                //build row labels
                if (i == 0)
                {
                    // The first label is 10 px shorter than a row, and the others are one row
                    // pitch (cell + 1) tall, so each hour's label starts 11 px above its row: with
                    // cell 120, the 1 AM label starts at y = 110 and row 1 at y = 121.
                    var colLabel = new Label { BackgroundColor = Color.White, HeightRequest = cell - 10 };
                    columnLabels.Children.Add(colLabel);
                }
                else
                {
                    labelno = i;
                    if (i > 11)
                    {
                        situate = " PM ";
                        if (i > 12)
                        {
                            labelno = i - 12;
                        }
                    }
                    text = labelno.ToString() + situate;
                    grid.RowDefinitions.Add(new RowDefinition { Height = cell });
                    var colLabel = new Label { Text = text, XAlign = TextAlignment.End, BackgroundColor = Color.White, HeightRequest = cell + 1 };
                    columnLabels.Children.Add(colLabel);
                }
                //build boxes
                for (int j = 0; j <= _dayNumber; j++)
                {
                    var colBox = new BoxView() { HeightRequest = cell, WidthRequest = CellWidth - 1, BackgroundColor = Color.White };
                    grid.Children.Add(colBox, j, i);
                }
                grid.Children.Add(new BoxView() { WidthRequest = 60, HeightRequest = cell, BackgroundColor = Color.White }, _dayNumber + 1, i);
            }

            stack.Children.Add(columnLabels);
            stack.Children.Add(grid);
            return stack;
        }

        #region gestures
        public ICommand eventSelected
        {
            get
            {
                return new Command<EventView>((ev) =>
                {
                    onEventSelected(ev);
                });
            }
        }

        /// <summary>
        /// Loads the full stored Event by the view's Id and hides the slot list before opening the
        /// event for editing.
        /// </summary>
        private async void onEventSelected(EventView ev)
        {
            Event e = App.DataAccess.db.Get<Event>(ev.Id);
            showSelectedEvents = false;
            await _currentPage.Navigation.PushAsync(new EventPage(new EventModel(e)));
        }



        public ICommand daySelected
        {
            get
            {
                return new Command<DateTime>((d) =>
                {
                    onDaySelected(d);
                });
            }
        }

        /// <summary>
        /// Makes the picked day the first column, reloads, and flips the calendar's visibility,
        /// which hides it after a pick made while it was open.
        /// </summary>
        private void onDaySelected(DateTime e)
        {
            selectedDay = e;
            loadEvents();
            stackCal.IsVisible = !stackCal.IsVisible;
        }

        public ICommand dayTapped
        {
            get
            {
                return new Command(() =>
                {
                    onDayTapped();
                });
            }
        }

        /// <summary>
        /// Toggles the calendar once it is built; where the constructor did not build it, the first
        /// tap builds it and shows it.
        /// </summary>
        public void onDayTapped()
        {
            if (stackCal.Children.Count > 0)
            {
                stackCal.IsVisible = !stackCal.IsVisible;
            }
            else
            {
                stackCal.IsVisible = true;
                loadCalendar();
            }
        }

        public ICommand prevTapped
        {
            get
            {
                return new Command(() =>
                {
                    onPrevTapped();
                });
            }
        }

        /// <summary>
        /// Moves back by one full page of days, for example three on phones, then reloads.
        /// </summary>
        public void onPrevTapped()
        {
            selectedDay = selectedDay.AddDays(-(dayNumber));
            loadEvents();
        }

        public ICommand nextTapped
        {
            get
            {
                return new Command(() =>
                {
                    onNextTapped();
                });
            }
        }

        public void onNextTapped()
        {
            selectedDay = selectedDay.AddDays(dayNumber);
            loadEvents();
        }

        public ICommand dayView
        {
            get
            {
                return new Command<int>((day) =>
                {
                    onDayView(day);
                });
            }
        }

        /// <summary>
        /// Copies the 24 slots of one day column into a new array for DayModel; the slot
        /// collections themselves are shared, not copied. day must be from 0 to dayNumber - 1 for
        /// the copy to stay inside orderedEvents.
        /// </summary>
        private async void onDayView(int day)
        {
            int i = day * 24;
            var exEvents = new ObservableCollection<EventView>[24];
            Array.Copy(orderedEvents, i, exEvents, 0, 24);
            await _currentPage.Navigation.PushAsync(new DayPage(new DayModel(exEvents, selectedDay.AddDays(day))));
        }
        #endregion

        public void onAppearing()
        {

        }
    }
}
