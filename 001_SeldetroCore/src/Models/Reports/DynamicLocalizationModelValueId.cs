namespace Seldetro.Core.Models.Reports
{
    public class DynamicLocalizationModelValueId
    {
        public int Id { get; set; }
        public DynamicLocalizationModel Value { get; set; }
    }
}
