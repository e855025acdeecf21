// Stand-in for Xamarin.Forms' Android platform, which needs an Android SDK this machine lacks.
// Forms.Init sets Forms.Context, the platform services (Android, a phone, BeginInvokeOnMainThread
// runs the action) and a system resources provider, and registers what the app's assemblies export.
// LoadApplication starts the app and shows its MainPage; the page that shows gets SendAppearing and
// the page that leaves SendDisappearing, at start and at each push and pop. The back key goes to
// MainPage.SendBackButtonPressed(). The renderer bases are plain: drawing is the host's.
using System;
using System.ComponentModel;
using System.IO;
using System.Threading;
using System.Threading.Tasks;
using Xamarin.Forms.Internals;

namespace Xamarin.Forms
{
	public static class Forms
	{
		public static global::Android.Content.Context Context { get; private set; }

		public static void Init(global::Android.Content.Context activity, global::Android.OS.Bundle bundle)
		{
			Context = activity;
			Device.PlatformServices = new Platform.Android.AndroidPlatformServices();
			// The idiom is always Phone here, where Xamarin.Forms picks Tablet when the device's
			// screen is large.
			Device.SetIdiom(TargetIdiom.Phone);
			DependencyService.Register<ISystemResourcesProvider, Platform.Android.SystemResourcesProvider>();
			Registrar.RegisterAll(new[] { typeof(ExportRendererAttribute) });
		}
	}

	[AttributeUsage(AttributeTargets.Assembly, AllowMultiple = true)]
	public sealed class ExportRendererAttribute : HandlerAttribute
	{
		public ExportRendererAttribute(Type handler, Type target) : base(handler, target)
		{
		}
	}
}

namespace Xamarin.Forms.Platform.Android
{
	public class FormsApplicationActivity : global::Android.App.Activity
	{
		Application _application;

		protected void LoadApplication(Application application)
		{
			_application = application;
			Application.SetCurrentApplication(application);
			application.SendStart();
			Show(application.MainPage);
		}

		public override void OnBackPressed()
		{
			if (_application == null || !_application.MainPage.SendBackButtonPressed())
				base.OnBackPressed();
		}

		static void Show(Page page)
		{
			page.IsPlatformEnabled = true;
			var masterDetail = page as MasterDetailPage;
			if (masterDetail != null)
			{
				Show(masterDetail.Master);
				Show(masterDetail.Detail);
			}
			var navigation = page as NavigationPage;
			if (navigation != null)
			{
				navigation.Pushed += OnPushed;
				navigation.Popped += OnPopped;
				Show(navigation.CurrentPage);
			}
			page.SendAppearing();
		}

		static void OnPushed(object sender, NavigationEventArgs e)
		{
			var stack = ((NavigationPage)sender).Navigation.NavigationStack;
			stack[stack.Count - 2].SendDisappearing();
			Show(e.Page);
		}

		static void OnPopped(object sender, NavigationEventArgs e)
		{
			e.Page.SendDisappearing();
			((NavigationPage)sender).CurrentPage.SendAppearing();
		}
	}

	public class ElementChangedEventArgs<TElement> : EventArgs where TElement : Element
	{
		public ElementChangedEventArgs(TElement oldElement, TElement newElement)
		{
			OldElement = oldElement;
			NewElement = newElement;
		}

		public TElement OldElement { get; private set; }
		public TElement NewElement { get; private set; }
	}

	/// <summary>
	/// Nothing here sets Element or Control or calls OnElementChanged or OnElementPropertyChanged,
	/// unlike Xamarin.Forms, where setting the element does, so both stay null and a renderer's
	/// overrides never run.
	/// </summary>
	public class VisualElementRenderer<TElement> : global::Android.Views.View where TElement : VisualElement
	{
		public TElement Element { get; private set; }

		protected virtual void OnElementChanged(ElementChangedEventArgs<TElement> e)
		{
		}

		protected virtual void OnElementPropertyChanged(object sender, PropertyChangedEventArgs e)
		{
		}
	}

	public class ViewRenderer<TView, TNativeView> : VisualElementRenderer<TView> where TView : View where TNativeView : global::Android.Views.View
	{
		public TNativeView Control { get; private set; }
	}

	public class BoxRenderer : VisualElementRenderer<BoxView>
	{
	}

	public class ImageRenderer : ViewRenderer<Image, global::Android.Widget.ImageView>
	{
	}

	public class LabelRenderer : ViewRenderer<Label, global::Android.Widget.TextView>
	{
	}

	public class EntryRenderer : ViewRenderer<Entry, global::Android.Widget.EditText>
	{
	}

	public class EditorRenderer : ViewRenderer<Editor, global::Android.Widget.EditText>
	{
	}

	public static class ColorExtensions
	{
		/// <summary>
		/// Ignores self and always gives the default Android color, where Xamarin.Forms converts
		/// the Forms color's channels.
		/// </summary>
		public static global::Android.Graphics.Color ToAndroid(this Color self)
		{
			return new global::Android.Graphics.Color();
		}
	}

	public class SystemResourcesProvider : ISystemResourcesProvider
	{
		public IResourceDictionary GetSystemResources()
		{
			// Gives an empty dictionary, where Xamarin.Forms on Android fills in the Device.Styles
			// entries.
			return new ResourceDictionary();
		}
	}

	class AndroidPlatformServices : IPlatformServices
	{
		public bool IsInvokeRequired
		{
			get { return false; }
		}

		public string RuntimePlatform
		{
			get { return Device.Android; }
		}

		public OSAppTheme RequestedTheme
		{
			get { return OSAppTheme.Light; }
		}

		public void BeginInvokeOnMainThread(Action action)
		{
			action();
		}

		public System.Reflection.Assembly[] GetAssemblies()
		{
			return AppDomain.CurrentDomain.GetAssemblies();
		}

		public string GetHash(string input)
		{
			throw new NotSupportedException("The stand-in platform hashes nothing.");
		}

		public string GetMD5Hash(string input)
		{
			throw new NotSupportedException("The stand-in platform hashes nothing.");
		}

		public double GetNamedSize(NamedSize size, Type targetElementType, bool useOldSizes)
		{
			switch (size)
			{
				case NamedSize.Micro: return 10;
				case NamedSize.Small: return 14;
				case NamedSize.Large: return 22;
				default: return 18;
			}
		}

		public Color GetNamedColor(string name)
		{
			return Color.Default;
		}

		public void StartTimer(TimeSpan interval, Func<bool> callback)
		{
			throw new NotSupportedException("The stand-in platform has no timers.");
		}

		public SizeRequest GetNativeSize(VisualElement view, double widthConstraint, double heightConstraint)
		{
			// Every view measures 0 by 0 here, where Xamarin.Forms measures the native view.
			return new SizeRequest(new Size(0, 0));
		}

		public Ticker CreateTicker()
		{
			throw new NotSupportedException("The stand-in platform does not animate.");
		}

		public Task<Stream> GetStreamAsync(Uri uri, CancellationToken cancellationToken)
		{
			throw new NotSupportedException("The stand-in platform has no network.");
		}

		public IIsolatedStorageFile GetUserStoreForApplication()
		{
			throw new NotSupportedException("The stand-in platform has no isolated storage.");
		}

		public void OpenUriAction(Uri uri)
		{
			throw new NotSupportedException("The stand-in platform opens no URIs.");
		}

		public void QuitApplication()
		{
		}
	}
}
