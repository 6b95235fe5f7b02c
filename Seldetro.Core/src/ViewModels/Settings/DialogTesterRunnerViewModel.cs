namespace Seldetro.Core.ViewModels.Settings
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Windows.Input;
    using Attributes;
    using Enums;
    using Models.Enums;
    using Models.Infra;
    using MvvmCross.Commands;

    /// <summary>
    /// Dev tool (Settings, Dev environment): lists the app's alert dialogs; a tap shows that dialog
    /// through the app's own dialog path.
    /// </summary>
    [Versioning(ViewModelType.DialogTesterRunnerViewModel)]
    public class DialogTesterRunnerViewModel : BaseViewModel<InitParams>
    {
        private ICommand _showDialogCommand;

        /// <summary>
        /// Every dialog type but Null, which means no dialog.
        /// </summary>
        public List<AlertDialogTypes> DialogTypes { get; } =
            Enum.GetValues(typeof(AlertDialogTypes)).Cast<AlertDialogTypes>().Where(t => t != AlertDialogTypes.Null).ToList();

        public ICommand ShowDialogCommand =>
            this._showDialogCommand = this._showDialogCommand ?? new MvxCommand<AlertDialogTypes>(this.OnShowDialog);

        /// <summary>
        /// The dialog's texts come from the compatibility service's model; it has no actions, so it
        /// shows its close button alone. A processing dialog is the one with an animation.
        /// </summary>
        private void OnShowDialog(AlertDialogTypes dialogType)
        {
            var alertModel = this.AppServices.CompatibiltyService.CreateAlertModel(dialogType);
            if (alertModel.GifAnimationName != null)
            {
                this.AppServices.NotifyUserProvider.ShowProcessingDialog(alertModel);
            }
            else
            {
                this.AppServices.NotifyUserProvider.ShowConfirmationDialog(alertModel);
            }
        }
    }
}
