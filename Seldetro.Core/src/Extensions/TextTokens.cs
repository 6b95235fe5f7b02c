/*
 * Holds translation keys as string constants, grouped by prefix into general messages, milking
 * point actions and entrance-id actions. Because nameof produces each value, renaming a constant
 * also changes the key that is looked up, so the matching translation entry has to be renamed with
 * it.
 */
namespace Seldetro.Core.Extensions
{
    /// <summary>
    /// Translation keys read through TextSource; each value is the key itself.
    /// </summary>
    public static class TextTokens
    {
        /// <summary>
        /// General_InternalServerError also exists in TextKey with the same string value, so both
        /// constants read the same translation entry.
        /// </summary>
        public const string General_Failed = nameof(General_Failed);
        public const string General_InternalServerError = nameof(General_InternalServerError);
        public const string General_SuccessToast = nameof(General_SuccessToast);

        public const string MilkingPoint_Title = nameof(MilkingPoint_Title);
        public const string MilkingPoint_QuickSortOn = nameof(MilkingPoint_QuickSortOn);
        public const string MilkingPoint_QuickSortOff = nameof(MilkingPoint_QuickSortOff);
        public const string MilkingPoint_MilkingWithAlert = nameof(MilkingPoint_MilkingWithAlert);
        public const string MilkingPoint_DumpMilk = nameof(MilkingPoint_DumpMilk);
        public const string MilkingPoint_ManualMilking = nameof(MilkingPoint_ManualMilking);
        public const string MilkingPoint_PreventMilking = nameof(MilkingPoint_PreventMilking);

        public const string RunEntranceId_Delete = nameof(RunEntranceId_Delete);
        public const string RunEntranceId_Insert = nameof(RunEntranceId_Insert);
        public const string RunEntranceId_Remove = nameof(RunEntranceId_Remove);
        public const string RunEntranceId_ChangeCow = nameof(RunEntranceId_ChangeCow);
        public const string RunEntranceId_ExchangeDown = nameof(RunEntranceId_ExchangeDown);
        public const string RunEntranceId_ExchangeUp = nameof(RunEntranceId_ExchangeUp);
    }
}
