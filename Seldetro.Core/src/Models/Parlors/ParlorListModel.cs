/*
 * Wraps the parlor models; the list is not initialized and stays null unless it is set.
 */
using System.Collections.Generic;

namespace Seldetro.Core.Models.Parlors
{
    public class ParlorListModel
    {
        public List<ParlorModel> Parlors { get; set; }
    }
}
