/*
 * A BoxView subclass that adds no members of its own.
 */
using Xamarin.Forms;
using OrganizeIt.ViewModel;
using OrganizeIt.DataModel;

namespace OrganizeIt.Controls
{
    public class CircleView : BoxView
    {
        public CircleView() : base()
        {
            
        }
    }
}
