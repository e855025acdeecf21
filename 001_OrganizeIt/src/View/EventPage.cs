/*
 * Builds the event editing screen in code and ties every control, by property name, to the object
 * passed to the constructor. The constructor hands the model to BasePage, then builds toolbar
 * commands, an event-type row, start and end date-time rows, title and note sections that switch
 * between an editor and read-only text, and a repetition block with seven weekday buttons and a
 * repeat-until date. EventTypes builds the type chooser that a Popup shows over the scrolling
 * form. Bindings are string paths looked up at run time, so a renamed or misspelled property fails
 * silently instead of at compile time.
 */
using System;
using System.Linq;
using Xamarin.Forms;
using OrganizeIt.ViewModel;
using OrganizeIt.Controls;

namespace OrganizeIt.View
{
    /// <summary>
    /// Holds no fields of its own; what the screen shows and which parts are visible all come
    /// through bindings.
    /// </summary>
    public class EventPage : BasePage
    {
        /// <summary>
        /// The only direct read of model is activeEvent.Id, and it happens once, so the toolbar
        /// does not change if Id is later set.
        /// </summary>
        public EventPage(EventModel model) : base(model)
        {
            Title = "Event";

            var saveEvent = new ToolbarItem();
            saveEvent.Icon = "ic_action_accept.png";
            // Icon-only button whose action is the saveEvent command resolved through the binding.
            saveEvent.SetBinding(ToolbarItem.CommandProperty, "saveEvent");
            ToolbarItems.Add(saveEvent);

            // An Id of 0 is treated as an event not yet stored, so delete is offered only for
            // existing events; e.g. Id 7 adds the discard button, Id 0 leaves only save.
            if (model.activeEvent.Id != 0)
            {
                var deleteEvent = new ToolbarItem();
                deleteEvent.Icon = "ic_action_discard.png";
                deleteEvent.SetBinding(ToolbarItem.CommandProperty, "deleteEvent");
                ToolbarItems.Add(deleteEvent);
            }

            // The popup's content comes from EventTypes and its size from app-wide values; the
            // showTypes binding decides when it appears.
            var popupTypes = new Popup(EventTypes(), OrganizeIt.App.popupWidth, OrganizeIt.App.popupHeight);
            popupTypes.SetBinding(Popup.ShowPopupProperty, "showTypes");

            var typeIndicator = new CircleView { HeightRequest = 30, WidthRequest = 30 };
            // The circle's colour follows eventTypeColor, so it changes whenever the bound object
            // raises that property.
            typeIndicator.SetBinding(CircleView.ColorProperty, "eventTypeColor");

            var typeText = new Label
            {
                FontSize = 24,
                VerticalOptions = LayoutOptions.FillAndExpand,
                YAlign = TextAlignment.Center
            };
            // The path goes through activeEventType, so if that is null the label shows nothing;
            // the "{0}" format only turns the description into text.
            typeText.SetBinding(Label.TextProperty, 
                new Binding("activeEventType.Description", BindingMode.OneWay, null, null, "{0}"));

            var typeStack = new StackLayout
            {
                HorizontalOptions = LayoutOptions.CenterAndExpand,
                Orientation = StackOrientation.Horizontal,
                Children = { typeIndicator, typeText }
            };

            var typeTap = new TapGestureRecognizer();
            typeTap.SetBinding(TapGestureRecognizer.CommandProperty, "typeTapped");
            // The recognizer sits on the whole row, so a tap on either the circle or the text runs
            // typeTapped.
            typeStack.GestureRecognizers.Add(typeTap);

            var startLabel = new Label 
            {
                Text = "Start",
                WidthRequest = 40,
                VerticalOptions = LayoutOptions.FillAndExpand,
                YAlign = TextAlignment.Center
            };

            var startDate = new DatePicker 
            {
                HorizontalOptions = LayoutOptions.FillAndExpand,
                Format = "MMM dd, yyyy"
            };
            // A DatePicker keeps only the date part of its value, so time of day is carried
            // separately by the eventTime binding on the TimePicker below.
            startDate.SetBinding(DatePicker.DateProperty, new Binding("activeEvent.EventDateTime", BindingMode.TwoWay));

            var startTime = new TimePicker{ HorizontalOptions = LayoutOptions.FillAndExpand };
            // TimePicker.Time is a TimeSpan, so eventTime must be a TimeSpan for the two-way
            // binding to move values.
            startTime.SetBinding(TimePicker.TimeProperty, new Binding("eventTime", BindingMode.TwoWay));

            var start = new StackLayout
            {
                Orientation = StackOrientation.Horizontal,
                Spacing = 1,
                HorizontalOptions = LayoutOptions.FillAndExpand,
                Children = { startLabel, startDate, startTime }
            };

            var endLabel = new Label
            {
                Text = "End",
                WidthRequest = 40,
                VerticalOptions = LayoutOptions.FillAndExpand,
                YAlign = TextAlignment.Center
            };

            var endDate = new DatePicker
            {
                HorizontalOptions = LayoutOptions.FillAndExpand,
                Format = "MMM dd, yyyy"
            };
            // Same split as the start row: FinishDateTime supplies the date and endTime the time.
            endDate.SetBinding(DatePicker.DateProperty, new Binding("activeEvent.FinishDateTime", BindingMode.TwoWay));

            var endTime = new TimePicker { HorizontalOptions = LayoutOptions.FillAndExpand };
            endTime.SetBinding(TimePicker.TimeProperty, new Binding("endTime", BindingMode.TwoWay));

            var end = new StackLayout
            {
                Orientation = StackOrientation.Horizontal,
                Spacing = 1,
                HorizontalOptions = LayoutOptions.FillAndExpand,
                Children = { endLabel, endDate, endTime }
            };

            var titleLabel = new Label
            {
                Text = "Title (Optional)",
                VerticalOptions = LayoutOptions.FillAndExpand,
                YAlign = TextAlignment.End
            };

            var titleEntry = new ExtendedEntry 
            {
                HorizontalOptions = LayoutOptions.FillAndExpand,
                BorderColor = Color.Black,
                BorderWidth = 1
            };
            titleEntry.SetBinding(Entry.TextProperty, new Binding("activeEvent.EventTitle", BindingMode.TwoWay));
            // Label.IsVisibleProperty is the property every view inherits, so it controls the
            // Entry as well; the entry shows while noEditTitle is true.
            titleEntry.SetBinding(Label.IsVisibleProperty, "noEditTitle");

            var titleText = new ExtendedLabel { FontAttributes = FontAttributes.Bold };
            titleText.SetBinding(Label.TextProperty, "activeEvent.EventTitle");
            // The read-only text and the pencil icon both follow editTitle, the opposite flag to
            // the entry; if both flags were true, editor and text would show together.
            titleText.SetBinding(Label.IsVisibleProperty, "editTitle");

            var titleEdit = new Image { Source = "ic_action_edit.png", HorizontalOptions = LayoutOptions.EndAndExpand };
            titleEdit.SetBinding(Image.IsVisibleProperty, "editTitle");

            var titleEditTap = new TapGestureRecognizer();
            titleEditTap.SetBinding(TapGestureRecognizer.CommandProperty, "editTitleTapped");
            // Tapping the pencil runs editTitleTapped; the icon hides once editTitle turns false.
            titleEdit.GestureRecognizers.Add(titleEditTap);

            var titleStack = new StackLayout
            {
                HorizontalOptions = LayoutOptions.FillAndExpand,
                Orientation = StackOrientation.Horizontal,
                Children = { titleLabel, titleEdit }
            };

            // Header row, editor, then read-only text; hidden children take no space, so normally
            // only one of the last two appears.
            var title = new StackLayout
            {
                HorizontalOptions = LayoutOptions.FillAndExpand,
                Children = { titleStack, titleEntry, titleText }
            };

            var noteLabel = new Label
            {
                Text = "Note (Optional)",
                YAlign = TextAlignment.End,
                VerticalOptions = LayoutOptions.FillAndExpand
            };

            var noteEntry = new ExtendedEditor 
            {
                HorizontalOptions = LayoutOptions.FillAndExpand,
                VerticalOptions = LayoutOptions.FillAndExpand,
                BorderColor = Color.Black,
                BorderWidth = 1
            };
            noteEntry.SetBinding(Editor.TextProperty, new Binding("activeEvent.EventNote", BindingMode.TwoWay));
            // Same switch as the title: noEditNote shows the editor, editNote the bordered text
            // and its pencil.
            noteEntry.SetBinding(Label.IsVisibleProperty, "noEditNote");

            var noteText = new ExtendedLabel { BorderColor = Color.Black, BorderWidth = 1 };
            noteText.SetBinding(Label.IsVisibleProperty, "editNote");
            noteText.SetBinding(Label.TextProperty, "activeEvent.EventNote");

            var noteEdit = new Image { Source = "ic_action_edit.png", HorizontalOptions = LayoutOptions.EndAndExpand };
            noteEdit.SetBinding(Image.IsVisibleProperty, "editNote");

            var noteEditTap = new TapGestureRecognizer();
            noteEditTap.SetBinding(TapGestureRecognizer.CommandProperty, "editNoteTapped");
            noteEdit.GestureRecognizers.Add(noteEditTap);

            var noteStack = new StackLayout
            {
                HorizontalOptions = LayoutOptions.FillAndExpand,
                Orientation = StackOrientation.Horizontal,
                Children = { noteLabel, noteEdit }
            };

            var note = new StackLayout
            {
                HorizontalOptions = LayoutOptions.FillAndExpand,
                VerticalOptions = LayoutOptions.FillAndExpand,
                Children = { noteStack, noteEntry, new ScrollView { VerticalOptions = LayoutOptions.FillAndExpand, Content = noteText } }
            };

            var repPicker = new BindablePicker { HorizontalOptions = LayoutOptions.FillAndExpand };
            repPicker.SetBinding(BindablePicker.ItemsSourceProperty, "notifyOptions");
            // Items come from notifyOptions, and the chosen item is written back to
            // notifySelected.
            repPicker.SetBinding(BindablePicker.SelectedItemProperty, new Binding("notifySelected", BindingMode.TwoWay));

            var repLabel = new Label 
            { 
                Text = "Repitition"
            };

            // Each weekday button sends its day number as CommandParameter to daySelected; Monday
            // to Saturday are 1 to 6 and Sunday is 0, matching System.DayOfWeek.
            var b1 = new Button 
            { 
                Text = "Mon", 
                BorderColor = Color.Black, 
                WidthRequest = 45, 
                BorderWidth = 1,
                FontSize = 10,
                BackgroundColor = Color.White,
                CommandParameter = 1 
            };
            // The converter gets the whole repititionPattern with the day as the string "1", while
            // the command gets the int 1, so the two sides receive the day in different types. The
            // white BackgroundColor is replaced once this binding yields a colour.
            b1.SetBinding(Button.BackgroundColorProperty, 
                new Binding("repititionPattern", BindingMode.OneWay, new ConvertListToColor(), "1"));
            b1.SetBinding(Button.CommandProperty, "daySelected");

            var b2 = new Button 
            { 
                Text = "Tue", 
                BorderColor = Color.Black, 
                WidthRequest = 45, 
                BorderWidth = 1,
                FontSize = 10,
                BackgroundColor = Color.White,
                CommandParameter = 2 
            };
            b2.SetBinding(Button.BackgroundColorProperty,
                new Binding("repititionPattern", BindingMode.OneWay, new ConvertListToColor(), "2"));
            // Tapping Tue sends 2 to daySelected; its colour comes from ConvertListToColor given
            // repititionPattern and "2".
            b2.SetBinding(Button.CommandProperty, "daySelected");

            var b3 = new Button 
            { 
                Text = "Wed", 
                BorderColor = Color.Black, 
                WidthRequest = 45, 
                BorderWidth = 1,
                FontSize = 10,
                BackgroundColor = Color.White,
                CommandParameter = 3 
            };
            b3.SetBinding(Button.BackgroundColorProperty,
                new Binding("repititionPattern", BindingMode.OneWay, new ConvertListToColor(), "3"));
            b3.SetBinding(Button.CommandProperty, "daySelected");

            var b4 = new Button 
            { 
                Text = "Thu", 
                BorderColor = Color.Black, 
                WidthRequest = 45,
                FontSize = 10,
                BorderWidth = 1,
                BackgroundColor = Color.White,
                CommandParameter = 4 
            };
            b4.SetBinding(Button.BackgroundColorProperty,
                new Binding("repititionPattern", BindingMode.OneWay, new ConvertListToColor(), "4"));
            b4.SetBinding(Button.CommandProperty, "daySelected");

            var b5 = new Button 
            { 
                Text = "Fri", 
                BorderColor = Color.Black, 
                WidthRequest = 45, 
                BorderWidth = 1,
                FontSize = 10,
                BackgroundColor = Color.White,
                CommandParameter = 5 
            };
            b5.SetBinding(Button.BackgroundColorProperty,
                new Binding("repititionPattern", BindingMode.OneWay, new ConvertListToColor(), "5"));
            b5.SetBinding(Button.CommandProperty, "daySelected");

            var b6 = new Button 
            { 
                Text = "Sat", 
                BorderColor = Color.Black, 
                WidthRequest = 45, 
                BorderWidth = 1,
                FontSize = 10,
                BackgroundColor = Color.White,
                CommandParameter = 6 
            };
            b6.SetBinding(Button.BackgroundColorProperty,
                new Binding("repititionPattern", BindingMode.OneWay, new ConvertListToColor(), "6"));
            b6.SetBinding(Button.CommandProperty, "daySelected");

            // Sunday is shown last but uses 0, so the numbers on screen run 1 to 6 and then 0.
            var b7 = new Button 
            { 
                Text = "Sun", 
                BorderColor = Color.Black, 
                WidthRequest = 45, 
                BorderWidth = 1,
                FontSize = 10,
                BackgroundColor = Color.White,
                CommandParameter = 0 
            };
            b7.SetBinding(Button.BackgroundColorProperty,
                new Binding("repititionPattern", BindingMode.OneWay, new ConvertListToColor(), "0"));
            // All seven buttons share the daySelected command, so the parameter is the only thing
            // telling the handler which day was tapped.
            b7.SetBinding(Button.CommandProperty, "daySelected");

            var reps = new StackLayout 
            {
                Orientation = StackOrientation.Horizontal,
                HorizontalOptions = LayoutOptions.CenterAndExpand,
                Spacing = 2,
                Children = { b1, b2, b3, b4, b5, b6, b7 }
            };

            var repLabel1 = new Label
            {
                Text = "Repeat Until",
                VerticalOptions = LayoutOptions.FillAndExpand,
                YAlign = TextAlignment.Center
            };

            var repUntil = new DatePicker 
            {
                HorizontalOptions = LayoutOptions.FillAndExpand,
                Format = "MMM dd, yyyy"
            };
            repUntil.SetBinding(DatePicker.DateProperty, new Binding("activeEvent.RepititionDate", BindingMode.TwoWay));
            // The repeat-until date stays visible but can be changed only while repititionEnabled
            // is true.
            repUntil.SetBinding(DatePicker.IsEnabledProperty, "repititionEnabled");

            var repLabels = new StackLayout 
            { 
                Orientation = StackOrientation.Horizontal,
                Children = { repLabel1, repUntil }
            };

            // Children are stacked top to bottom in this order, so the repetition picker sits
            // above the "Repitition" label and the weekday row.
            var pickers = new StackLayout
            {
                Padding = new Thickness(5, 5, 5, 5),
                HorizontalOptions = LayoutOptions.FillAndExpand,
                VerticalOptions = LayoutOptions.FillAndExpand,
                Children = { typeStack, start, end, title, note, repPicker, repLabel, reps, repLabels }
            };

            var scroll = new ScrollView 
            {
                Content = pickers
            };

            // Proportional bounds 0,0,1,1 with all flags proportional make the scroll view fill
            // the whole AbsoluteLayout.
            AbsoluteLayout.SetLayoutBounds(scroll, new Rectangle(0, 0, 1, 1));
            AbsoluteLayout.SetLayoutFlags(scroll, AbsoluteLayoutFlags.All);
            // popupTypes is added after scroll, so it is drawn on top of the form when visible;
            // its own position is left to its defaults here.
            var absolute = new AbsoluteLayout 
            {
                Children = { scroll, popupTypes }
            };

            Content = absolute;
        }

