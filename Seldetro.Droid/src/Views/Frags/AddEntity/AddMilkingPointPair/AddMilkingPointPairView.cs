/*
 * Shows the add-milking-point-pair form on top of BaseAddEntityView and adds behaviour to its cow
 * ID autocomplete field. The field starts with numeric input and the Next action, and each press
 * of Next switches the keyboard type between number and text. When the fragment is destroyed, it
 * passes false to the parent activity's HideActionBar and unsubscribes the editor handler.
 */
using Android.OS;
using Android.Runtime;
using Android.Text;
using Android.Views;
using Android.Views.InputMethods;
using Android.Widget;
using Seldetro.Core.Models.Enums;
using Seldetro.Core.Models.Enums.Error;
using Seldetro.Core.ViewModels;
using Seldetro.Core.ViewModels.AddEntity.MilkingPointPair;
using Seldetro.Droid.CustomControls;
using Seldetro.Droid.Views.Frags.AddEntity;
using MvvmCross.Platforms.Android.Presenters.Attributes;
using AppCompat = Android.Support.V7.App.AppCompatActivity;

namespace Seldetro.Droid.Views.Frags.AddEntity.AddMilkingPointPair
{
    [MvxFragmentPresentation(typeof(MainViewModel), Resource.Id.content_frame, true, AddToBackStack = true, PopBackStackImmediateFlag = MvxPopBackStack.Inclusive)]
    [Register("AddMilkingPointPairView")]
    public class AddMilkingPointPairView : BaseAddEntityView<AddMilkingPointPairViewModel>
    {
        private CustomAutoCompleteTextView _cowIdAutoCompleteTextView;

        protected override int ResId => Resource.Layout.add_milking_point_pair_fragment_view;

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container,
            Bundle savedInstanceState)
        {
            base.OnCreateView(inflater, container, savedInstanceState);

            SetupCowIdAutocompleteTextView();

            return RootView;
        }

        private void SetupCowIdAutocompleteTextView()
        {
            _cowIdAutoCompleteTextView = RootView.FindViewById<CustomAutoCompleteTextView>(Resource.Id.milking_point_pait_input_acte_cow_id);

            // When the layout has no such field, no input type or handler is set.
            if (_cowIdAutoCompleteTextView == null)
                return;

            _cowIdAutoCompleteTextView.InputType = InputTypes.ClassNumber;
            _cowIdAutoCompleteTextView.ImeOptions = ImeAction.Next;
            // Subscribed here and removed in OnDestroy, so the text view stops calling this
            // fragment once it is gone.
            _cowIdAutoCompleteTextView.EditorAction += OnCowIdAutoCompleteAction;
        }

        private void OnCowIdAutoCompleteAction(object sender, TextView.EditorActionEventArgs e)
        {
            var view = sender as CustomAutoCompleteTextView;
            if (view != null && e.ActionId == ImeAction.Next)
            {
                // Toggles on every Next: starting from ClassNumber, the first press gives
                // ClassText and the second gives ClassNumber again. Any other input type also
                // becomes ClassNumber.
                view.InputType = view.InputType == InputTypes.ClassNumber ? InputTypes.ClassText : InputTypes.ClassNumber;
            }
        }

        public override void OnDestroy()
        {
            // Passes false, the opposite of the true that AddCowView passes to the same method
            // when it creates its view.
            ParentActivity.HideActionBar(false);
            _cowIdAutoCompleteTextView.EditorAction -= OnCowIdAutoCompleteAction;

            base.OnDestroy();
        }
    }
}
