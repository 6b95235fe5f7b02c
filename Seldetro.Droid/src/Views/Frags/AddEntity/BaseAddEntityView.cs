using System;
using System.Collections.Generic;
using Android.OS;
using Android.Views;
using Seldetro.Core.Models.Enums.Error;
using Seldetro.Core.ViewModels.AddEntity;
using Seldetro.Droid.Utiles;
using MvvmCross.Binding.BindingContext;

namespace Seldetro.Droid.Views.Frags.AddEntity
{
    /// <summary>
    /// Base of the add-entity forms: inflates the layout named by ResId into RootView, hides the
    /// action bar while the form is open, and marks the inputs that the view model's error list
    /// names, by field name (TagForView) or by error type (ErrorsAction).
    /// </summary>
    public abstract class BaseAddEntityView<T> : BaseFragmentView<T> where T : BaseAddEntityViewModel
    {
        private bool _hasError;

        protected abstract int ResId { get; }

        protected View RootView { get; private set; }

        protected Dictionary<string, View> TagForView { get; private set; }

        /// <summary>
        /// Read when an error is shown, so each entry returns the input of the current view.
        /// </summary>
        protected Dictionary<ErrorTypes, Func<View>> ErrorsAction { get; private set; }

        /// <summary>
        /// Every assignment re-applies the error styling.
        /// </summary>
        public bool HasError
        {
            get => _hasError;
            set
            {
                _hasError = value;
                HandleError();
            }
        }

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            base.OnCreateView(inflater, container, savedInstanceState);

            ParentActivity.HideActionBar(true);

            RootView = this.BindingInflate(ResId, null);

            // Filled before binding, because applying the binding can set HasError.
            TagForView = new Dictionary<string, View>();
            ErrorsAction = new Dictionary<ErrorTypes, Func<View>>();
            AddErrorsAction();

            BindViewModel();

            return RootView;
        }

        protected virtual void AddErrorsAction()
        {
        }

        private void BindViewModel()
        {
            var set = this.CreateBindingSet<BaseAddEntityView<T>, BaseAddEntityViewModel>();

            set.Bind(this).For(v => v.HasError).To(vm => vm.HasError);

            set.Apply();
        }

        private void HandleError()
        {
            if (ViewModel?.ErrorsList == null || TagForView == null)
                return;

            AppThemeUtil.SetErrorControls(ViewModel.ErrorsList, TagForView, ErrorsAction, HasError);
        }
    }
}
