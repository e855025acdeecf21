using OrganizeIt.DataModel;
using Xamarin.Forms;
using System;
using System.Windows.Input;
using System.Linq;

namespace OrganizeIt.ViewModel
{
    public class EventTypeModel : BaseModel
    {
        public EventTypeModel(){
            activeEventType = new EventType();
            color = Color.Blue; // default color is blue
            // Replaces the blue default with an unused random colour.
            autoColor();
        }

        public EventTypeModel(EventType et){
            activeEventType = et; // get a reference of the eventype model
            color = Color.FromHex(et.Color); // turns hexadecimal color from DB into type Color

            // decomposes the color for the numerical pickers
            // Same direct field writes as in autoColor. Components come as 0..1 doubles and are
            // scaled to 0..255, e.g. 0.5 * 255 = 127.5, which rounds to 128.
            _r = (int) Math.Round(color.R*255,0);
                OnPropertyChanged("r");
            _g = (int) Math.Round(color.G*255,0);
                OnPropertyChanged("g");
            _b = (int) Math.Round(color.B*255,0);
                OnPropertyChanged("b");
        }

        // properties
        private EventType _activeEventType;
        public EventType activeEventType {
            get { return _activeEventType; }
            set { SetProperty (ref _activeEventType, value); }
        }
        private int _r;
        public int r {
            get { return _r; }
            set { SetProperty (ref _r, value);
                updateColor();
                }
        }

        private int _g;
        public int g {
            get { return _g; }
            set { SetProperty (ref _g, value);
                updateColor();
            }
        }

        private int _b;
        public int b {
            get { return _b; }
            set { SetProperty (ref _b, value);
                updateColor();
            }
        }
        private int _update;
        public int update {
            get { return _update; }
            // The assigned value is ignored; setting this only recomputes color from r, g and b.
            set { updateColor();
                }
        }
        private Color _color;
        public Color color {
            get { return _color; }
            set { SetProperty (ref _color, value); }
        }

        // helper functions

        private void updateColor(){
            color = Color.FromRgb(r,g,b);
        }

        public ICommand newColor{
            get{
                return new Command(autoColor);
            }
        }

        private void autoColor(){
            String hex = "C6C6C6"; // default color
            int count = 1; // 1=true that such a string does not exist in the db; set default to avoid errors
            do{
                hex = randomColor();
                // Exact string match against stored colours; the loop repeats until a colour with
                // no match is drawn.
                count = App.DataAccess.db.Table<EventType>().Count(c => c.Color == hex);
            } while(count>0);
            color = Color.FromHex(hex);

            // decomposes the color for the numerical pickers
            // Writes the backing fields directly so the r, g and b setters don't each call
            // updateColor and rebuild color from a half-updated set of components; change notices
            // are then raised by hand.
            _r = (int) Math.Round(color.R*255,0);
                OnPropertyChanged("r");
            _g = (int) Math.Round(color.G*255,0);
                OnPropertyChanged("g");
            _b = (int) Math.Round(color.B*255,0);
                OnPropertyChanged("b");
        }

        private String randomColor(){
            Random random = new Random();
            // Next(0x1000000) yields 0..0xFFFFFF and X6 pads to six uppercase digits, so 255
            // becomes "#0000FF". This matches the "#RRGGBB" form saved in onSaveEventType, which
            // the duplicate check relies on.
            String hexValue = String.Format("#{0:X6}", random.Next(0x1000000));
            return hexValue;
        }

        public ICommand saveEventType{
            get{
                return new Command(onSaveEventType);
            }
        }

        private async void onSaveEventType(){

            // A description of only whitespace counts as empty.
            if(activeEventType.Description.Trim()==""){
                await BaseModel._currentPage.DisplayAlert("Error","Description required","Ok");
            } else {

                // Convert the color components to a hex string
                activeEventType.Color = String.Format("#{0:X2}{1:X2}{2:X2}",r,g,b);

                // Insert or Update the color
                if(activeEventType.Id == 0){
                    App.DataAccess.db.Insert(_activeEventType);
                }else{
                    App.DataAccess.db.Update(_activeEventType);
                }

                // Navigate back
                MessagingCenter.Send<EventTypeModel>(this,"EventTypeAdded");
                await BaseModel._currentPage.Navigation.PopAsync();

            }

        }
        public ICommand cancelEventType{
            get{
                return new Command(onCancelEventType);
            }
        }

        private async void onCancelEventType(){
            await BaseModel._currentPage.Navigation.PopAsync();
        }
    }
}
