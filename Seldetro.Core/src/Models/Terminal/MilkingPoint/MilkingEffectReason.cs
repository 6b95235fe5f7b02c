/*
 * Pairs a reason type string with its localized name model.
 */
using Seldetro.Core.Models.Reports;

namespace Seldetro.Core.Models.Terminal.MilkingPoint
{
    public class MilkingEffectReason
    {
        public string Type { get; set; }

        public DynamicLocalizationModel Name { get; set; }
    }
}
