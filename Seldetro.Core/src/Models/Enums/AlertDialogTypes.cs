/*
 * Dialog kinds numbered implicitly from Null (0) to DataSharingProcessing (7). Null is also the
 * zero value an unset field holds.
 */
using System.ComponentModel;

namespace Seldetro.Core.Models.Enums
{
    [DefaultValue(Null)]
    public enum AlertDialogTypes
    {
        Null,
        UpdateVersionRequiredCantUpdate,
        UpdateVersionRequired,
        UpdateVersionProcessing,
        InstallVersionRequired,
        InstallVersionProcessing,
        UpdateVersionFailed,
        DataSharingProcessing
    }
}
