/*
 * Tests which culture DateTimeProvider picks and how it formats dates. The constructor fakes the
 * Android side so that the user's language code is read from _code each time it is asked for. The
 * provider's handler for language changes is kept in _languageChanged, so a test can change the
 * code and raise the event itself.
 */
using System;
using System.Globalization;
using Calendar = Java.Util.Calendar;
using Seldetro.Droid.Provaiders;
using Xunit;

namespace Seldetro.Tests
{
    /// <summary>The culture DateTimeProvider formats with, from the user's language code or the device locale.</summary>
    [Collection("Mvx")]
    public class DateTimeProviderTests
    {
        private string _code;
        private EventHandler<string> _languageChanged;

        public DateTimeProviderTests()
        {
            DroidSupport.UseDroid()
                .On("get_UserLanguageCode", _ => _code)
                .On("add_OnLanguageCodeChanged", a => { _languageChanged = (EventHandler<string>)a[0]; return null; });
        }

        [Fact]
        public void ThaiUserCodeFormatsAsEnUs()
        {
            _code = "TH-th";

            // The Thai code gives United States formatting: month first, with no leading zeros.
            Assert.Equal("3/7/2024", new DateTimeProvider().GetDateFormatted(new DateTime(2024, 3, 7)));
        }

        [Fact]
        public void LanguageChangeRebuildsTheCulture()
        {
            _code = "de-DE";
            var provider = new DateTimeProvider();
            Assert.Equal("07.03.2024", provider.GetDateFormatted(new DateTime(2024, 3, 7)));

            _code = "fr-FR";
            // Raising the kept handler makes the same provider switch from 07.03.2024 to the
            // French 07/03/2024.
            _languageChanged(this, _code);

            Assert.Equal("07/03/2024", provider.GetDateFormatted(new DateTime(2024, 3, 7)));
        }

        [Theory]
        [InlineData(null, "ms-MY", "ms")]
        [InlineData("not a culture!", "fi-FI", "fi-FI")]
        public void WithoutUserCodeDeviceLocaleIsMappedAndABadCodeFallsBackToTheUiCulture(string code, string device, string expected)
        {
            // Both current cultures are saved and set back in the finally block, because the test
            // replaces them to act as the device locale.
            var (culture, uiCulture) = (CultureInfo.CurrentCulture, CultureInfo.CurrentUICulture);
            try
            {
                CultureInfo.CurrentCulture = CultureInfo.CurrentUICulture = new CultureInfo(device);
                _code = code;

                // With no code, device locale ms-MY comes out as ms. A code that cannot be parsed
                // falls back to the UI culture, fi-FI.
                Assert.Equal(expected, new DateTimeProvider().Culture.Name);
            }
            finally
            {
                (CultureInfo.CurrentCulture, CultureInfo.CurrentUICulture) = (culture, uiCulture);
            }
        }

        [Fact]
        public void CalendarBecomesADateTimeTruncatedToTheHour()
        {
            var calendar = Calendar.GetInstance(Java.Util.TimeZone.GetTimeZone("UTC"));
            calendar.TimeInMillis = new DateTimeOffset(2024, 3, 7, 14, 35, 20, TimeSpan.Zero).ToUnixTimeMilliseconds();

            // 14:35:20 UTC becomes 14:00, so minutes and seconds are dropped.
            Assert.Equal(new DateTime(2024, 3, 7, 14, 0, 0), new DateTimeProvider().GetDateTimeFromCalender(calendar));
        }
    }
}
