namespace Seldetro.Core.Models.Reports
{
    public class DynamicLocalizationModelValueId
    {
        public int Id { get; set; }
        public DynamicLocalizationModel Value { get; set; }

        /// <summary>
        /// The shown text of the value, as an event's details show it.
        /// </summary>
        public override string ToString() => Value?.DisplayValue;
    }
}
