/*
 * General event screen. It inflates its bound layout, keeps the description auto-complete field,
 * and registers that field under the tag "description" so the base class can reach it.
 */
using Android.OS;
using Android.Runtime;
using Android.Views;
using Seldetro.Core.ViewModels;
using Seldetro.Core.ViewModels.EventActions;
using MvvmCross.Platforms.Android.Binding.BindingContext;
using MvvmCross.Platforms.Android.Presenters.Attributes;

namespace Seldetro.Droid.Views.Frags.EventActions
{
    [MvxFragmentPresentation(typeof(MainViewModel), Resource.Id.content_frame, true)]
    [Register("GeneralEventActionView")]
    public class GeneralEventActionView : BaseActionView<GeneralEventActionViewModel>
    {
        private CustomControls.CustomAutoCompleteTextView _descriptionAutoComplete;
        public override View OnCreateView( LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            // Only the side effects of the base call are used; the returned view is the bound
            // inflation below.
            base.OnCreateView(inflater, container, savedInstanceState);
            var rootView = this.BindingInflate(Resource.Layout.fragment_general_event_action, null);
            _descriptionAutoComplete = rootView.FindViewById<CustomControls.CustomAutoCompleteTextView>(Resource.Id.descriptionAutoComplete);
            return rootView;
        }

        protected override void AddErrorsAction()
        {
            base.AddErrorsAction();
            // This registers the view object itself rather than a lambda, so the field must
            // already be set when it runs, unlike the ErrorsAction entries that read their fields
            // lazily.
            TagForView.Add("description", _descriptionAutoComplete);
        }
    }
}
