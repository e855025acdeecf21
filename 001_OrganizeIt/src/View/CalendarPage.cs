/*
 * Builds a calendar page for a CalendarModel: a month/year header, the model's own calendar view,
 * a strip of day columns with previous/next arrows, a scroll view around the model's absLay, and a
 * popup listing the selected day's events that floats over everything. All the string binding
 * paths name members that are looked up on the page's binding context, and commands such as
 * prevTapped, dayView and addEvent are reached only through those bindings. The constructor must
 * assign model before it builds the layout, because the header, the day strip and the event cells
 * read it. After the page appears, it waits one second and then scrolls toward the current hour.
 */
using OrganizeIt.Controls;
using OrganizeIt.ViewModel;
using Xamarin.Forms;
using System.Threading.Tasks;

namespace OrganizeIt.View
{
	public class CalendarPage : BasePage
	{
		public CalendarModel model;
		public ScrollView sv;

		public CalendarPage(BaseModel viewModel) : base(viewModel)
		{
			Title = "Organize It";
			// The cast throws if the page is handed any other BaseModel, so the page only works
			// with a CalendarModel.
			model = (CalendarModel)viewModel;

			// The popup's contents are built once here, and the binding to showSelectedEvents
			// decides when the popup shows.
			var popup = new Popup(selectedEvents(), App.popupWidth, App.popupHeight);
			popup.SetBinding(Popup.ShowPopupProperty, "showSelectedEvents");

			var image = new Image(){
				Source = "ic_action_go_to_today.png",
			};	

			var labelMonthYear = new Label 
			{ 
				FontSize = 26, 
				XAlign = TextAlignment.Center, 
				FontAttributes = FontAttributes.Bold, 
				VerticalOptions = LayoutOptions.CenterAndExpand,
			};
			// The header follows selectedDay and shows the full month name and year, such as
			// "March 2015", so paging through days updates it on its own.
			labelMonthYear.SetBinding (Label.TextProperty, new Binding ("selectedDay", BindingMode.OneWay, null, null, "{0:MMMM yyyy}"));


			#region Control Year&Month
			var controlMonthYear = new StackLayout {
				Spacing = 0,
				Orientation = StackOrientation.Horizontal,
				HorizontalOptions = LayoutOptions.CenterAndExpand,
				HeightRequest=50,
				Children = {
					image,
					labelMonthYear,
				}
			};
			// A tap anywhere on the header, the icon or the label, runs the dayTapped command.
			var tapGestrureReconizer = new TapGestureRecognizer ();
			tapGestrureReconizer.SetBinding (TapGestureRecognizer.CommandProperty, "dayTapped");
			controlMonthYear.GestureRecognizers.Add (tapGestrureReconizer);
			#endregion
			var topBorder =  new BoxView()
			{
				HorizontalOptions = LayoutOptions.FillAndExpand,
				HeightRequest=1,
				Color=Color.Black
			};

			var botBorder = new BoxView()
			{
				HorizontalOptions = LayoutOptions.FillAndExpand,
				HeightRequest=1,
				Color=Color.Black
			};

			var firstStackLayout = new StackLayout {
				Spacing = 0,
				HorizontalOptions = LayoutOptions.FillAndExpand,
				VerticalOptions = LayoutOptions.FillAndExpand,
				Children = {
					controlMonthYear,
					model.stackCal
				}
			};
			// sv is kept as a field because WaitAndExecute scrolls it after the page has appeared.
			sv = new ScrollView {
				HorizontalOptions = LayoutOptions.FillAndExpand,
				Content = model.absLay,
			};
			var stackLayoutCal = new StackLayout {
				Spacing = 0,
				HorizontalOptions = LayoutOptions.FillAndExpand,
				VerticalOptions = LayoutOptions.FillAndExpand,
				Children = {
					firstStackLayout,
					topBorder,
					slDates(),
					botBorder,
					sv,
				},
			};
			// Proportional bounds of (0,0,1,1) with all flags set make the calendar stack fill the
			// whole AbsoluteLayout. The popup is added after it, so it is drawn on top.
			AbsoluteLayout.SetLayoutBounds (stackLayoutCal, new Rectangle (0, 0, 1, 1));
			AbsoluteLayout.SetLayoutFlags (stackLayoutCal, AbsoluteLayoutFlags.All);

			var absLay = new AbsoluteLayout
			{
				HorizontalOptions= LayoutOptions.FillAndExpand,
				Children=
				{
					stackLayoutCal,
					popup,
				}
			};

			Content = absLay;
		}

