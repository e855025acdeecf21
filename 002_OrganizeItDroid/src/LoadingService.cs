/*
 * Shows and hides a loading overlay on the shared Forms context. Each call is posted to the main
 * thread, so callers on any thread can use it.
 */
using AndroidHUD;
using Xamarin.Forms;

[assembly: Dependency(typeof(OrganizeIt.Droid.LoadingService))]
namespace OrganizeIt.Droid
{
    public class LoadingService : ILoadingService
    {
        public LoadingService()
        {
        }

        public void Show(string message = "")
        {
            // An empty message is passed on as null. Any other text, whitespace included, is shown
            // as given.
            if (message == "") message = null;
            Device.BeginInvokeOnMainThread(() =>
            {
                AndHUD.Shared.Show(Xamarin.Forms.Forms.Context, message, -1);
            });
            
        }

        public void Hide()
        {
            Device.BeginInvokeOnMainThread(() =>
            {
                AndHUD.Shared.Dismiss(Forms.Context);
            });
        }


    }
}
