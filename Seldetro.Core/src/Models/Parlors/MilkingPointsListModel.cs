/*
 * Wraps the milking point headers; the list is not initialized and stays null unless it is set.
 */
using System.Collections.Generic;

namespace Seldetro.Core.Models.Parlors
{
    public class MilkingPointsListModel
    {
        public List<MilkingPointHeaderModel> MilkingPoints { get; set; }
    }
}
