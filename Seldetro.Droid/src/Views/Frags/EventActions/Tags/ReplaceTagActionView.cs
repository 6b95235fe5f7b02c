/*
 * Provides the Android view for the replace-tag action. It inflates a bound layout and finds the
 * tag autocomplete, the start date-time picker and the NFC animation. It also adds one binding to
 * the set that its base action view builds.
 */
using System;
using Android.OS;
using Android.Views;
using MvvmCross;
using MvvmCross.Platforms.Android.Presenters.Attributes;
using Seldetro.Core.ViewModels;
using Seldetro.Core.ViewModels.EventActions;
using Seldetro.Core.ViewModels.EventActions.Tags;
using Seldetro.Droid.CustomControls;
using MvvmCross.Platforms.Android.Binding.BindingContext;
using MvvmCross.Binding.BindingContext;
using Android.Runtime;

namespace Seldetro.Droid.Views.Frags.EventActions.Tags
{
	[MvxFragmentPresentation(typeof(MainViewModel), Resource.Id.content_frame,
					 true, MvxPopBackStack.Enabled)]
	[Register("ReplaceTagActionView")]
	public class ReplaceTagActionView
		: NfcTagScanActionView<ReplaceTagActionViewModel>
	{
		private View _rootView;
		private CustomAutoCompleteTextView _selectTagAutoComplete;

		public override View OnCreateView(
			LayoutInflater inflater, ViewGroup container,
			Bundle savedInstanceState)
		{
			base.OnCreateView(inflater, container, savedInstanceState);

			_rootView =
				this.BindingInflate(
					 Resource.Layout.ReplaceTagActionView,
					 null);

			//Initialize controls
			_selectTagAutoComplete = _rootView.FindViewById<CustomAutoCompleteTextView>(Resource.Id.custAutoCompleteTagSerialNumber);
			// StartDateTimeControl and _nfcGifImage are not declared here; they are members
			// inherited from the base view and are filled from this layout.
			StartDateTimeControl = _rootView.FindViewById<CustomControls.DateTime.CustomDateTimePickerControl>(Resource.Id.newActionStartDateTimeControl);
			_nfcGifImage = _rootView.FindViewById<Felipecsl.GifImageViewLib.GifImageView>(Resource.Id.NfcGifImage);

			return _rootView;
		}

		protected override void BindViewModelExtension(MvxFluentBindingDescriptionSet<BaseActionView<ReplaceTagActionViewModel>, ActionBaseViewModel> set)
		{
			// The set is typed to ActionBaseViewModel, so the view model is cast to reach
			// NfcViewModel. The view's DeleteDialogViewModel then follows
			// NfcViewModel.MessageDialogViewModel.
			set
				.Bind(this)
					.For(v => v.DeleteDialogViewModel)
					.To(vm => ((ReplaceTagActionViewModel)vm).NfcViewModel.MessageDialogViewModel);
		}
	}
}
