// Stand-in for XLabs.Forms, which NuGet does not serve: the calendar view that BindableCalendar
// extends. It shows the month of SelectedDate as one button a day within MinDate..MaxDate, with
// buttons to the previous and next month when ShowNavigationArrows is set. A day's button makes it
// SelectedDate and raises DateSelected. The styling properties are kept but draw nothing.
using System;
using Xamarin.Forms;

namespace XLabs.Forms.Controls
{
	public class CalendarView : ContentView
	{
		public enum BackgroundStyle
		{
			Fill,
			CircleFill,
			CircleOutline
		}

		DateTime? _selectedDate;
		DateTime _displayedMonth = DateTime.Today;
		bool _showNavigationArrows;

		public event EventHandler<DateTime> DateSelected;

		public CalendarView()
		{
			MinDate = DateTime.MinValue;
			MaxDate = DateTime.MaxValue;
			ShowMonth(_displayedMonth);
		}

		public DateTime MinDate { get; set; }
		public DateTime MaxDate { get; set; }
		public Color HighlightedDateBackgroundColor { get; set; }
		public bool ShouldHighlightDaysOfWeekLabels { get; set; }
		public BackgroundStyle SelectionBackgroundStyle { get; set; }
		public BackgroundStyle TodayBackgroundStyle { get; set; }
		public Color TodayDateBackgroundColor { get; set; }
		public DayOfWeek[] HighlightedDaysOfWeek { get; set; }
		public Font MonthTitleFont { get; set; }

		public bool ShowNavigationArrows
		{
			get { return _showNavigationArrows; }
			set { _showNavigationArrows = value; ShowMonth(_displayedMonth); }
		}

		public DateTime? SelectedDate
		{
			get { return _selectedDate; }
			set
			{
				_selectedDate = value;
				if (value.HasValue)
					ShowMonth(value.Value);
			}
		}

		/// <summary>
		/// Builds the month from Forms buttons and a label set as Content, where XLabs draws its
		/// calendar through a platform renderer, so tests can click a day's button by its number.
		/// </summary>
		void ShowMonth(DateTime month)
		{
			_displayedMonth = new DateTime(month.Year, month.Month, 1);
			var header = new StackLayout { Orientation = StackOrientation.Horizontal };
			var previous = _displayedMonth.AddMonths(-1);
			var next = _displayedMonth.AddMonths(1);
			if (ShowNavigationArrows && _displayedMonth.AddDays(-1) >= MinDate.Date)
				header.Children.Add(new Button { Text = "<", Command = new Command(() => ShowMonth(previous)) });
			header.Children.Add(new Label { Text = _displayedMonth.ToString("MMMM yyyy") });
			if (ShowNavigationArrows && next <= MaxDate.Date)
				header.Children.Add(new Button { Text = ">", Command = new Command(() => ShowMonth(next)) });

			var days = new Grid();
			for (var day = _displayedMonth; day < next; day = day.AddDays(1))
			{
				if (day < MinDate.Date || day > MaxDate.Date)
					continue;
				var date = day;
				var button = new Button { Text = day.Day.ToString(), Command = new Command(() => OnDateTapped(date)) };
				int week = (day.Day - 1 + (int)_displayedMonth.DayOfWeek) / 7;
				days.Children.Add(button, (int)day.DayOfWeek, week);
			}
			Content = new StackLayout { Children = { header, days } };
		}

		void OnDateTapped(DateTime date)
		{
			SelectedDate = date;
			var handler = DateSelected;
			if (handler != null)
				handler(this, date);
		}
	}
}

namespace XLabs.Forms
{
	public partial class Resource
	{
		public partial class Color
		{
			public static int calendar_active_month_bg;
			public static int calendar_bg;
			public static int calendar_divider;
			public static int calendar_highlighted_day_bg;
			public static int calendar_inactive_month_bg;
			public static int calendar_selected_day_bg;
			public static int calendar_selected_range_bg;
			public static int calendar_text_active;
			public static int calendar_text_inactive;
			public static int calendar_text_selected;
			public static int calendar_text_selector;
			public static int calendar_text_unselectable;
		}

		public partial class Dimension
		{
			public static int calendar_day_headers_paddingbottom;
			public static int calendar_month_title_bottommargin;
			public static int calendar_month_topmargin;
			public static int calendar_text_medium;
			public static int calendar_text_small;
		}

		public partial class Drawable
		{
			public static int ad16;
			public static int calendar_bg_selector;
		}

		public partial class Id
		{
			public static int calendar_grid;
			public static int calendar_view;
			public static int left_arrow;
			public static int right_arrow;
			public static int title;
		}

		public partial class Layout
		{
			public static int calendar_pager_layout;
			public static int calendar_picker;
			public static int dialog;
			public static int month;
			public static int week;
		}

		public partial class String
		{
			public static int ApplicationName;
			public static int Hello;
			public static int day_name_format;
			public static int full_date_format;
			public static int invalid_date;
			public static int library_name;
			public static int month_name_format;
		}

		public partial class Style
		{
			public static int CalendarCell;
			public static int CalendarCell_CalendarDate;
			public static int CalendarCell_DayHeader;
			public static int CalendarTitle;
		}
	}
}
