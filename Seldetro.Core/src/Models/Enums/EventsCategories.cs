/*
 * Two event categories, where ReproductionAndGeneral is 0, matching its DefaultValue.
 */
using System.ComponentModel;

namespace Seldetro.Core.Models.Enums
{
    [DefaultValue(ReproductionAndGeneral)]
    public enum EventsCategories
    {
        ReproductionAndGeneral,
        TagManagement
    }
}
