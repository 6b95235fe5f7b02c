/*
 * DefaultValue names None, which is 10, the last member. An unset EntityTypes field still holds 0,
 * which is Cow.
 */
using System.ComponentModel;

namespace Seldetro.Core.Models.Enums
{
    [DefaultValue(None)]
    public enum EntityTypes
    {
        Cow,
        Male,
        YoungStock,
        Group,
        Tag,
        Collector,
        General,
        Branch,
        NonPairedMilkingPoint,
        PairedMilkingPoint,
        None
    }
}
