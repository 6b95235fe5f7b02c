using Android.Webkit;
using Xunit;

namespace Seldetro.Tests
{
    /// <summary>The side menu's Contact us web page, with farm.json's contact link.</summary>
    public sealed class WebPageTests : PhoneTest
    {
        [Fact]
        public void ContactUsShowsTheContactPageWithTheDeviceOriginAndLanguageFilledIn()
        {
            StartAndLogIn();

            OpenMenu("Menu_ContactUs");

            WaitFor(() => (Phone.Find("mywebview") as WebView)?.Url == "http://www.herdapp.example/contact?device=Mobile&origin=ContactUs&locale=en-us&lang=en", "the contact page");
        }
    }
}
