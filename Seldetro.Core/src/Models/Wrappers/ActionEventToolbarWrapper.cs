/*
 * Bindable toolbar state for an action screen: a title and two visibility flags that notify
 * bindings through SetProperty, plus three commands that each wrap an async delegate supplied by
 * the caller. The delegates are fixed at construction. Each command is built on first read and
 * then cached, so bindings always receive the same instance. The two-argument constructor leaves
 * the save-preferences delegate null, and HasSavePreferencesButton is set independently of whether
 * that delegate was given.
 */
using System;
using System.Runtime.CompilerServices;
using System.Threading.Tasks;
using System.Windows.Input;
using MvvmCross.Commands;
using MvvmCross.ViewModels;

namespace Seldetro.Core.Models.Wrappers
{
    public class ActionEventToolbarWrapper : MvxNotifyPropertyChanged
    {
        private readonly Func<Task> OnCancel;
        private readonly Func<Task> OnApplyWithoutSavingCommand;
        private readonly Func<Task> SavePreferencesCommand;
        private bool _hasMenu;
        private bool _hasSavePreferencesButton;
        private string _title;
        private ICommand _cancelCommand;
        private ICommand _applyWithoutSavingCommand;
        private ICommand _savePreferencesAsyncCommand;

        public ActionEventToolbarWrapper(Func<Task> cancelCommand, Func<Task> applyWithoutSavingCommand)
        {
            OnCancel = cancelCommand;
            OnApplyWithoutSavingCommand = applyWithoutSavingCommand;
        }

        /// <summary>
        /// Chains to the two-delegate constructor first, then stores the save delegate.
        /// </summary>
        public ActionEventToolbarWrapper(Func<Task> cancelCommand, Func<Task> applyWithoutSavingCommand, Func<Task> savePreferencesAsyncCommand) : this(cancelCommand, applyWithoutSavingCommand)
        {
            SavePreferencesCommand = savePreferencesAsyncCommand;
        }

        public bool HasMenu
        {
            get => _hasMenu;
            set => SetProperty(ref _hasMenu, value);
        }

        public bool HasSavePreferencesButton
        {
            get => _hasSavePreferencesButton;
            set => SetProperty(ref _hasSavePreferencesButton, value);
        }

        public string Title
        {
            get => _title;
            set => SetProperty(ref _title, value);
        }

        /// <summary>
        /// The wrapped delegate is whatever was passed to the constructor, because the backing
        /// fields are readonly and cannot be replaced later.
        /// </summary>
        public ICommand CancelCommand => _cancelCommand ?? (_cancelCommand = new MvxAsyncCommand(OnCancel));

        public ICommand ApplyWithoutSavingCommand => _applyWithoutSavingCommand ?? (_applyWithoutSavingCommand =
                                                         new MvxAsyncCommand(OnApplyWithoutSavingCommand));

        /// <summary>
        /// With the two-argument constructor, the delegate wrapped here is null.
        /// </summary>
        public ICommand SavePreferencesAsyncCommand => _savePreferencesAsyncCommand ??
                                                       (_savePreferencesAsyncCommand =
                                                           new MvxAsyncCommand(SavePreferencesCommand));
    }
}
