/*
 * Shared converter instances that bindings reference instead of creating their own. The fields are
 * public and not readonly, so they can be reassigned. Their initializers run at type
 * initialization, which constructs BoolToTextValueConverter and resolves ILocalizationService, so
 * IoC registration must come first.
 */
namespace Seldetro.Core.Converters
{
    public static class StaticConverters
    {
        /// <summary>
        /// A separate instance from TextSourceValueConverter.Instance.
        /// </summary>
        public static TextSourceValueConverter TextSourceConverter = new TextSourceValueConverter();
        /// <summary>
        /// True and false select these two localization keys.
        /// </summary>
        public static BoolToTextValueConverter IsFavoritReportConverter = new BoolToTextValueConverter() { TrueKey = "ReportBrowser_RemoveFavorite", FalseKey = "ReportBrowser_AddFavorite" };
        public static BoolToInvertConverter BoolToInvertConverter = new BoolToInvertConverter();
        public static DateToStringConverter DateToStringConverter = new DateToStringConverter();
        public static StringIsEmptyToBoolHiddenConverter StringIsEmprtyToBoolConverter = new StringIsEmptyToBoolHiddenConverter();
        public static StringIsEmptyToBoolHiddenInvertConverter StringIsEmptyToBoolInvertConverter = new StringIsEmptyToBoolHiddenInvertConverter();
        public static StringFormatValueConverter StringFormatConverter = new StringFormatValueConverter();
        public static IntNullToStringConverter IntToStringConverter = new IntNullToStringConverter();
        public static IntToFloatConverter IntToFloatConverter = new IntToFloatConverter();
        public static DoubleToFloatConverter DoubleToFloatConverter = new DoubleToFloatConverter();
        public static ViewModeToUneditableConverter ViewModeToUnEditableConverter = new ViewModeToUneditableConverter();
    }
}
