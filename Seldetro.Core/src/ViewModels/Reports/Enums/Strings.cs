namespace Seldetro.Core.ViewModels.Reports.Enums
{
    /// <summary>
    /// Translation keys read through TextSource; each value is the key's own name.
    /// </summary>
    public static class Strings
    {
        public const string AnimalCard_Details = nameof(AnimalCard_Details);
        public const string EntityCard_AllAnimals = nameof(EntityCard_AllAnimals);
    }
}
