/*
 * Content page that sets a title icon and binds to the given BaseModel. It passes itself to the
 * view model's OnAppearing each time it appears, before the base handler runs.
 */
using Xamarin.Forms;

using OrganizeIt.ViewModel;

namespace OrganizeIt.View
{
    public class BasePage : ContentPage
    {
        private readonly BaseModel _viewModel;

        public BasePage(BaseModel viewModel)
        {
            NavigationPage.SetTitleIcon(this, "notification.png");

            _viewModel = viewModel;
            BindingContext = viewModel;
        }

        protected override void OnAppearing()
        {
            _viewModel.OnAppearing(this);
            base.OnAppearing();
        }
    }
}
