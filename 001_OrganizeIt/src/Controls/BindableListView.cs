using System.Windows.Input;
using Xamarin.Forms;

namespace OrganizeIt.Controls
{
    public class BindableListView : ListView
    {
        public static BindableProperty ItemClickedCommandProperty =
            BindableProperty.Create<BindableListView, ICommand>(o => o.ItemClickedCommand, default(ICommand), BindingMode.OneWay);
        public ICommand ItemClickedCommand
        {
            get { return (ICommand)GetValue(ItemClickedCommandProperty); }
            set { SetValue(ItemClickedCommandProperty, value); }
        }

        public BindableListView()
            : base()
        {
            // Every tapped row runs the bound command, with the row's item as its argument.
            ItemTapped += OnItemTapped;
        }

        /// <summary>
        /// Does nothing when no command is bound or when CanExecute rejects the tapped item.
        /// </summary>
        private void OnItemTapped(object sender, ItemTappedEventArgs e)
        {
            if (ItemClickedCommand != null && ItemClickedCommand.CanExecute(e.Item))
            {
                ItemClickedCommand.Execute(e.Item);
            }
        }
    }
}
