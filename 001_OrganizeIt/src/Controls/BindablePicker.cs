/*
 * Extends the picker so its choices and selection can be bound. Setting ItemsSource fills Items
 * with each object's string form, and selection stays in sync both ways. Picking an entry sets
 * SelectedItem to that entry's text. Setting SelectedItem moves SelectedIndex to the entry whose
 * text matches.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Xamarin.Forms;

namespace OrganizeIt.Controls
{
    [ContentProperty("ItemsSource")]
    public class BindablePicker : Picker
    {
        public static BindableProperty ItemsSourceProperty =
            BindableProperty.Create<BindablePicker, IEnumerable>(
                o => o.ItemsSource,
                default(IEnumerable),
                propertyChanged: OnItemsSourceChanged);

        public static BindableProperty SelectedItemProperty =
            BindableProperty.Create<BindablePicker, object>(
                o => o.SelectedItem,
                default(object),
                propertyChanged: OnSelectedItemChanged);

        public bool widthSet { get; set; }

        public BindablePicker()
        {
            SelectedIndexChanged += OnSelectedIndexChanged;
            widthSet = false;
        }

        public IEnumerable ItemsSource
        {
            get { return (IEnumerable)GetValue(ItemsSourceProperty); }
            set { SetValue(ItemsSourceProperty, value); }
        }

        public object SelectedItem
        {
            get { return GetValue(SelectedItemProperty); }
            set { SetValue(SelectedItemProperty, value); }
        }

        static void OnItemsSourceChanged(BindableObject bindable, IEnumerable oldvalue, IEnumerable newvalue)
        {
            BindablePicker bpicker = bindable as BindablePicker;
            // Items are always cleared first, so a null source leaves the picker empty.
            bpicker.Items.Clear();
            if (newvalue != null)
            {
                foreach (object obj in newvalue)
                    bpicker.Items.Add(obj.ToString());
            }
        }

        void OnSelectedIndexChanged(object sender, EventArgs eventArgs)
        {
            // An index outside Items, such as -1 for no selection, sets SelectedItem to null.
            // Otherwise it gets the shown string, not the source object it came from.
            if (SelectedIndex < 0 || SelectedIndex > Items.Count - 1)
                SelectedItem = null;
            else
                SelectedItem = Items[SelectedIndex];
        }

        static void OnSelectedItemChanged(BindableObject bindable, object oldvalue, object newvalue)
        {
            BindablePicker bpicker = bindable as BindablePicker;
            // A null value leaves the current index unchanged. Text that is not in Items gives
            // IndexOf -1, which clears the selection.
            if (newvalue != null)
                bpicker.SelectedIndex = bpicker.Items.IndexOf(newvalue.ToString());
        }
    }
}
