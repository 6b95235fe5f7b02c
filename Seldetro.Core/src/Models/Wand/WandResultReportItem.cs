namespace Seldetro.Core.Models.Wand
{
    /// <summary>
    /// One line of the wand result report: the animal and tags handled and the outcome.
    /// </summary>
    public class WandResultReportItem
    {
        public int AnimalId { get; set; }

        public string AnimalName { get; set; }

        public string Title { get; set; }

        public string EidTagNumber { get; set; }

        public string FlexTagNumber { get; set; }

        public string ErrorMessage { get; set; }

        public bool HasError { get; set; }

        public bool ShowContent { get; set; }
    }
}
