/*
 * Base for add-entity screens: subclasses supply the save, close and validation logic, and the
 * base wires them to commands that are created on first use and then reused. It also keeps one
 * visible error message built from a failure result. SetErrorMessage hides the keyboard, stores
 * the failure list, translates the first failure's key, lets the subclass refocus, and then sets
 * ErrorMessage. Setting ErrorMessage also updates HasError. ClearError resets the message and the
 * list, but only while an error is showing.
 */
using System.Collections.Generic;
using Seldetro.Core.Models.Enums.Error;
using Seldetro.Core.Attributes;
using Seldetro.Core.Enums;
using MvvmCross.Commands;
using System;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Input;
using Seldetro.Core.Models.Errors;
using Seldetro.Core.Models.NavigationsArgs;
using Seldetro.Core.Models.Responses;
using Seldetro.Core.Helpers;
using Seldetro.Core.Infra.ExtensionMethods;

namespace Seldetro.Core.ViewModels.AddEntity {
    [Versioning(ViewModelType.BaseAddEntityViewModel)]
    public abstract class BaseAddEntityViewModel : BaseViewModel<AddEntityModelArgs> {
        #region Private Fields

        private bool _isSaveCommandEnabeld;
        private bool _hasError;
        private string _errorMessage;
        private ICommand _saveCommand;
        private ICommand _closeCommand;

        #endregion

        #region Abstract Methods

        protected abstract Task OnCloseCommand(bool sendAnalytic);
        protected abstract Task OnSaveCommand();
        protected abstract void ValidSaveCommand();
        #endregion
        #region Virtual Methods
        /// <summary>
        /// Hook with an empty body by default. SetErrorMessage calls it after ErrorsList is
        /// replaced and before the new message is assigned.
        /// </summary>
        protected virtual void FocuseSelectedIndex(){ }
        #endregion
        #region Public Properties
        public bool IsSaveCommandEnabeld {
            get => _isSaveCommandEnabeld;
            set {
                _isSaveCommandEnabeld = value;
                RaisePropertyChanged("IsSaveCommandEnabeld");
            }
        }
        public bool HasError {
            get => _hasError;
            set => SetProperty(ref _hasError, value);
        }
        public string ErrorMessage {
            get => _errorMessage;
            set {
                _errorMessage = value;
                // HasError is derived from the message: null or "" clears it, and any other text
                // sets it. ClearError relies on this flag to decide whether there is anything to
                // reset.
                HasError = !string.IsNullOrEmpty(_errorMessage);
                RaisePropertyChanged("ErrorMessage");
            }
        }
        public List<ErrorModel> ErrorsList { get; set; }

        public ICommand SaveCommand {
            get {
                // The command is built on the first read and the same instance is returned
                // afterwards, so bindings always see one command object.
                _saveCommand = _saveCommand ?? new MvxAsyncCommand(OnSaveCommand);
                return _saveCommand;
            }
        }
        public ICommand CloseCommand {
            get {
                // The close button always passes true, so closing through this command asks the
                // subclass to send its analytic.
                _closeCommand = _closeCommand ?? new MvxAsyncCommand(async () => await OnCloseCommand(true));
                return _closeCommand;
            }
        }

        #endregion

        #region Error Handling
        protected void ClearError() {
            // Nothing is cleared when no error is showing, so ErrorsList is left exactly as it
            // was.
            if (HasError == false)
                return;
            ErrorMessage = null;
            ErrorsList.Clear();
        }

        protected void SetErrorMessage(ErrorModelResult error) {
            try {
                AppServices.ApplicationProvider.HideKeyBoard();
                string newErorMessage;
                // A failure list is used only when the result is non-null and has at least one
                // failure. Only the first failure's key is translated into the message, while the
                // whole list goes to ErrorsList.
                if (LinqExtentionMethods.IsNotNull(error) && LinqExtentionMethods.IsNotNullOrEmpty(error.Failures)) {
                    var firstError = error.Failures.FirstOrDefault();
                    ErrorsList = error.Failures;
                    newErorMessage = ErrorHelper.GetErrorTypeTranslation(firstError?.Key) + Environment.NewLine;
                } else {
                    ErrorsList = new List<ErrorModel>();
                    // With no usable failures, the list is reset to empty and the translation is
                    // asked for a null key.
                    newErorMessage = ErrorHelper.GetErrorTypeTranslation(null) + Environment.NewLine;
                }
                FocuseSelectedIndex();
                ErrorMessage = newErorMessage;
            } catch (Exception e) {
                AppServices.LogService.HandleException(e);
            }
        }
        #endregion
    }
}
