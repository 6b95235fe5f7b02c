/*
 * Special report actions with explicit values 0 to 5; None at zero is both the default and the
 * DefaultValue.
 */
using System.ComponentModel;

namespace Seldetro.Core.Models.Reports.Enums
{
    [DefaultValue(None)]
    public enum ReportSpecialAction
    {
        None = 0,

        AnimalsToInspectSetup = 1,

        ForInsemFilter = 2,

        TagMaintenanceCallsIgnoreAction = 3,

        AddNewAnimal = 4,   

        AddNewGroup = 5
    }
}
