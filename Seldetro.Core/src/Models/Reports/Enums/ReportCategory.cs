/*
 * Report categories with explicit values 0 to 9; Null is zero and is named by DefaultValue, so an
 * unset field reads as Null.
 */
using System.ComponentModel;

namespace Seldetro.Core.Models.Reports.Enums
{
    [DefaultValue(Null)]
    public enum ReportCategory
    {
        Null = 0,

        Fertility = 1,

        Health = 2,

        Milk = 3,

        Herd = 4,

        Maintenance = 5,

        Group = 6,

        Reproduction = 7,

        YoungStock = 8,
        
        Sorting = 9
    }
}
