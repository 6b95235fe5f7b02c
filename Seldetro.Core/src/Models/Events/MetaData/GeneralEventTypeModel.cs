/*
 * A general event type with an integer id and a DynamicLocalizationModel name.
 */
using Seldetro.Core.Models.Reports;

namespace Seldetro.Core.Models.Events.MetaData
{
    public class GeneralEventTypeModel
    {
        public int Id { get; set; }

        public DynamicLocalizationModel Name { get; set; }
    }
}