		/// <summary>
		/// Builds one row: a previous arrow, then model.dayNumber day columns, then a next arrow.
		/// With dayNumber 7 the row has 9 children. The count is read once, so a later change to
		/// dayNumber doesn't add or remove columns.
		/// </summary>
		StackLayout slDates()
		{
			var stackHorDates = new StackLayout {
				Spacing=0,
				HorizontalOptions= LayoutOptions.FillAndExpand,
				Orientation=StackOrientation.Horizontal
			};

			#region Previous item
			var previousBtn = new Image (){ WidthRequest = 60, Source="ic_action_previous_item.png" };
			var tapGesture = new TapGestureRecognizer();
			tapGesture.SetBinding(TapGestureRecognizer.CommandProperty,"prevTapped");
			previousBtn.GestureRecognizers.Add(tapGesture);
			#endregion

			#region Add dates
			stackHorDates.Children.Add (previousBtn);
			// The column index i is each column's identity. It is the converter parameter for
			// every label binding and the command parameter for dayView, so column 2 reaches the
			// model's converters and commands as 2.
			for (int i = 0; i < model.dayNumber; i++) {
				var stackvertDate = new StackLayout{
					Spacing=0,
					HorizontalOptions=LayoutOptions.FillAndExpand,
					VerticalOptions=LayoutOptions.CenterAndExpand,
				};

				var tapGestureGoToDay = new TapGestureRecognizer ();
				tapGestureGoToDay.SetBinding (TapGestureRecognizer.CommandProperty, "dayView");
				tapGestureGoToDay.CommandParameter = i;
				stackvertDate.GestureRecognizers.Add (tapGestureGoToDay);

				Label labelDate = new Label{ 
					HorizontalOptions=LayoutOptions.FillAndExpand,
					FontAttributes=FontAttributes.Bold,
					FontSize=20,
					XAlign=TextAlignment.Center,
					TextColor=Color.Gray
				};
				// Both the text and the colour of the date follow selectedDay through converters
				// that get i, so the whole strip redraws whenever selectedDay changes.
				labelDate.SetBinding (Label.TextProperty, new Binding ("selectedDay", BindingMode.OneWay, new AddDaysToSelectedDate (), i, "{0:dd}"));
				labelDate.SetBinding (Label.TextColorProperty, new Binding ("selectedDay", BindingMode.OneWay, new HighligthToday (), i));

				Label weekDay = new Label
				{ 
					HorizontalOptions=LayoutOptions.FillAndExpand,
					XAlign=TextAlignment.Center,
					TextColor=Color.Gray
				};

				// Phones get the short weekday name ("Mon"). Other devices get the full name
				// ("Monday").
				if (Device.Idiom == TargetIdiom.Phone) {
					weekDay.SetBinding (Label.TextProperty, new Binding ("selectedDay", BindingMode.OneWay, new AddDaysToSelectedDate (), i, "{0:ddd}"));
				} else 
					weekDay.SetBinding (Label.TextProperty, new Binding ("selectedDay", BindingMode.OneWay, new AddDaysToSelectedDate (), i, "{0:dddd}"));				

				weekDay.SetBinding (Label.TextColorProperty, new Binding ("selectedDay", BindingMode.OneWay, new HighligthToday (), i));
				// Column width is bound to CellWidth on the binding context, not fixed, so the
				// model controls how wide the day columns are.
				stackvertDate.SetBinding (VisualElement.WidthRequestProperty, "CellWidth");

				stackvertDate.Children.Add (labelDate);
				stackvertDate.Children.Add (weekDay);

				stackHorDates.Children.Add (stackvertDate);
			}
			#endregion

			#region Add nextitem icon
			var nextBtn = new Image (){ WidthRequest = 60, Source="ic_action_next_item.png" };
			var tapGestureNextItem = new TapGestureRecognizer();
			tapGestureNextItem.SetBinding(TapGestureRecognizer.CommandProperty,"nextTapped");
			nextBtn.GestureRecognizers.Add(tapGestureNextItem);
			stackHorDates.Children.Add (nextBtn);
			#endregion
			return stackHorDates;
		}

