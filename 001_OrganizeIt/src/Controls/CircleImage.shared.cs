/*
 * An Image that carries a bindable command and parameter, and runs that command whenever something
 * calls ImageTap.
 */
namespace OrganizeIt.Controls
{
	using Xamarin.Forms;
	using System.Windows.Input;
	using System;

    public class CircleImage:Image
    {
		public static BindableProperty ImageTappedCommandProperty =
			BindableProperty.Create<CircleImage,ICommand>(p=>p.ImageTappedCommand, null);
		public static BindableProperty ImageTappedParameterProperty =
			BindableProperty.Create<CircleImage,object>(p=>p.ImageTappedParameter, null);
		public object ImageTappedParameter{
			get{ return GetValue (ImageTappedParameterProperty); }
			set{ SetValue (ImageTappedParameterProperty, value); }
		}
		public ICommand ImageTappedCommand { 
			get{ return (ICommand)GetValue (ImageTappedCommandProperty); } 
			set{ SetValue (ImageTappedCommandProperty, value); }
		}

		/// <summary>
		/// Runs the command with the bound parameter when one is set, and otherwise passes the
		/// tap's EventArgs as the argument. With no command bound, nothing happens.
		/// </summary>
		public void ImageTap(EventArgs e){
			if (ImageTappedCommand != null) {
				if (ImageTappedParameter != null) 
					ImageTappedCommand.Execute (ImageTappedParameter);
				else
					ImageTappedCommand.Execute (e);
			}
		}
    }
}
