/*
 * Compares app and server versions and drives the dialogs shown when they do not match. The server
 * check is asynchronous and takes version strings. The client check compares against a
 * SupportedClientVersionsModel for a given operating system. SetCompatibilityProperties and
 * SetDefaultProperties set the flag and the minimum server version that the two properties read
 * back.
 */
namespace Seldetro.Core.Interfaces
{
    using System;
    using System.Threading.Tasks;
    using Seldetro.Core.Enums;
    using Seldetro.Core.Models.Enums;
    using Seldetro.Core.Models.System.Login;

    public interface ICompatibilityService
    {
        Task<bool> IsServerVersionAllowed(string currentAppVersion, string serverVersion);

        void ShowServerUncompatibilityConfirmationDialog(string version, AlertDialogTypes updateVersionProcessing);

        void ShowServerUncompatibilityProcessingDialog(string version, AlertDialogTypes updateVersionProcessing);

        bool IsClientVersionAllowed(string current, SupportedClientVersionsModel supportedClient, DeviceOperationSystem os);

        void ShowClientUpdateVersionDialog(Func<Task> cancelAction = null);

        Task ClearCacheVariables();

        Task ShowServerUncompatibilityDialog(string dataDisplayVersion);

        void CloseAlertDialogIfOpen();

        AlertDialogModel CreateAlertModel(AlertDialogTypes alertDialogType);

        bool EnableServerVersionCompatible { get; }
        string MinimumServerVersion { get; }

        void SetCompatibilityProperties(bool enableServerVersionCompatible, string minimumServerVersion);
        void SetDefaultProperties();
    }
}