		/// <summary>
		/// The popup body: an Add Event button over a list of the selected events. Tapping an item
		/// runs eventSelected instead of using list selection.
		/// </summary>
		Xamarin.Forms.View selectedEvents()
		{			
			var btnAddEvent = new Button {
				Text = "Add Event",
				HorizontalOptions=LayoutOptions.FillAndExpand,
				BackgroundColor=Color.FromHex("3498DB")
			};
			btnAddEvent.SetBinding (Button.CommandProperty, "addEvent");

			var listView = new BindableListView();
			listView.ItemTemplate = new DataTemplate(eventsCell);
			listView.SetBinding(BindableListView.ItemsSourceProperty, "selectedEvents");
			listView.SetBinding(BindableListView.ItemClickedCommandProperty, "eventSelected");


			var stackVertSelectedEvents = new StackLayout { 
				HorizontalOptions= LayoutOptions.FillAndExpand,
				VerticalOptions = LayoutOptions.FillAndExpand,
				BackgroundColor=Color.White,
				Spacing=10,
				Padding=new Thickness(10,10),
				Children = {
					btnAddEvent,
					listView,
				},
			};
			return stackVertSelectedEvents;
		}

		/// <summary>
		/// The DataTemplate calls this once for each cell it needs, so model.selectedTime is read
		/// each time a cell is built, not when the template is set.
		/// </summary>
		ViewCell eventsCell()
		{
			var label = new Label{ };
			label.SetBinding(Label.TextProperty, "EventTitle");
			label.LineBreakMode = LineBreakMode.TailTruncation;

			var labelEventNote = new Label { Opacity=0.5 };
			labelEventNote.SetBinding(Label.TextProperty, "EventNote");
			labelEventNote.LineBreakMode = LineBreakMode.TailTruncation;

			var stackEventTitleAndNote = new StackLayout {
				Spacing=2,
				HorizontalOptions=LayoutOptions.FillAndExpand,
				VerticalOptions=LayoutOptions.Center,
				Children = {
					label,
					labelEventNote
				},
				IsClippedToBounds=true,
			};
				
			var labelDate = new Label{ 
				HorizontalOptions=LayoutOptions.EndAndExpand,
			};
			// Start and finish times go through ConvertDateTime with model.selectedTime as the
			// parameter. That value is copied into the binding, so a later change does not update
			// cells that already exist.
			labelDate.SetBinding (Label.TextProperty, new Binding ("EventDateTime", BindingMode.OneWay, new ConvertDateTime (), model.selectedTime));

			var labelDate2 = new Label { 
				HorizontalOptions=LayoutOptions.EndAndExpand
			};
			labelDate2.SetBinding (Label.TextProperty, new Binding ("FinishDateTime", BindingMode.OneWay, new ConvertDateTime (), model.selectedTime));

			var stackDates = new StackLayout { 
				Spacing=2,
				VerticalOptions= LayoutOptions.Center,
				WidthRequest=140,
				Children =
				{				
					labelDate,
					labelDate2
				}

			};
			var stackHorCell = new StackLayout {
				Orientation = StackOrientation.Horizontal,
				HorizontalOptions = LayoutOptions.FillAndExpand,
				VerticalOptions = LayoutOptions.FillAndExpand,
				Padding = new Thickness (5, 0, 0, 0),
				Children =
				{
					stackEventTitleAndNote,
					stackDates,
				}
			};

			var selectedColor = new CircleView {
				WidthRequest = 40,
				VerticalOptions = LayoutOptions.FillAndExpand,
			};
			// The colour dot takes its colour from the item's Color through ConvertToColor, with
			// 1.0 as the converter parameter.
			selectedColor.SetBinding (BoxView.ColorProperty, new Binding ("Color", BindingMode.OneWay, new  ConvertToColor(), 1.0));

			var cell = new ViewCell {
				View = new StackLayout {
					Orientation =StackOrientation.Horizontal,
					Spacing=0,
					Children =
					{
						selectedColor,
						stackHorCell,
					},
					HorizontalOptions=LayoutOptions.FillAndExpand,
					VerticalOptions=LayoutOptions.FillAndExpand
				}
			};
			return cell;
		}

		protected override bool OnBackButtonPressed ()
		{
			// Returning true consumes the back press. The first back press closes an open popup,
			// and only a back press with no popup open goes back to the previous page.
			if (model.showSelectedEvents == true) {
				model.showSelectedEvents = false;
				return true;
			} else 
				return base.OnBackButtonPressed ();

		}

		protected override async void OnAppearing ()
		{		
			base.OnAppearing ();
			await WaitAndExecute (1000, () => {
			});
		}

		public async Task WaitAndExecute(int milisec, System.Action actionToExecute)
		{
			await Task.Delay(milisec);
            var hour = System.DateTime.Now;
            // The scroll offset is 120 units per hour of the current time, and minutes are
            // ignored. At 14:45 it scrolls to 14 * 120 = 1680, and just after midnight it scrolls
            // to 0.
            var sec = hour.Hour * 120;
            await sv.ScrollToAsync(0, sec, true);
            
		}

	}
}
