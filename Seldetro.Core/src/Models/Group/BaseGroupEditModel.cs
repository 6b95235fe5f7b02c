/*
 * Editable group fields shared by the breeding and finishing edit models. Id and GroupNumber are
 * nullable and can be left unset. BullIds starts as an empty list rather than null.
 */
using System.Collections.Generic;
using Seldetro.Core.Models.Events.MetaData;
using Seldetro.Core.Models.Reports;

namespace Seldetro.Core.Models.Group
{
    public class BaseGroupEditModel
    {
        public int? Id { get; set; }

        public int? GroupNumber { get; set; }

        public string GroupName { get; set; }

        public string BranchName { get; set; }

        public long NumberOfAnimals { get; set; }

        public bool IsDefaultGroup { get; set; }

        public bool IsRemovable { get; set; }

        public List<int> BullIds { get; set; }

        public BaseGroupEditModel()
        {
            BullIds = new List<int>();
        }
    }
}
