/*
 * Shows the first step of the add-cow wizard. It inflates a bound layout and keeps references to
 * the cow ID, group spinner, birth date picker and lactation fields. Each of these is registered
 * under the field name that the shared AddCowViewModel uses in its errors, so the base class can
 * mark the matching control. It also listens for touches on the group spinner to drop focus and
 * hide the keyboard, and it removes that listener when the view is destroyed.
 */
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using Seldetro.Core.Helpers;
using Seldetro.Core.IProviders;
using Seldetro.Core.Models.Enums;
using Seldetro.Core.Models.Enums.Error;
using Seldetro.Core.ViewModels.AddEntity.Animal;
using Seldetro.Core.ViewModels.AddEntity.Group;
using Seldetro.Droid.Adapters;
using Seldetro.Droid.CustomControls;
using Seldetro.Droid.CustomControls.DateTime;
using Seldetro.Droid.CustomControls.Dialogs.WorkingList;
using Seldetro.Droid.CustomControls.Pager;
using Seldetro.Droid.CustomViews;
using Seldetro.Droid.Utiles;
using MvvmCross;
using MvvmCross.Binding.BindingContext;
using MvvmCross.Droid.Support.V4;
using MvvmCross.Droid.Support.V7.AppCompat.Widget;
using MvvmCross.Platforms.Android.Binding.BindingContext;
using MvvmCross.Platforms.Android.Presenters.Attributes;
using System;

namespace Seldetro.Droid.Views.Frags.AddEntity.AddCow
{
    public class AddCowStage1View : AddCowStageBase, View.IOnTouchListener
    {
        private CustomEditText _txtCowId;
        private MvxAppCompatSpinner _groupComobox;
        private CustomDateTimePickerControl _birthDatePicker;
        private View _rootView;
        private CustomEditText _txtLactation;

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container,
            Bundle savedInstanceState)
        {
            // Called first because the base creates TagForView and binds HasError; without it,
            // AddErrorsAction below would meet a null dictionary.
            base.OnCreateView(inflater, container, savedInstanceState);

            _rootView = this.BindingInflate(Resource.Layout.add_cow_stage_1, null);

            _txtCowId = _rootView.FindViewById<CustomEditText>(Resource.Id.add_cow_input_et_name);
            _groupComobox = _rootView.FindViewById<MvxAppCompatSpinner>(Resource.Id.add_cow_input_acs_group);
            _birthDatePicker = _rootView.FindViewById<CustomDateTimePickerControl>(Resource.Id.add_cow_input_ctdtpc_birth_date);
            _txtLactation = _rootView.FindViewById<CustomEditText>(Resource.Id.add_cow_input_et_lactation);

            _groupComobox.SetOnTouchListener(this);
            // The NFC test text box is part of the layout but is hidden on this step.
            _rootView.FindViewById<TextView>(Resource.Id.add_cow_stage1_test_etbox_access_nfc_device).Visibility = ViewStates.Gone;

            AddErrorsAction();

            return _rootView;
        }

        protected override void AddErrorsAction()
        {
            TagForView.Clear();

            // Keys must equal the FieldName values in the view model's errors; "animalName" is the
            // key for the cow ID field.
            TagForView.Add("animalName", _txtCowId);
            TagForView.Add("group", _groupComobox);
            TagForView.Add("birthDate", _birthDatePicker);
            TagForView.Add("lactation", _txtLactation);
        }

        public bool OnTouch(View v, MotionEvent e)
        {
            // Acts only on a press (Down) on a spinner; move and up events pass through untouched.
            if (v is MvxAppCompatSpinner && e.Action == MotionEventActions.Down)
            {

                _rootView.ClearFocus();
                Mvx.IoCProvider.Resolve<IApplicationProvider>().HideKeyBoard();
            }

            // Returning false leaves the event unconsumed, so the spinner still handles the touch
            // itself.
            return false;
        }

        public override void OnDestroyView()
        {
            base.OnDestroyView();

            if (_groupComobox != null)
            {
                // Detaches this fragment as the listener, so the spinner no longer holds a
                // reference to it once the view is gone.
                _groupComobox.SetOnTouchListener(null);
            }
        }
    }
}
