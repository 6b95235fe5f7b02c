/*
 * Quick sort screen fragment that shows an animal entry field and keeps keyboard focus on it
 * whenever the view model is not loading. The view model's IsLoading is bound onto this fragment's
 * IsLoading, whose setter refocuses the field when loading ends, and OnResume does the same when
 * the screen returns. Pressing the keyboard's Next action switches the field between number and
 * text input.
 */
using Android.OS;
using Android.Views;
using Seldetro.Core.ViewModels.QuickSort;
using MvvmCross.Platforms.Android.Binding.BindingContext;
using MvvmCross.Platforms.Android.Presenters.Attributes;
using MvvmCross;
using Seldetro.Core.IProviders;
using Seldetro.Core.ViewModels;
using Android.Runtime;
using Seldetro.Droid.CustomControls;
using Seldetro.Droid.Extensions;
using Seldetro.Droid.Helpers;
using Android.Text;
using Android.Widget;
using Android.Views.InputMethods;
using MvvmCross.Binding.BindingContext;
using Seldetro.Core.Extensions;
using static MvvmCross.Platforms.Android.Binding.BindingContext.MvxBindingContextOwnerExtensions;

namespace Seldetro.Droid.Views.Frags.QuickSort
{
    [MvxFragmentPresentation(typeof(MainViewModel), Resource.Id.content_frame, true, popBackStack: MvxPopBackStack.PopUntil)]
    [Register("QuickSortView")]
    public class QuickSortView : BaseFragmentView<QuickSortViewModel>
    {
        private ViewGroup _rootView;

        private CustomAutoCompleteTextView _animalsAutoCompleteTextView;

        private bool _isLoading;

        /// <summary>
        /// Binding target for the view model's IsLoading. Setting it to false moves focus back to
        /// the animal field; setting it to true only records the value.
        /// </summary>
        public bool IsLoading
        {
            get => _isLoading;
            set
            {
                _isLoading = value;

                if (!_isLoading)
                {
                    _animalsAutoCompleteTextView?.FocusOnTextField();
                }
            }
        }

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            base.OnCreateView(inflater, container, savedInstanceState);

            ParentActivity.HideActionBar(true);

            _rootView = this.BindingInflate(Resource.Layout.fragment_quick_sort, null) as ViewGroup;

            _animalsAutoCompleteTextView = _rootView?.FindViewById<CustomAutoCompleteTextView>(Resource.Id.quicksort_animals_autoCompleteTextView);

            // The field lookup must come before setup and binding, because both the setup and the
            // IsLoading setter act on _animalsAutoCompleteTextView. If the field is not found,
            // both of them do nothing.
            SetupAnimalsAutoCompleteTextView();

            BindViewModel();

            return _rootView;
        }

        private void BindViewModel()
        {
            MvxFluentBindingDescriptionSet<QuickSortView, QuickSortViewModel> set = this.CreateBindingSet<QuickSortView, QuickSortViewModel>();

            set.Bind(this).For(v => v.IsLoading).To(vm => vm.IsLoading);

            set.Apply();
        }

        private void SetupAnimalsAutoCompleteTextView()
        {
            if (_animalsAutoCompleteTextView == null) return;

            // The field starts in numeric input with Next as its IME action, so the first Next
            // press reaches OnAnimalsEditorAction.
            _animalsAutoCompleteTextView.InputType = InputTypes.ClassNumber;
            _animalsAutoCompleteTextView.ImeOptions = ImeAction.Next;
            _animalsAutoCompleteTextView.EditorAction += OnAnimalsEditorAction;
        }

        public override void OnResume()
        {
            base.OnResume();

            // Focus is taken only when not loading, matching the setter, so the field does not
            // grab focus while a load is running.
            if (!IsLoading)
            {
                _animalsAutoCompleteTextView?.FocusOnTextField();
            }
        }

        public override void OnDestroy()
        {
            _animalsAutoCompleteTextView.EditorAction -= OnAnimalsEditorAction;
            base.OnDestroy();
        }

        /// <summary>
        /// Each Next press toggles the keyboard type. For example, the first press turns number
        /// into text and the second turns text back into number. Any input type other than number
        /// becomes number.
        /// </summary>
        private void OnAnimalsEditorAction(object sender, TextView.EditorActionEventArgs e)
        {
            if (sender is AutoCompleteTextView autoCompleteTextView && e.ActionId == ImeAction.Next)
            {
                autoCompleteTextView.InputType = autoCompleteTextView.InputType == InputTypes.ClassNumber
                                                ? InputTypes.ClassText
                                                : InputTypes.ClassNumber;
            }
        }
    }
}
