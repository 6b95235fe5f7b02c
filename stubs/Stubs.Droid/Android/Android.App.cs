// Plain stand-in of the Android host (Mono.Android / support libraries) for running Seldetro off the phone:
// activities go through their lifecycle calls when started or finished, dialogs keep whether they show.
using System;
using System.Linq;
using System.Threading;
using Android.Content;
using Android.Content.PM;
using Android.Content.Res;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Widget;

namespace Android.App
{
    public enum TrimMemory
    {
        RunningModerate = 5,
        RunningLow = 10,
        RunningCritical = 15,
        UiHidden = 20,
        Background = 40,
        Moderate = 60,
        Complete = 80
    }

    [AttributeUsage(AttributeTargets.Class)]
    public sealed class ActivityAttribute : Attribute
    {
        public bool MainLauncher { get; set; }

        public bool NoHistory { get; set; }

        public string Label { get; set; }

        public string Theme { get; set; }

        public string Icon { get; set; }

        public LaunchMode LaunchMode { get; set; }

        public ScreenOrientation ScreenOrientation { get; set; }

        public ConfigChanges ConfigurationChanges { get; set; }

        public SoftInput WindowSoftInputMode { get; set; }
    }

    public class Application : ContextWrapper
    {
        private static Application _context;

        public Application()
        {
        }

        protected Application(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
        {
        }

        public static Context Context => _context ??= new Application();
    }

    public class Activity : ContextWrapper
    {
        internal const int Initializing = 0;
        internal const int Created = 1;
        internal const int Started = 3;
        internal const int Resumed = 4;

        private LayoutInflater _layoutInflater;
        private MenuInflater _menuInflater;

        public Activity()
        {
            Window = new Window(this);
        }

        protected Activity(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
        {
            Window = new Window(this);
        }

        internal int State { get; private set; }

        public Intent Intent { get; set; }

        public bool IsDestroyed { get; private set; }

        public bool IsFinishing { get; internal set; }

        public Window Window { get; }

        public LayoutInflater LayoutInflater => _layoutInflater ??= LayoutInflater.From(this);

        public MenuInflater MenuInflater => _menuInflater ??= new MenuInflater(this);

        public ScreenOrientation RequestedOrientation { get; set; }

        /// <summary>The options menu as last built by OnCreateOptionsMenu (null before the activity resumes).</summary>
        public IMenu OptionsMenu { get; private set; }

        public T FindViewById<T>(int id) where T : View => Window.DecorView.FindViewById<T>(id);

        public View FindViewById(int id) => Window.DecorView.FindViewById(id);

        public void SetContentView(int layoutResID)
        {
            Window.DecorView.RemoveAllViews();
            LayoutInflater.Inflate(layoutResID, Window.DecorView, true);
        }

        public void SetContentView(View view) => Window.SetContentView(view);

        public void RunOnUiThread(Action action) => ActivityHost.RunOnUiThread(action);

        /// <summary>
        /// Nothing is moved here, and true is always returned; on Android the task goes to the back
        /// of the activity stack, and the result tells whether it did.
        /// </summary>
        public bool MoveTaskToBack(bool nonRoot) => true;

        public void Finish() => ActivityHost.Finish(this);

        public void FinishAffinity() => ActivityHost.FinishAffinity(this);

        public void InvalidateOptionsMenu()
        {
            if (State == Resumed)
            {
                CreateOptionsMenu();
            }
        }

        /// <summary>What a tap on an options-menu item does: its click listener, its action view, then OnOptionsItemSelected.</summary>
        public bool PerformOptionsItemSelected(IMenuItem item)
        {
            if (item is Views.MenuItem menuItem && menuItem.ClickListener?.OnMenuItemClick(item) == true)
            {
                return true;
            }

            return item.ExpandActionView() || OnOptionsItemSelected(item) || DispatchOptionsItemSelected(item);
        }

        /// <summary>What a tap on the action bar's home (hamburger / up) button does.</summary>
        public bool PerformHomeSelected() => PerformOptionsItemSelected(new Views.MenuItem(Android.Resource.Id.Home, 0, "Home"));

        public virtual void OnBackPressed() => Finish();

        public virtual bool OnCreateOptionsMenu(IMenu menu) => true;

        public virtual bool OnOptionsItemSelected(IMenuItem item) => false;

        public virtual void OnConfigurationChanged(Configuration newConfig)
        {
        }

        public virtual void OnTrimMemory([GeneratedEnum] TrimMemory level)
        {
        }

        protected virtual void OnCreate(Bundle savedInstanceState)
        {
        }

        protected virtual void OnPostCreate(Bundle savedInstanceState)
        {
        }

        protected virtual void OnStart()
        {
        }

        protected virtual void OnResume()
        {
        }

        protected virtual void OnPause()
        {
        }

        protected virtual void OnStop()
        {
        }

        protected virtual void OnDestroy()
        {
        }

        protected virtual void OnNewIntent(Intent intent)
        {
        }

        protected virtual void OnSaveInstanceState(Bundle outState)
        {
        }

        internal virtual void DispatchState(int state)
        {
        }

        internal virtual void DispatchCreateOptionsMenu(IMenu menu)
        {
        }

        internal virtual bool DispatchOptionsItemSelected(IMenuItem item) => false;

        internal void PerformCreate()
        {
            Window.DecorView.DispatchAttachedToWindow();
            // OnCreate always gets null, and the bundle PerformStop passes to OnSaveInstanceState
            // is dropped, so no state is ever restored here; on Android a recreated activity gets
            // its saved state back.
            OnCreate(null);
            State = Created;
            DispatchState(Created);
        }

        internal void PerformPostCreate() => OnPostCreate(null);

        internal void PerformStart()
        {
            OnStart();
            State = Started;
            DispatchState(Started);
        }

        internal void PerformResume()
        {
            OnResume();
            State = Resumed;
            DispatchState(Resumed);
            CreateOptionsMenu();
        }

        internal void PerformPause()
        {
            DispatchState(Started);
            OnPause();
            State = Started;
        }

        internal void PerformStop()
        {
            OnSaveInstanceState(new Bundle());
            DispatchState(Created);
            OnStop();
            State = Created;
        }

        internal void PerformDestroy()
        {
            DispatchState(Initializing);
            OnDestroy();
            State = Initializing;
            IsDestroyed = true;
            Window.DecorView.DispatchDetachedFromWindow();
        }

        internal void PerformNewIntent(Intent intent) => OnNewIntent(intent);

        private void CreateOptionsMenu()
        {
            var menu = new Views.Menu();
            OnCreateOptionsMenu(menu);
            DispatchCreateOptionsMenu(menu);
            OptionsMenu = menu;
        }
    }

