/*
 * System event types built on the empty SystemEventModel base. They record milking outside the
 * animal's own group (with that group's name and id), a health index and a heat index peak, and
 * each flags one value IsDefault for display.
 */
using Seldetro.Core.Infra.Attributes;
using Seldetro.Core.Models.Reports;

namespace Seldetro.Core.Models.Events.System
{

    public class MilkedOutsideHerGroupEventModel : SystemEventModel
    {
        #region Properties

        [DispalyEvent("EventList_MilkedWithGroup", IsDefault = true)]
        public string GroupName { get; set; }

        public int MilkedWithGroupId { get; set; }

        #endregion
    }

    public class SystemEventModel : BaseEventModel
    {

    }

    public class SystemHealthEventModel : SystemEventModel
    {

        #region Properties

        [DispalyEvent("EventList_HealthIndex", IsDefault = true)]
        public int HealthIndex { get; set; }

        #endregion
    }

    public class SystemHeatEventModel : SystemEventModel
    {
        #region Properties

        [DispalyEvent("EventList_HeatIndexPeak", IsDefault = true)]
        public double HeatIndexPeak { get; set; }

        #endregion
    }
}
