/*
 * Builds the side menu page, bound to the NavigationModel, with a row of add, edit and delete
 * icons above a list of event types. Each list row shows the type's colour as a circle, its
 * description and detail, and a tick while it is selected. Taps on a row or an icon run commands
 * looked up by name on the model, so what a tap does is decided there.
 */
using Xamarin.Forms;
using OrganizeIt.Controls;
using OrganizeIt.ViewModel;

namespace OrganizeIt.View
{
    /// <summary>
    /// The side menu: the event types with their selection, and add, edit and delete. It is not a
    /// BasePage, so the models keep navigating from the calendar's NavigationPage.
    /// </summary>
    public class NavigationMenu : ContentPage
    {
        public NavigationMenu(NavigationModel model)
        {
            Title = "Menu";
            Icon = "ic_drawer.png";
            // Every binding made on this page resolves against the model, except those inside the
            // row template, which resolve against the row's own item.
            BindingContext = model;

            var types = new BindableListView();
            // The factory runs once for each row created, so every row gets its own views and
            // bindings.
            types.ItemTemplate = new DataTemplate(() =>
            {
                var color = new CircleView { WidthRequest = 40, VerticalOptions = LayoutOptions.FillAndExpand };
                // The row's Color passes through ConvertToColor with a parameter boxed as the
                // double 1, not the int 1.
                color.SetBinding(CircleView.ColorProperty, new Binding("Color",
                    BindingMode.OneWay, new ConvertToColor(), (double)1));

                var description = new Label();
                description.SetBinding(Label.TextProperty, "Description");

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

                // The tick shows whether the type is selected.
                var selected = new Image { Source = "ic_action_accept.png" };
                // isSelected is read from the row's item, so the tick follows whatever the model
                // marks as selected.
                selected.SetBinding(Image.IsVisibleProperty, "isSelected");

                return new ViewCell
                {
                    View = new StackLayout
                    {
                        Children = { color, labelsStack, selected },
                        Orientation = StackOrientation.Horizontal,
                        Spacing = 0,
                        HorizontalOptions = LayoutOptions.FillAndExpand,
                        VerticalOptions = LayoutOptions.FillAndExpand
                    }
                };
            });
            types.SetBinding(BindableListView.ItemsSourceProperty, "eventTypes");
            // BindableListView runs eventTypeSelected with the tapped event type, and only when
            // that command's CanExecute accepts it.
            types.SetBinding(BindableListView.ItemClickedCommandProperty, "eventTypeSelected");

            var add = new Image { Source = "ic_action_new.png", HorizontalOptions = LayoutOptions.CenterAndExpand };
            var addTap = new TapGestureRecognizer();
            addTap.SetBinding(TapGestureRecognizer.CommandProperty, "addEventType");
            add.GestureRecognizers.Add(addTap);

            var edit = new Image { Source = "ic_action_edit.png", HorizontalOptions = LayoutOptions.CenterAndExpand };
            // Only the icon's opacity follows editColor; the tap below is wired whatever that
            // value is.
            edit.SetBinding(Image.OpacityProperty, "editColor");
            var editTap = new TapGestureRecognizer();
            editTap.SetBinding(TapGestureRecognizer.CommandProperty, "editEventType");
            edit.GestureRecognizers.Add(editTap);

            var delete = new Image { Source = "ic_action_discard.png", HorizontalOptions = LayoutOptions.CenterAndExpand };
            delete.SetBinding(Image.OpacityProperty, "deleteColor");
            var deleteTap = new TapGestureRecognizer();
            deleteTap.SetBinding(TapGestureRecognizer.CommandProperty, "deleteEventType");
            delete.GestureRecognizers.Add(deleteTap);

            var actions = new StackLayout
            {
                Orientation = StackOrientation.Horizontal,
                HorizontalOptions = LayoutOptions.FillAndExpand,
                Padding = new Thickness(5, 5, 5, 5),
                Children = { add, edit, delete }
            };

            // Actions come first, so they stay at the top above the list.
            Content = new StackLayout
            {
                Children = { actions, types }
            };
        }
    }
}
