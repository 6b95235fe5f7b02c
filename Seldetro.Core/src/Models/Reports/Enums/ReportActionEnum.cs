/*
 * Report actions with explicit values from Null at zero to PositivePregnancyCheck at 19; the
 * DefaultValue attribute names Null, which also matches default(ReportActionEnum).
 */
using System.ComponentModel;

namespace Seldetro.Core.Models.Reports.Enums
{
    [DefaultValue(Null)]
    public enum ReportActionEnum
    {
        Null = 0,

        Cull = 1,

        RemoveCulling = 2,

        AssignRenrevelTag = 3,

        Disable = 4,

        Edit = 5,

        Remove = 6,

        SendToSortingGate = 7,

        Breed = 8,

        DoNotBreedOn = 9,

        DoNotBreedOff = 10,

        Abortion = 11,

        PregnancyCheck = 12,

        Enable = 13,

        AddBull = 14,

        ChangeGroup = 15,

        Sort = 16,

        /// <summary>
        /// Values 17 to 19 continue the explicit sequence; a new member needs an unused number so
        /// existing values keep their meaning.
        /// </summary>
        Dnb = 17,
        NegativePregnancyCheck = 18,
        PositivePregnancyCheck = 19
    }
}
