// Replacement of MvvmCross's Android platform (AppCompat activity base bound to a view model), written from Seldetro's callers.
using System;
using Android.Content;
using Android.OS;
using Android.Runtime;
using Android.Support.V7.App;
using MvvmCross.Binding.BindingContext;
using MvvmCross.Platforms.Android.Binding.BindingContext;
using MvvmCross.Platforms.Android.Views;
using MvvmCross.ViewModels;
using MvvmCross.Views;

namespace MvvmCross.Droid.Support.V7.AppCompat
{
    /// <summary>
    /// OnCreate makes sure the app's setup ran and takes the view model the presenter navigated to (or builds
    /// one of the view's view model class) before the subclass's own OnCreate code after base.OnCreate runs;
    /// the lifecycle drives the view model's View* calls; SetContentView(layout) binds the layout to it. Once
    /// started, the activity receives the fragments the presenter holds for it.
    /// </summary>
    public class MvxAppCompatActivity : AppCompatActivity, IMvxView, IMvxAndroidBindingContextOwner, IMvxLayoutInflaterHolder
    {
        public MvxAppCompatActivity()
        {
            BindingContext = new MvxAndroidBindingContext(this, this);
        }

        protected MvxAppCompatActivity(IntPtr javaReference, JniHandleOwnership transfer)
            : base(javaReference, transfer)
        {
            BindingContext = new MvxAndroidBindingContext(this, this);
        }

        public IMvxBindingContext BindingContext { get; set; }

        public object DataContext
        {
            get => BindingContext.DataContext;
            set => BindingContext.DataContext = value;
        }

        public IMvxViewModel ViewModel
        {
            get => DataContext as IMvxViewModel;
            set
            {
                DataContext = value;
                OnViewModelSet();
            }
        }

        public new void SetContentView(int layoutResID)
        {
            SetContentView(this.BindingInflate(layoutResID, null));
        }

        protected virtual void OnViewModelSet()
        {
        }

        protected override void OnCreate(Bundle bundle)
        {
            MvxViewSupport.EnsureViewModel(this);
            base.OnCreate(bundle);
            ViewModel?.ViewCreated();
        }

        protected override void OnNewIntent(Intent intent)
        {
            MvxViewSupport.TakeRequest(intent);
            base.OnNewIntent(intent);
        }

        protected override void OnStart()
        {
            base.OnStart();
            ViewModel?.ViewAppearing();
            MvxAppCompatViewPresenter.OnHostActivityShown(this);
        }

        protected override void OnResume()
        {
            base.OnResume();
            ViewModel?.ViewAppeared();
            MvxAppCompatViewPresenter.OnHostActivityShown(this);
        }

        protected override void OnPause()
        {
            ViewModel?.ViewDisappearing();
            base.OnPause();
        }

        protected override void OnStop()
        {
            ViewModel?.ViewDisappeared();
            base.OnStop();
        }

        protected override void OnDestroy()
        {
            base.OnDestroy();
            ViewModel?.ViewDestroy(IsFinishing);
            BindingContext.ClearAllBindings();
        }
    }

    public class MvxAppCompatActivity<TViewModel> : MvxAppCompatActivity
        where TViewModel : class, IMvxViewModel
    {
        public MvxAppCompatActivity()
        {
        }

        protected MvxAppCompatActivity(IntPtr javaReference, JniHandleOwnership transfer)
            : base(javaReference, transfer)
        {
        }

        public new TViewModel ViewModel
        {
            get => base.ViewModel as TViewModel;
            set => base.ViewModel = value;
        }
    }
}
