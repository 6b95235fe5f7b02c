/*
 * Shows the create-group form on top of BaseAddEntityView, which supplies RootView for the layout
 * named by ResId. The form's two text fields are found lazily from RootView, and each is
 * registered twice. TagForView keys them by the field name that the view model reports.
 * ErrorsAction keys them by error type, mapping each of the seven group errors to the field it
 * concerns.
 */
using Android.Runtime;
using Android.Views;
using Android.Widget;
using Seldetro.Core.Models.Enums;
using Seldetro.Core.Models.Enums.Error;
using Seldetro.Core.ViewModels;
using Seldetro.Core.ViewModels.AddEntity.Group;
using Seldetro.Droid.Views.Frags.AddEntity;
using MvvmCross.Platforms.Android.Presenters.Attributes;
using Android.OS;

namespace Seldetro.Droid.Views.Frags.AddEntity.AddGroup
{
    [MvxFragmentPresentation(typeof(MainViewModel), Resource.Id.content_frame, true, AddToBackStack = true, PopBackStackImmediateFlag = MvxPopBackStack.Inclusive)]
    [Register("CreateGroupView")]
    public class CreateGroupView : BaseAddEntityView<CreateGroupViewModel>
    {
        private EditText _txtGroupName;
        private EditText _txtGroupNumber;

        /// <summary>
        /// Looks the view up on first access and caches it, so RootView must already be inflated by
        /// then.
        /// </summary>
        public EditText TxtGroupName
            => _txtGroupName ?? (_txtGroupName = RootView.FindViewById<EditText>(Resource.Id.add_group_input_et_group_name));

        public EditText TxtGroupNumber
            => _txtGroupNumber ?? (_txtGroupNumber = RootView.FindViewById<EditText>(Resource.Id.add_group_input_et_num_of_group));

        protected override int ResId => Resource.Layout.add_group_fragment_view;

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container,
        Bundle savedInstanceState)
        {
            // The value returned by the base call is not used; RootView is returned instead.
            base.OnCreateView(inflater, container, savedInstanceState);

            return RootView;
        }

        protected override void AddErrorsAction()
        {
            // Entries from the base are added first, and the group entries are appended after
            // them.
            base.AddErrorsAction();

            TagForView.Add("groupName", TxtGroupName);
            TagForView.Add("groupNumber", TxtGroupNumber);

            // Each entry holds a function rather than the view, so the field is only looked up
            // when an error is handled. Four name errors map to the name field and three number
            // errors to the number field.
            ErrorsAction.Add(ErrorTypes.GroupNameCannotBeEmpy, () => TxtGroupName);
            ErrorsAction.Add(ErrorTypes.GroupNameGreaterThanMaxLength, () => TxtGroupName);
            ErrorsAction.Add(ErrorTypes.DidNotEnterEnoughTwoCharacters, () => TxtGroupName);
            ErrorsAction.Add(ErrorTypes.TheFieldContainsForbiddenSigns, () => TxtGroupName);
            ErrorsAction.Add(ErrorTypes.GroupNumberCannotBeEmpy, () => TxtGroupNumber);
            ErrorsAction.Add(ErrorTypes.GroupNumberShouldNotBeNegative, () => TxtGroupNumber);
            ErrorsAction.Add(ErrorTypes.GroupNumberAlreadyExist, () => TxtGroupNumber);

        }
    }

}