        /// <summary>
        /// Builds the popup body: a heading above a list bound to eventTypes, where each row shows
        /// a colour circle, a description and a faded detail line. Tapping a row runs
        /// eventTypeSelected through the list's ItemClickedCommand. The constructor calls it once.
        /// </summary>
        Xamarin.Forms.View EventTypes()
        {
            var chooseLabel = new Label
            {
                Text = "Select Event Type",
                HorizontalOptions = LayoutOptions.Center
            };

            var types = new BindableListView();
            // The template factory runs for each row, so every cell gets its own labels and
            // circle.
            types.ItemTemplate = new DataTemplate(() =>
            {
                var description = new Label();
                description.SetBinding(Label.TextProperty, "Description");

                // Opacity 0.5 fades the detail line below the description.
                var detail = new Label { Opacity = .5 };
                detail.SetBinding(Label.TextProperty, "Detail");

                var labelsStack = new StackLayout 
                { 
                    Children = { description, detail },
                    Spacing = 2,
                    HorizontalOptions = LayoutOptions.FillAndExpand,
                    VerticalOptions = LayoutOptions.Center,
                    Padding = new Thickness(5, 0, 0, 0)
                };

                var cellContent = new StackLayout 
                {  
                    Orientation = StackOrientation.Horizontal,
                    HorizontalOptions = LayoutOptions.FillAndExpand,
                    VerticalOptions = LayoutOptions.FillAndExpand, 
                    Children = { labelsStack }
                };

                var color = new CircleView { WidthRequest = 40, VerticalOptions = LayoutOptions.FillAndExpand };
                // Each item's Color goes through ConvertToColor, and the cast makes the parameter
                // a boxed double rather than an int, which matters if the converter reads it as a
                // double.
                color.SetBinding(CircleView.ColorProperty, new Binding("Color", 
                    BindingMode.OneWay, new ConvertToColor(), (double)1));

                // Spacing 0 puts the circle right against the text column; the labels' 5-unit left
                // padding provides the only gap.
                return new ViewCell
                {
                    View = new StackLayout 
                    {  
                        Children = { color, cellContent }, 
                        Orientation = StackOrientation.Horizontal, 
                        Spacing = 0,
                        HorizontalOptions = LayoutOptions.FillAndExpand,
                        VerticalOptions = LayoutOptions.FillAndExpand
                    }
                };
            });
            types.SetBinding(BindableListView.ItemsSourceProperty, "eventTypes");
            // Row taps go through ItemClickedCommandProperty, so eventTypeSelected receives them
            // instead of a handler on this page.
            types.SetBinding(BindableListView.ItemClickedCommandProperty, "eventTypeSelected");

            // The white background makes the chooser opaque while it covers the form.
            var content = new StackLayout 
            { 
                HorizontalOptions = LayoutOptions.FillAndExpand,
                VerticalOptions = LayoutOptions.FillAndExpand,
                BackgroundColor = Color.White,
                Padding = new Thickness(10, 10),
                Spacing = 5,
                Children = { chooseLabel, types }
            };

            return content;
        }
    }
}
