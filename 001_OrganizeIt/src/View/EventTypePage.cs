/*
 * Builds a form that edits one event type through the bindings of the EventTypeModel it is given:
 * two text entries, a colour swatch, three steppers for the red, green and blue components, a
 * random colour button, and save and cancel toolbar actions. Each control is bound by property
 * name, so its value and command come from the model and not from this page.
 */
using Xamarin.Forms;
using OrganizeIt.ViewModel;

namespace OrganizeIt.View
{
    /// <summary>
    /// Form page for one event type: description, detail and colour.
    /// </summary>
    public class EventTypePage : BasePage
    {
        public EventTypePage(EventTypeModel model) : base(model)
        {
            Title = "Event Type";

            var saveEventType = new ToolbarItem();
            saveEventType.Icon = "ic_action_accept.png";
            // The command is looked up by name on the binding context, so a misspelt name gives an
            // action that does nothing rather than an error.
            saveEventType.SetBinding(ToolbarItem.CommandProperty, "saveEventType");
            ToolbarItems.Add(saveEventType);

            var cancelEventType = new ToolbarItem();
            cancelEventType.Icon = "ic_action_cancel.png";
            cancelEventType.SetBinding(ToolbarItem.CommandProperty, "cancelEventType");
            ToolbarItems.Add(cancelEventType);

            var description = new Entry { Placeholder = "Description" };
            // Two-way, so each edit writes straight onto the activeEventType object, and the entry
            // follows changes that object announces.
            description.SetBinding(Entry.TextProperty, new Binding("activeEventType.Description", BindingMode.TwoWay));

            var detail = new Entry { Placeholder = "Detail" };
            detail.SetBinding(Entry.TextProperty, new Binding("activeEventType.Detail", BindingMode.TwoWay));

            var swatch = new BoxView { HeightRequest = 60, HorizontalOptions = LayoutOptions.FillAndExpand };
            // The swatch only reads color, so it changes only when the model raises a change under
            // that name.
            swatch.SetBinding(BoxView.ColorProperty, "color");

            var newColor = new Button { Text = "Random Color" };
            newColor.SetBinding(Button.CommandProperty, "newColor");

            Content = new StackLayout
            {
                Padding = new Thickness(5, 5, 5, 5),
                Children = { description, detail, swatch, colorPicker("Red", "r"), colorPicker("Green", "g"), colorPicker("Blue", "b"), newColor }
            };
        }

        /// <summary>
        /// One numerical picker: a stepper from 0 to 255 bound both ways to a colour component,
        /// with its value beside it.
        /// </summary>
        StackLayout colorPicker(string name, string component)
        {
            var label = new Label { Text = name, WidthRequest = 60, YAlign = TextAlignment.Center };

            var value = new Label { WidthRequest = 40, YAlign = TextAlignment.Center };
            value.SetBinding(Label.TextProperty, component);

            // The range 0 to 255 with a step of 1 keeps each component to the values of one colour
            // byte.
            var stepper = new Stepper { Maximum = 255, Minimum = 0, Increment = 1 };
            // Two-way, so moving the stepper writes the component back to the model, and the
            // model's changes move the stepper.
            stepper.SetBinding(Stepper.ValueProperty, new Binding(component, BindingMode.TwoWay));

            return new StackLayout
            {
                Orientation = StackOrientation.Horizontal,
                Children = { label, value, stepper }
            };
        }
    }
}
