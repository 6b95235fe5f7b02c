/*
 * Detail row holding a string Value bound by default name matching.
 */
namespace Seldetro.Core.Models.Details.AnimalDetailModels
{
    public class DetailString : AnimalDetailModel
    {
        public string Value { get; set; }
    }
}
