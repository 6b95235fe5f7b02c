/*
 * Pairs a localizable name with a localizable value.
 */
namespace Seldetro.Core.Models.Reports
{
    public class DynamicLocalizationPairModel
    {
        public DynamicLocalizationModel Name { get; set; }
        public DynamicLocalizationModel Value { get; set; }
    }
}
