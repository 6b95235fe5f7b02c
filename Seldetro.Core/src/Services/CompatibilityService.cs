/*
 * Decides whether the server and client versions meet their minimums and walks the user through a
 * server upgrade in steps. Progress is kept in three cached flags: an update was requested, the
 * new version is ready for installation, and an install was requested.
 * ShowServerUncompatibilityDialog reads these flags to choose the next dialog, the dialog actions
 * write them, and ClearCacheVariables resets all three. Every dialog takes its texts from
 * translation keys derived from its AlertDialogTypes value, and each dialog closes itself before
 * its action runs.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Seldetro.Core.Converters;
using Seldetro.Core.Enums;
using Seldetro.Core.Helpers;
using Seldetro.Core.Infra;
using Seldetro.Core.Infra.ExtensionMethods;
using Seldetro.Core.Interfaces;
using Seldetro.Core.Interfaces.ApiServices;
using Seldetro.Core.IProviders;
using Seldetro.Core.Models.Enums;
using Seldetro.Core.Models.System.Login;
using MvvmCross;

namespace Seldetro.Core.Services
{
    /// <summary>
    /// Checks the server and app versions against their minimums and runs the server-upgrade
    /// dialogs: request the update, wait for the download, install it.
    /// </summary>
    public class CompatibilityService : ICompatibilityService
    {
        /// <summary>
        /// Resolved from the container on each access, so registrations made after construction are
        /// still found.
        /// </summary>
        private INotifyUserProvider NotifyUserProvider => Mvx.IoCProvider.Resolve<INotifyUserProvider>();

        private ISetupApiService SetupApi => Mvx.IoCProvider.Resolve<IApiService>().Setup;

        private ILogService LogService => Mvx.IoCProvider.Resolve<ILogService>();

        /// <summary>
        /// Both properties change only through SetCompatibilityProperties, and the constructor sets
        /// their defaults through SetDefaultProperties.
        /// </summary>
        public bool EnableServerVersionCompatible { get; private set; }

        public string MinimumServerVersion { get; private set; }

        public CompatibilityService()
        {
            SetDefaultProperties();
        }

        public void SetCompatibilityProperties(bool enableServerVersionCompatible, string minimumServerVersion)
        {
            EnableServerVersionCompatible = enableServerVersionCompatible;
            MinimumServerVersion = minimumServerVersion;
        }

        /// <summary>
        /// The check is on, and the minimum is the lowest version any view model supports.
        /// </summary>
        public void SetDefaultProperties()
        {
            SetCompatibilityProperties(true, AppConsts.VersionNumber.V1_0);
        }

        /// <summary>
        /// Callers pass the minimum server version as the first argument. A minimum that does not
        /// parse sets no limit; a server version that does not parse is refused.
        /// </summary>
        public Task<bool> IsServerVersionAllowed(string currentAppVersion, string serverVersion)
        {
            // serverVersion goes into IsAtLeast as the version being checked, and
            // currentAppVersion as the minimum. For example, IsServerVersionAllowed("2.1",
            // "2.0.5") gives false, because 2.0.5 is below 2.1.
            return Task.FromResult(IsAtLeast(serverVersion, currentAppVersion));
        }

        /// <summary>
        /// The server declares the minimum app version per operating system; without one every
        /// version is allowed.
        /// </summary>
        public bool IsClientVersionAllowed(string current, SupportedClientVersionsModel supportedClient, DeviceOperationSystem os)
        {
            // Any os other than IOS reads the Android minimum. A null supportedClient gives a null
            // minimum, which does not parse, so the client is allowed.
            var minimum = os == DeviceOperationSystem.IOS ? supportedClient?.MinMobileIOSVersion : supportedClient?.MinMobileAndroidVersion;
            return IsAtLeast(current, minimum);
        }

        /// <summary>
        /// Update opens the store page of the app; cancelAction runs when the user declines.
        /// </summary>
        public void ShowClientUpdateVersionDialog(Func<Task> cancelAction = null)
        {
            var os = Mvx.IoCProvider.Resolve<IDeviceInfoProvider>().GetDeviceOperationSystem();
            // Any operating system other than IOS gets the Android store url.
            var storeUrl = os == DeviceOperationSystem.IOS ? AppConsts.Url.IOS_Store_Url : AppConsts.Url.Andorid_Store_Url;

            NotifyUserProvider.ShowStandardConfirmationDialog(
                GetTranslation("ClientUpdateVersion_Title"),
                GetTranslation("ClientUpdateVersion_Body"),
                () => Mvx.IoCProvider.Resolve<IApplicationProvider>().OpenWebBrowser(storeUrl),
                () =>
                {
                    // cancelAction is started without being awaited, with
                    // LogService.HandleException passed as its error handler; a null cancelAction
                    // makes cancel do nothing.
                    if (cancelAction != null)
                        cancelAction().SafeFireAndForget(false, LogService.HandleException);
                },
                GetTranslation("ClientUpdateVersion_Update"),
                GetTranslation("ClientUpdateVersion_Cancel"));
        }

        public async Task ClearCacheVariables()
        {
            // The three writes run concurrently, and the method completes once all have finished.
            // With all flags false, ShowServerUncompatibilityDialog offers the update again.
            await Task.WhenAll(
                CacheHelper.InsertObject(AppConsts.LocalCache.UpdateVersionRequestedKey, false),
                CacheHelper.InsertObject(AppConsts.LocalCache.VersionIsReadyForInstallationKey, false),
                CacheHelper.InsertObject(AppConsts.LocalCache.InstallVersionRequestedKey, false));
        }

        /// <summary>
        /// Picks the dialog from the upgrade state: users without the farm update permission only
        /// get told; after an install request the install is running; after an update request the
        /// server is asked whether the new version is downloaded; otherwise the update is offered.
        /// </summary>
        public async Task ShowServerUncompatibilityDialog(string dataDisplayVersion)
        {
            // The permission check comes first, so a user without the permission never reaches the
            // cached upgrade state.
            if (!Mvx.IoCProvider.Resolve<IBizModelRepository>().IsFarmUpdatePermitted())
            {
                ShowServerUncompatibilityConfirmationDialog(dataDisplayVersion, AlertDialogTypes.UpdateVersionRequiredCantUpdate);
                return;
            }

            // The install flag takes priority over the update flag, so after an install request
            // the server is not asked about the download again.
            if (await CacheHelper.GetObject<bool>(AppConsts.LocalCache.InstallVersionRequestedKey))
            {
                ShowServerUncompatibilityProcessingDialog(dataDisplayVersion, AlertDialogTypes.InstallVersionProcessing);
                return;
            }

            if (await CacheHelper.GetObject<bool>(AppConsts.LocalCache.UpdateVersionRequestedKey))
            {
                // The server is asked on every call while the update is pending. A failed call and
                // an unavailable upgrade both keep the download shown as in progress.
                var upgradeCheck = await SetupApi.ServerUpgradeCheck();
                if (upgradeCheck.SucessWithData && upgradeCheck.Data.IsUpgradeAvailable)
                {
                    await CacheHelper.InsertObject(AppConsts.LocalCache.VersionIsReadyForInstallationKey, true);
                    ShowServerUncompatibilityConfirmationDialog(dataDisplayVersion, AlertDialogTypes.InstallVersionRequired);
                }
                else
                {
                    ShowServerUncompatibilityProcessingDialog(dataDisplayVersion, AlertDialogTypes.UpdateVersionProcessing);
                }
                return;
            }

            ShowServerUncompatibilityConfirmationDialog(dataDisplayVersion, AlertDialogTypes.UpdateVersionRequired);
        }

        public void ShowServerUncompatibilityConfirmationDialog(string version, AlertDialogTypes updateVersionProcessing)
        {
            var alertModel = CreateVersionAlertModel(updateVersionProcessing, version);

            // The two required types get a dark Confirm that starts the next step and a light
            // Cancel that only closes the dialog. Every other type gets one normal Confirm that
            // only closes it.
            switch (updateVersionProcessing)
            {
                case AlertDialogTypes.UpdateVersionRequired:
                    alertModel.Actions.Add(CreateAction(updateVersionProcessing, "Confirm", AlertDialogButtonTheme.Dark, () => RequestUpdateServerVersion(version)));
                    alertModel.Actions.Add(CreateAction(updateVersionProcessing, "Cancel", AlertDialogButtonTheme.Light, NoAction));
                    break;
                case AlertDialogTypes.InstallVersionRequired:
                    alertModel.Actions.Add(CreateAction(updateVersionProcessing, "Confirm", AlertDialogButtonTheme.Dark, () => InstallServerVersion(version)));
                    alertModel.Actions.Add(CreateAction(updateVersionProcessing, "Cancel", AlertDialogButtonTheme.Light, NoAction));
                    break;
                default:
                    alertModel.Actions.Add(CreateAction(updateVersionProcessing, "Confirm", AlertDialogButtonTheme.Normal, NoAction));
                    break;
            }

            NotifyUserProvider.ShowConfirmationDialog(alertModel);
        }

        public void ShowServerUncompatibilityProcessingDialog(string version, AlertDialogTypes updateVersionProcessing)
        {
            var alertModel = CreateVersionAlertModel(updateVersionProcessing, version);
            alertModel.Actions.Add(CreateAction(updateVersionProcessing, "Confirm", AlertDialogButtonTheme.Normal, NoAction));

            NotifyUserProvider.ShowProcessingDialog(alertModel);
        }

        public void CloseAlertDialogIfOpen()
        {
            NotifyUserProvider.CloseAlertDialogIfOpen();
        }

        /// <summary>
        /// Texts come from the keys Enum_AlertDialogTypes_{type}_Title / _Body; the caller adds the
        /// actions.
        /// </summary>
        public AlertDialogModel CreateAlertModel(AlertDialogTypes alertDialogType)
        {
            // Processing types get the loading animation and no caution icon; failure types use
            // the red colors, and all others use turquoise. For example, UpdateVersionFailed gives
            // red colors, the caution icon and no animation.
            var isProcessing = alertDialogType == AlertDialogTypes.UpdateVersionProcessing
                               || alertDialogType == AlertDialogTypes.InstallVersionProcessing
                               || alertDialogType == AlertDialogTypes.DataSharingProcessing;
            var isFailure = alertDialogType == AlertDialogTypes.UpdateVersionFailed
                            || alertDialogType == AlertDialogTypes.UpdateVersionRequiredCantUpdate;

            return new AlertDialogModel
            {
                AlertDialogType = alertDialogType,
                NormalColor = isFailure ? AppConsts.Colors.RedMiddle : AppConsts.Colors.TurquoiseMiddle,
                DarkColor = isFailure ? AppConsts.Colors.RedDark : AppConsts.Colors.TurquoiseDark,
                LightColor = isFailure ? AppConsts.Colors.RedLight : AppConsts.Colors.TurquoiseLight,
                TitleText = GetTranslation($"Enum_AlertDialogTypes_{alertDialogType}_Title"),
                TitleIconName = isProcessing ? null : AppConsts.IconVectors.Caution,
                BodyTextParagraph = GetTranslation($"Enum_AlertDialogTypes_{alertDialogType}_Body"),
                BoldTerms = new List<string>(),
                Actions = new List<AlertDialogActionModel>(),
                GifAnimationName = isProcessing ? AppConsts.GifAnimationNames.LoadingAnimationBlue : null
            };
        }

        /// <summary>
        /// Asks for the minimum server version this app needs; a valid or already existing batch
        /// means the server starts downloading it.
        /// </summary>
        private async Task RequestUpdateServerVersion(string version)
        {
            // MinimumServerVersion is sent, not the version argument, which only fills the dialog
            // text. A null Data makes the switch value null, which falls to the failed dialog.
            var result = await SetupApi.RequestUpdateServerVersion(MinimumServerVersion);

            switch (result.Data?.SoftwareBatchResponse)
            {
                case SoftwareBatchResponse.Valid:
                case SoftwareBatchResponse.BatchAlreadyExists:
                    await CacheHelper.InsertObject(AppConsts.LocalCache.UpdateVersionRequestedKey, true);
                    ShowServerUncompatibilityProcessingDialog(version, AlertDialogTypes.UpdateVersionProcessing);
                    break;
                case SoftwareBatchResponse.NotSupportedDevice:
                    ShowServerUncompatibilityConfirmationDialog(version, AlertDialogTypes.UpdateVersionRequiredCantUpdate);
                    break;
                default:
                    ShowServerUncompatibilityConfirmationDialog(version, AlertDialogTypes.UpdateVersionFailed);
                    break;
            }
        }

        private async Task InstallServerVersion(string version)
        {
            var result = await SetupApi.ServerUpgrade();

            // On error the install flag stays unset, so the next ShowServerUncompatibilityDialog
            // still follows the update-requested path.
            if (result.HasError)
            {
                ShowServerUncompatibilityConfirmationDialog(version, AlertDialogTypes.UpdateVersionFailed);
                return;
            }

            await CacheHelper.InsertObject(AppConsts.LocalCache.InstallVersionRequestedKey, true);
            ShowServerUncompatibilityProcessingDialog(version, AlertDialogTypes.InstallVersionProcessing);
        }

        /// <summary>
        /// A minimum that does not parse sets no limit; a version that does not parse is refused.
        /// </summary>
        private static bool IsAtLeast(string version, string minimum)
        {
            if (!Version.TryParse(minimum, out var minimumVersion))
                return true;

            // Version.TryParse needs two to four numeric parts, so "2" does not parse: as a
            // minimum it allows everything, and as a version it is refused. Parts compare as
            // numbers, so version 1.4.0 against minimum 1.10 is refused because 4 is below 10.
            return Version.TryParse(version, out var parsedVersion) && parsedVersion >= minimumVersion;
        }

        private static Task NoAction()
        {
            return Task.CompletedTask;
        }

        private AlertDialogModel CreateVersionAlertModel(AlertDialogTypes alertDialogType, string version)
        {
            var alertModel = CreateAlertModel(alertDialogType);
            // With a null or empty version, the body keeps any {0} placeholder and nothing is
            // bolded. Otherwise every {0} is replaced and the version is bolded; for example,
            // 3.2.1 fills the body and is added to BoldTerms.
            if (!string.IsNullOrEmpty(version))
            {
                alertModel.BodyTextParagraph = alertModel.BodyTextParagraph?.Replace("{0}", version);
                alertModel.BoldTerms.Add(version);
            }
            return alertModel;
        }

        /// <summary>
        /// The open dialog is closed before the action runs, so the action can open the next one.
        /// </summary>
        private AlertDialogActionModel CreateAction(AlertDialogTypes alertDialogType, string actionName, AlertDialogButtonTheme buttonTheme, Func<Task> action)
        {
            // The button title key appends the action name, for example
            // Enum_AlertDialogTypes_UpdateVersionRequired_Confirm.
            return new AlertDialogActionModel
            {
                Title = GetTranslation($"Enum_AlertDialogTypes_{alertDialogType}_{actionName}"),
                ButtonTheme = buttonTheme,
                Action = () =>
                {
                    CloseAlertDialogIfOpen();
                    // The action is started without being awaited, and LogService.HandleException
                    // is passed as its error handler.
                    action().SafeFireAndForget(false, LogService.HandleException);
                }
            };
        }

        /// <summary>
        /// Every dialog text in this class goes through TextSourceValueConverter.Instance.
        /// </summary>
        private static string GetTranslation(string key)
        {
            return TextSourceValueConverter.Instance.GetTranslation(key);
        }
    }
}
