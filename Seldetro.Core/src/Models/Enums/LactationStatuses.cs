/*
 * Animal statuses numbered implicitly from None (0) to Milked (21). None is both the DefaultValue
 * and the zero an unset field holds. Inserting a member renumbers all later ones.
 */
using System.ComponentModel;

namespace Seldetro.Core.Models.Enums
{
    [DefaultValue(None)]
    public enum LactationStatuses
    {
        None,
        Heifer,
        Ready,
        Inseminated,
        Open,
        Pregnant,
        Dry,
        Fresh,
        Calf,
        BullCalf,
        BullCalfFinishing,
        HeiferFinishing,
        Steer,
        NoHeat,
        NoHeatAndOpen,
        ReadyHeifer,
        PregnantHeifer,
        InseminatedHeifer,
        OpenHeifer,
        Before,
        Colostrum,
        Milked
    }
}