    [Flags]
    public enum PendingIntentFlags
    {
    }

    /// <summary>An intent the system sends later for the app (here: the NFC adapter's foreground dispatch).</summary>
    public sealed class PendingIntent : Java.Lang.Object
    {
        private PendingIntent(Intent intent)
        {
            Intent = intent;
        }

        internal Intent Intent { get; }

        /// <summary>
        /// The context, request code and flags are ignored here, and the intent is only kept for
        /// the stub's own dispatch.
        /// </summary>
        public static PendingIntent GetActivity(Context context, int requestCode, Intent intent, PendingIntentFlags flags) => new PendingIntent(intent);
    }

    public class Dialog : Java.Lang.Object, IDialogInterface
    {
        public Dialog(Context context) : this(context, 0)
        {
        }

        /// <summary>
        /// The theme id is ignored here; on Android it sets the dialog's theme.
        /// </summary>
        public Dialog(Context context, int themeResId)
        {
            Context = context;
            Window = new Window(context);
            OwnerActivity = context as Activity;
        }

        public event EventHandler DismissEvent;

        public Context Context { get; }

        public Window Window { get; }

        public bool IsShowing { get; private set; }

        public bool Cancelable { get; private set; } = true;

        public Activity OwnerActivity { get; set; }

        public void SetContentView(View view) => Window.SetContentView(view);

        public void SetCancelable(bool flag) => Cancelable = flag;

        /// <summary>
        /// An empty body: the flag is ignored here, while on Android it decides whether a touch
        /// outside the window cancels the dialog.
        /// </summary>
        public void SetCanceledOnTouchOutside(bool cancel)
        {
        }

        /// <summary>
        /// Always true, and no feature is applied here; on Android the result tells whether the
        /// feature was granted.
        /// </summary>
        public bool RequestWindowFeature(int featureId) => true;

        public virtual void Show()
        {
            if (IsShowing)
            {
                return;
            }

            IsShowing = true;
            ActivityHost.ShownDialogs.Add(this);
            Window.DecorView.DispatchAttachedToWindow();
        }

        /// <summary>Safe from any thread, as on Android: from another thread the dismissal is posted to the UI thread.</summary>
        public virtual void Dismiss()
        {
            if (ActivityHost.UiContext != null && SynchronizationContext.Current != ActivityHost.UiContext)
            {
                ActivityHost.Post(Dismiss);
                return;
            }

            if (IsShowing)
            {
                Hide();
                DismissEvent?.Invoke(this, EventArgs.Empty);
            }
        }

        public void Hide()
        {
            if (IsShowing)
            {
                IsShowing = false;
                ActivityHost.ShownDialogs.Remove(this);
                Window.DecorView.DispatchDetachedFromWindow();
            }
        }

        public void Cancel()
        {
            // On Android, Cancel dismisses whatever the cancelable flag says, which only governs
            // the back key and outside touches; here a dialog that is not cancelable stays shown.
            if (Cancelable)
            {
                Dismiss();
            }
        }
    }
}
