/*
 * Binds a TextView's "TextColor" to the ToolbarWrapper's FilterEnabledColor string through an
 * MvvmCross binding set, then checks that the label takes the starting colour, switches when the
 * filter is enabled, and keeps the last colour when the string is set empty.
 */
using Android.App;
using Android.Graphics;
using Android.Widget;
using MvvmCross.Droid.Support.V4;
using MvvmCross.Platforms.Android.Binding.BindingContext;
using Seldetro.Core.Models.Wrappers;
using Xunit;

namespace Seldetro.Tests
{
    /// <summary>"TextColor", registered in Setup.FillTargetFactories (TextViewTextColorBinding).</summary>
    [Collection("Mvx")]
    public class TextColorBindingTests
    {
        [Fact]
        public void ColourStringBecomesTheTextColourAndEmptyKeepsIt()
        {
            DroidSupport.UseDroid();
            var toolbar = new ToolbarWrapper(null);
            var label = new TextView(Application.Context);
            // The fragment is the binding owner, and its DataContext supplies the ToolbarWrapper
            // that the binding set reads.
            var owner = new MvxFragment { DataContext = toolbar };
            var set = owner.CreateBindingSet<MvxFragment, ToolbarWrapper>();
            set.Bind(label).For("TextColor").To(t => t.FilterEnabledColor);
            set.Apply();

            Assert.Equal(Color.ParseColor("#e0eceb").ToArgb(), label.CurrentTextColor);

            toolbar.SetFilterEnabled(true);

            Assert.Equal(Color.ParseColor("#56c3b8").ToArgb(), label.CurrentTextColor);

            // Setting an empty string must not change the colour, so the expected value below is
            // the same as after enabling.
            toolbar.FilterEnabledColor = "";

            Assert.Equal(Color.ParseColor("#56c3b8").ToArgb(), label.CurrentTextColor);
        }
    }
}
