/*
 * Per-event display setup for a chart, with one SetupInfoModel for each event type that can be
 * shown.
 */
namespace Seldetro.Core.Models.Chart.Setup
{
    /// <summary>
    /// Each entry is a plain property, so it stays null when nothing assigns or deserialises it.
    /// </summary>
    public class EventSetupModel
    {
        public SetupInfoModel Insemination { get; set; }

        public SetupInfoModel SystemHeat { get; set; }

        public SetupInfoModel Distress { get; set; }

        public SetupInfoModel Calving { get; set; }

        public SetupInfoModel SystemHealth { get; set; }

        public SetupInfoModel PregnancyCheck { get; set; }

        public SetupInfoModel ChangeGroup { get; set; }

        public SetupInfoModel RenrevelTagReplacement { get; set; }

        public SetupInfoModel Abortion { get; set; }

        public SetupInfoModel DryOff { get; set; }

        public SetupInfoModel Weaning { get; set; }
    }
}
