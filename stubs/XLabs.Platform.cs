// Stand-in for XLabs.Platform, which NuGet does not serve: the device and display that App reads
// its dimensions from, and the inch helpers. AndroidDevice.CurrentDevice is a phone of 1080 x 1920
// pixels at 480 dpi with a scale of 3, so 360 x 640 device-independent units.
namespace XLabs.Platform.Device
{
	public interface IDisplay
	{
		int Width { get; }
		int Height { get; }
		double Xdpi { get; }
		double Ydpi { get; }
		double Scale { get; }
	}

	public interface IDevice
	{
		IDisplay Display { get; }
	}

	public class Display : IDisplay
	{
		public int Width { get; set; }
		public int Height { get; set; }
		public double Xdpi { get; set; }
		public double Ydpi { get; set; }
		public double Scale { get; set; }
	}

	public class AndroidDevice : IDevice
	{
		static AndroidDevice _currentDevice;

		public static IDevice CurrentDevice
		{
			get { return _currentDevice ?? (_currentDevice = new AndroidDevice()); }
		}

		public IDisplay Display { get; } = new Display { Width = 1080, Height = 1920, Xdpi = 480, Ydpi = 480, Scale = 3 };
	}

	public static class DisplayExtensions
	{
		public static double ScreenWidthInches(this IDisplay display)
		{
			return display.Width / display.Xdpi;
		}

		public static double ScreenHeightInches(this IDisplay display)
		{
			return display.Height / display.Ydpi;
		}

		public static double WidthRequestInInches(this IDevice device, double inches)
		{
			return inches * device.Display.Xdpi / device.Display.Scale;
		}

		public static double HeightRequestInInches(this IDevice device, double inches)
		{
			return inches * device.Display.Ydpi / device.Display.Scale;
		}
	}
}

namespace XLabs.Platform
{
	public partial class Resource
	{
		public partial class String
		{
			public static int ApplicationName;
			public static int Hello;
		}
	}
}
