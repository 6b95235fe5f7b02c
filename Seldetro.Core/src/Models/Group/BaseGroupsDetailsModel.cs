/*
 * Group metadata base exposing only NextGroupNumber, extended by both details models.
 */
using Seldetro.Core.Models.Events.MetaData;
using Seldetro.Core.Models.Reports;

namespace Seldetro.Core.Models.Group
{
    public class BaseGroupsDetailsModel
    {
        public int NextGroupNumber { get; set; }
    }
}
