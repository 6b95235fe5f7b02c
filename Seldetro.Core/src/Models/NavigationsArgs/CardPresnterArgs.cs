using System.Collections.Generic;
using Seldetro.Core.Enums;
using Seldetro.Core.Models.Enums;
using Seldetro.Core.Models.Infra;
using Seldetro.Core.Models.Reports.Enums;

namespace Seldetro.Core.Models.NavigationsArgs
{
    /// <summary>
    /// Opens the card of EntityId inside the cards presenter, which pages through Entitys.
    /// </summary>
    public class CardPresnterArgs
    {
        public int EntityId { get; set; }

        public ReportKeyType KeyType { get; set; }

        public string ReportName { get; set; }

        public IEnumerable<NavigationAnimalModel> Entitys { get; set; }

        public Navigation NavigationParams { get; set; }

        public BeefOperationType OperationType { get; set; }
    }
}
