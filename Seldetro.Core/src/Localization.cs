namespace Seldetro.Core
{
    /// <summary>
    /// Holders of translation keys.
    /// </summary>
    public static class Localization
    {
        /// <summary>
        /// Translation keys, read through nameof; each value is the key itself.
        /// </summary>
        public static class TextSourceValues
        {
            public const string MilkingEffectiveness_MilkingTime = nameof(MilkingEffectiveness_MilkingTime);
            public const string MilkingEffectiveness_StartMilkingTime = nameof(MilkingEffectiveness_StartMilkingTime);
            public const string MilkingEffectiveness_MilkedCows = nameof(MilkingEffectiveness_MilkedCows);
            public const string MilkingEffectiveness_MilkInKg = nameof(MilkingEffectiveness_MilkInKg);
            public const string MilkingEffectiveness_MilkInLbs = nameof(MilkingEffectiveness_MilkInLbs);
        }
    }
}
