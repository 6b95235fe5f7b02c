/*
 * Describes one search hit with its type, id, localizable name, alias and RFID tag number. Only
 * Cow and Male entities count as animals.
 */
using Seldetro.Core.Models.Enums;
using Seldetro.Core.Models.Infra.Interface;
using Seldetro.Core.Models.Reports;

namespace Seldetro.Core.Models.Search
{
    public class SearchEntity
    {
        public EntityTypes EntityType { get; set; }
        public int EntityId { get; set; }
        public DynamicLocalizationModel EntityName { get; set; }
        public string EntityAlias { get; set; }
        public string EntityRfidTagNumber { get; set; }
        public bool IsAnimal => EntityType == EntityTypes.Cow || EntityType == EntityTypes.Male;
        /// <summary>
        /// The alias is added in parentheses with no space, so name "A1" with alias "B2" gives
        /// "A1(B2)". An empty alias adds nothing.
        /// </summary>
        public string DisplayTitle => EntityName.DisplayValue + (string.IsNullOrEmpty(EntityAlias) ? string.Empty : $"({EntityAlias})");
    }
}
