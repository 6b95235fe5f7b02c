/*
 * Alert keys numbered implicitly from Null (0). The general alerts end at CloudBackupError (20),
 * and the sorting group follows from 21.
 */
using System.ComponentModel;

namespace Seldetro.Core.Models.Enums
{
    [DefaultValue(Null)]
    public enum AlertLocalization
    {
        Null,
        Distress,
        ModeratePreCalving,
        LowBattery,
        Unassigned,
        NotOnAnimal,
        NoIdFromAssignment,
        StuckInEar,
        GroupRoutine,
        PreCalving,
        PostCalving,
        NoTagData,
        DDConnectivityFailure,
        FailedConfiguringAntenna,
        UpdateSystemSoftware,
        CloudDisconnected,
        NoHerdManagementSync,
        HerdManagementSyncIssues,
        HerdManagementDuplicateEntities,
        LocalBackupError,
        CloudBackupError,

        // Sorting Alerts
        SGRTSConnectivityFailure,
        /// <summary>
        /// OutdatedData is 22 and SGUnableToSortCows is 25, so adding a member above this group
        /// renumbers every sorting alert.
        /// </summary>
        OutdatedData,
        FailedConfiguringSortingRTS,
        SGRTSJmsConnectivityFailure,
        SGUnableToSortCows
    }
}
