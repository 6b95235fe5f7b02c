using Android.OS;
using Android.Runtime;
using Android.Views;
using Seldetro.Core.ViewModels.Dev;
using MvvmCross.Droid.Support.V4;
using MvvmCross.Platforms.Android.Binding.BindingContext;

namespace Seldetro.Droid.Views.Frags.Dev
{
	/// <summary>
	/// Fonts tab of the developer resources screen; it shares the screen's view model.
	/// </summary>
	[Register("DevResourcesFontView")]
	public class DevResourcesFontView
		: MvxFragment<ResourcesViewModel>
	{
		public override View OnCreateView(
			LayoutInflater inflater, ViewGroup container,
			Bundle savedInstanceState)
		{
			base.OnCreateView(inflater, container, savedInstanceState);

			return this.BindingInflate(
				 Resource.Layout.DevResourcesFontView,
				 null);
		}
	}
}
