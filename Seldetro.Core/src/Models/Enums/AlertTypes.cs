/*
 * Alert categories numbered implicitly from Null (0) to Incidents3 (9).
 */
using System.ComponentModel;

namespace Seldetro.Core.Models.Enums
{
    [DefaultValue(Null)]
    public enum AlertTypes
    {
        Null,
        Maintenance,
        GroupRoutine,
        Distress,
        Update,
        System,
        Incidents,
        Incidents1,
        Incidents2,
        Incidents3
    }
}
