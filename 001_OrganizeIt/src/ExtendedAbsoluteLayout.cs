/*
 * AbsoluteLayout with one settable integer index property and nothing else.
 */
using Xamarin.Forms;

namespace OrganizeIt
{
    public class ExtendedAbsoluteLayout : AbsoluteLayout
    {
        public int index { get; set; }

        public ExtendedAbsoluteLayout()
        {
            
        }
    }
}
