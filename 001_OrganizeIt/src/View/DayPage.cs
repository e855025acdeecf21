/*
 * Builds a page that shows one day's events grouped by hour, bound to a DayModel passed in as the
 * view model. The constructor casts the model and lays out a date header above a grouped list. The
 * two template methods are handed to DataTemplate, so each row and each group header is built on
 * demand. Row cells need the model field set first, because their time converters read its
 * viewDate.
 */
using Xamarin.Forms;
using OrganizeIt.DataModel;
using OrganizeIt.ViewModel;
using OrganizeIt.Controls;

namespace OrganizeIt.View
{
	public class DayPage:BasePage
	{
		DayModel model;

		public DayPage (BaseModel viewModel) :base(viewModel)
		{
			// The cast throws InvalidCastException for any other BaseModel. model must be set
			// before the list creates cells, because eventsCell reads model.viewDate.
			model = (DayModel)viewModel;
			Title = "Day At A Glance";
			Label lblDate = new Label {
				HorizontalOptions = LayoutOptions.CenterAndExpand,
				FontSize = 24,
				FontAttributes = FontAttributes.Bold,
			};
			// Shows the weekday, month name and year of viewDate, updating one way from the model.
			lblDate.SetBinding (Label.TextProperty, new Binding ("viewDate",
				BindingMode.OneWay, stringFormat: "{0: dddd, MMMM yyyy}"));

			BindableListView listEvents = new BindableListView ();
			listEvents.ItemTemplate = new DataTemplate (eventsCell);
			listEvents.SetBinding (ListView.ItemsSourceProperty, "grouping");
			// Binds the list's item-clicked command to the model's eventSelected, which opens the
			// tapped event.
			listEvents.SetBinding (BindableListView.ItemClickedCommandProperty, new Binding ("eventSelected"));
			listEvents.IsGroupingEnabled = true;
			listEvents.GroupHeaderTemplate = new DataTemplate (groupingCell);

			Content = new StackLayout () {
				Padding = new Thickness (5,5,5,5),
				Children = { lblDate, listEvents }
			};		
		}

		private ViewCell groupingCell() {
			Label l = new Label(){
				HorizontalOptions = LayoutOptions.FillAndExpand,
				YAlign = TextAlignment.End,
				FontAttributes = FontAttributes.Bold
			};
			// Key is the group's hour as a DateTime; the format prints the hour and AM/PM, so
			// 14:00 shows as " 2:00 PM".
			l.SetBinding (Label.TextProperty, new Binding ("Key", BindingMode.OneWay, stringFormat: "{0: h:00 tt}"));
			return new ViewCell{ View = l };
		}

		private ViewCell eventsCell(){
			Label lblTitle = new Label ();
			lblTitle.SetBinding (Label.TextProperty, "EventTitle");
			lblTitle.LineBreakMode = LineBreakMode.TailTruncation;
			Label lblNote = new Label () { Opacity = 0.5 };
			lblNote.SetBinding (Label.TextProperty, "EventNote");
			lblNote.LineBreakMode = LineBreakMode.TailTruncation;

			StackLayout slText = new StackLayout () {
				Spacing = 2, 
				HorizontalOptions = LayoutOptions.FillAndExpand,
				VerticalOptions = LayoutOptions.Center,
				Children={ lblTitle, lblNote }, IsClippedToBounds= true
			};

			Label lblDate = new Label () {
				HorizontalOptions = LayoutOptions.EndAndExpand
			};
			// The converter compares the event's date with the viewed day, so an event on another
			// day gets an offset such as "(+1)" after its time.
			lblDate.SetBinding (Label.TextProperty, new Binding ("EventDateTime", BindingMode.OneWay,
				converter: new ConvertDateTime(), converterParameter: model.viewDate));
			Label lblFinish = new Label () {
				HorizontalOptions = LayoutOptions.EndAndExpand
			};
			lblFinish.SetBinding (Label.TextProperty, new Binding ("FinishDateTime", BindingMode.OneWay,
				converter: new ConvertDateTime(), converterParameter: model.viewDate));
			StackLayout slRight = new StackLayout () {
				Spacing = 2,
				VerticalOptions = LayoutOptions.Center,
				HorizontalOptions = LayoutOptions.EndAndExpand, WidthRequest = 120,
				Children = { lblDate, lblFinish }
			};
			StackLayout slMain = new StackLayout () {
				Orientation = StackOrientation.Horizontal,
				HorizontalOptions = LayoutOptions.FillAndExpand,
				VerticalOptions = LayoutOptions.FillAndExpand,
				Padding = new Thickness(5,0,0,0),
				Children = { slText, slRight }
			};

			CircleView cvState = new CircleView{WidthRequest=40,VerticalOptions=LayoutOptions.FillAndExpand};
			// The circle's fill comes from the item's Color, passed through ConvertToColor with
			// the parameter 1d.
			cvState.SetBinding(BoxView.ColorProperty,new Binding("Color", BindingMode.OneWay, new ConvertToColor(), 1d));

			return new ViewCell{ View = new StackLayout () { 
					Orientation = StackOrientation.Horizontal,
					Spacing = 0,
					Children = { 
						cvState, 
						slMain
					},
					HorizontalOptions = LayoutOptions.FillAndExpand, VerticalOptions = LayoutOptions.FillAndExpand
				} 
			};
		}
			
	}

}
