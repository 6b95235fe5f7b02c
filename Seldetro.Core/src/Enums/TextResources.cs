namespace Seldetro.Core.Enums
{
    /// <summary>
    /// Translation keys read through TextSource; each value is the key itself.
    /// </summary>
    public static class TextResources
    {
        public const string QuickSort = nameof(QuickSort);

        public const string AllTerminals_EnableRinsing = nameof(AllTerminals_EnableRinsing);
        public const string AllTerminals_DisableRinsing = nameof(AllTerminals_DisableRinsing);

        public const string MilkingPoint_OpenBackGate = nameof(MilkingPoint_OpenBackGate);
        public const string MilkingPoint_CloseBackGate = nameof(MilkingPoint_CloseBackGate);
    }
}
