/*
 * Inflates the login fragment's view against a fresh LoginViewModel and checks the bindings both
 * ways. Text typed into the fields reaches the view model. The view model's validation and enabled
 * flags come back as a message, a bar colour and the enabled state.
 */
using Android.App;
using Android.Graphics;
using Android.Graphics.Drawables;
using Android.Views;
using Android.Widget;
using Seldetro.Core.ViewModels.Account;
using Seldetro.Droid;
using Seldetro.Droid.Views.Frags.Account;
using Xunit;

namespace Seldetro.Tests
{
    /// <summary>frag_login.xml inflated by LoginView.OnCreateView and bound to its LoginViewModel.</summary>
    [Collection("Mvx")]
    public class LoginViewTests
    {
        /// <summary>
        /// xUnit builds a new instance for each test, so every test gets its own view model and
        /// inflated view.
        /// </summary>
        private readonly LoginViewModel _viewModel = new LoginViewModel();
        private readonly View _root;

        public LoginViewTests()
        {
            DroidSupport.UseDroid();
            var fragment = new LoginView { ViewModel = _viewModel };
            _root = fragment.OnCreateView(LayoutInflater.From(Application.Context), null, null);
        }

        private T Find<T>(int id) where T : View => _root.FindViewById<T>(id);

        /// <summary>
        /// The bar's Background must be a ColorDrawable, or the cast throws.
        /// </summary>
        private Color UserNameBar => ((ColorDrawable)Find<View>(Resource.Id.validationUserName).Background).Color;

        [Fact]
        public void TypedUserNameReachesTheViewModelAndItsValidationComesBack()
        {
            var userName = Find<EditText>(Resource.Id.txtUserName);
            Assert.Equal("T:Login_UserName", userName.Hint);

            // Setting Text is enough for the binding to push the value into the view model.
            userName.Text = "anna";

            Assert.Equal("anna", _viewModel.UserName);
            Assert.Equal(Color.ParseColor("#93C83D"), UserNameBar);

            // An empty name turns IsUserNameValid off and switches both the message and the bar
            // colour.
            userName.Text = "";

            Assert.False(_viewModel.IsUserNameValid);
            Assert.Equal("T:Login_UserNameValidation", Find<TextView>(Resource.Id.txt_validationMessage).Text);
            Assert.Equal(Color.ParseColor("#E42420"), UserNameBar);
        }

        [Fact]
        public void ViewDisEnabledTurnsFieldsAndButtonOffThroughBoolToInvert()
        {
            int[] ids = { Resource.Id.txtUserName, Resource.Id.txtPassword, Resource.Id.txtFarmId, Resource.Id.loginBtn };
            Assert.All(ids, id => Assert.True(Find<View>(id).Enabled));

            _viewModel.ViewDisEnabled = true;

            Assert.All(ids, id => Assert.False(Find<View>(id).Enabled));

            _viewModel.ViewDisEnabled = false;

            Assert.All(ids, id => Assert.True(Find<View>(id).Enabled));
        }
    }
}
