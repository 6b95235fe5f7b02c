/*
 * Serves as the base for the add-cow wizard steps. It gives each step a TagForView map from error
 * field names to controls and binds HasError to the shared AddCowViewModel. Each change of
 * HasError reruns HandleError. HandleError first passes false to AppThemeUtil.SetErrorControl for
 * every registered control, then passes the current HasError for each control whose key appears as
 * a FieldName in ErrorsList. Subclasses fill the map in AddErrorsAction after calling
 * base.OnCreateView.
 */
using System.Collections.Generic;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Seldetro.Core.ViewModels.AddEntity.Animal;
using Seldetro.Droid.CustomViews;
using Seldetro.Droid.Utiles;
using MvvmCross.Binding.BindingContext;
using MvvmCross.Platforms.Android.Binding.BindingContext;

namespace Seldetro.Droid.Views.Frags.AddEntity.AddCow
{
    public abstract class AddCowStageBase : CustomMvxFragmentCache
    {
        private bool _hasError;

        protected abstract void AddErrorsAction();

        public bool HasError
        {
            get => _hasError;
            set
            {
                _hasError = value;
                HandleError();
            }
        }

        protected Dictionary<string, View> TagForView
        {
            get;
            set;
        }

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            var view = base.OnCreateView(inflater, container, savedInstanceState);

            // Created before the binding is applied, so HandleError finds a dictionary if the
            // binding pushes a value at once.
            TagForView = new Dictionary<string, View>();

            BindViewModel();

            return view;
        }

        void BindViewModel()
        {
            var set = this.CreateBindingSet<AddCowStageBase, AddCowViewModel>();

            set.Bind(this).For(v => v.HasError).To(vm => vm.HasError);

            set.Apply();
        }

        private void HandleError()
        {
            // Returns without touching any control when the view model is not an AddCowViewModel
            // or has no error list.
            if (!(ViewModel is AddCowViewModel viewModel) || viewModel.ErrorsList == null)
                return;

            foreach (var fieldView in TagForView.Values)
            {
                AppThemeUtil.SetErrorControl(fieldView, false);
            }

            foreach (var error in viewModel.ErrorsList)
            {
                // Errors for fields this step does not register, such as the other step's fields,
                // are skipped.
                if (TagForView.ContainsKey(error.FieldName))
                {
                    AppThemeUtil.SetErrorControl(TagForView[error.FieldName], HasError);
                }
            }
        }
    }
}
