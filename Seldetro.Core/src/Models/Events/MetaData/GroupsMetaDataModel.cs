/*
 * Describes a group with separate Id and Number, a name, a string branch, a group type and a
 * default flag.
 */
using Seldetro.Core.Models.Enums;

namespace Seldetro.Core.Models.Events.MetaData
{
    public class GroupsMetaDataModel
    {
        public int Id { get; set; }

        public int Number { get; set; }
        
        public string Name { get; set; }

        public string Branch { get; set; }

        public GroupType GroupType { get; set; }

        public bool IsDefault { get; set; }
    }
}
