/*
 * Batch check outcomes numbered from Null (0) to NotSupportedDevice (4), with Null as the zero
 * default.
 */
using System.ComponentModel;

namespace Seldetro.Core.Models.Enums
{
    [DefaultValue(Null)]
    public enum SoftwareBatchResponse
    {
        Null,
        ActiveVersionLessThanCurrent,
        Valid,
        BatchAlreadyExists,
        NotSupportedDevice
    }
}
