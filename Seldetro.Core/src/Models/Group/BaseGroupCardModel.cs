/*
 * Base card data for a group, extended by the breeding and finishing cards. It holds identity, an
 * optional branch id, removable and default flags, counts and assigned sires. AssignedBulls starts
 * as an empty list.
 */
using System.Collections.Generic;
using Seldetro.Core.Models.Events.MetaData;

namespace Seldetro.Core.Models.Group
{
    public class BaseGroupCardModel
    {
        public BaseGroupCardModel()
        {
            AssignedBulls = new List<SireModel>();
        }

        public int Id { get; set; }

        public int GroupNumber { get; set; }

        public string GroupName { get; set; }


        public int? BranchId { get; set; }

        public bool IsRemovable { get; set; }

        public bool IsDefaultGroup { get; set; }

        public double NumberOfAnimals { get; set; }

        public double TotalRenrevelTag { get; set; }

        public List<SireModel> AssignedBulls { get; set; }
    }
}
