/*
 * An error message for chart setup and the name of the field it refers to.
 */
namespace Seldetro.Core.Models.Chart.Setup
{
    public class SetupErrorModel
    {
        public string Description { get; set; }

        public string FieldName { get; set; }
    }
}
