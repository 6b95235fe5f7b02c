using Seldetro.Core.Interfaces;
using Seldetro.Droid.Helpers;
using MvvmCross.Droid.Support.V4;
using MvvmCross.ViewModels;

namespace Seldetro.Droid.Views.Frags
{
    /// <summary>
    /// A page whose view model asks for dialogs through a CurrentDialogViewModel the page binds.
    /// </summary>
    public abstract class DialogHostFragmentView<T> : BaseFragmentView<T> where T : MvxViewModel
    {
        private MvxDialogFragment _currentDialog;
        private IDialogViewModel _currentDialogViewModel;

        /// <summary>
        /// A non-null value replaces the open dialog with a new one for that view model.
        /// </summary>
        public IDialogViewModel CurrentDialogViewModel
        {
            get => _currentDialogViewModel;
            set
            {
                _currentDialogViewModel = value;
                if (_currentDialogViewModel != null)
                    _currentDialog = ViewFactory.ReplaceDialogView(_currentDialog, _currentDialogViewModel, FragmentManager);
            }
        }
    }
}
