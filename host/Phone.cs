// The phone's part, and no more: starts Seldetro's MainLauncher activity through the Android stand-in, runs the
// UI thread's queue, waits until the app is idle, shows the screen as text, and taps, types and goes back.
using System;
using System.Collections.Concurrent;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using System.Threading;
using Akavache;
using Android.App;
using Android.Bluetooth;
using Android.Content;
using Android.Nfc;
using Android.Runtime;
using Android.Support.V4.View;
using Android.Views;
using Android.Views.InputMethods;
using Android.Widget;
using Seldetro.Core.Enums;
using Seldetro.Droid;
using Seldetro.Droid.CustomControls.DateTime;
using Seldetro.Droid.Views;

namespace Seldetro.Host
{
    /// <summary>
    /// Drives the app the way a user would. The app's UI work lands in Queue, and the driver runs
    /// it through RunWork or RunUntilIdle. Between those runs, Execute, Screen and Find run under
    /// the same UI context, on the thread that calls them.
    /// </summary>
    public sealed class Phone
    {
        /// <summary>
        /// Printed for any unknown command, or for a known one whose words don't fit any case in
        /// Run. Row, item and menu numbers count from 1, as on the printed screen.
        /// </summary>
        public const string Help =
            "Commands:\n" +
            "  tap ID              click the shown view (or options-menu item) with that id\n" +
            "  hold ID [N]         long-press the shown view with that id (or row N of the list)\n" +
            "  type ID TEXT        set the text of a field (the rest of the line; empty clears it), or\n" +
            "                      pick a date picker's date (yyyy-MM-dd), or a time picker's time (HH:mm)\n" +
            "  enter ID            the keyboard's Done key on a field\n" +
            "  row ID N [CHILDID]  tap row N (from 1) of a list, or a view inside it; selects item N of a\n" +
            "                      spinner or suggestion list, shows page N of a pager\n" +
            "  row ID N LISTID M   tap row M of the list LISTID inside row N\n" +
            "  swipe ID N [LISTID M] left|right  swipe row N of a list (or row M of the list LISTID in it)\n" +
            "  swipe ID left|right  swipe the view itself (a card's toolbar pages to the next or previous animal)\n" +
            "  pull ID             pull the view down with the finger (refreshes a list)\n" +
            "  menu N              tap the n-th options-menu item\n" +
            "  home                the action bar's home / drawer button\n" +
            "  back                the back key\n" +
            "  wand TAG            scan the tag TAG with the paired wand\n" +
            "  screen              print the screen again\n" +
            "  nfc TAG             hold an NFC tag holding the text TAG to the phone\n" +
            "  push JSON           tap a push notification whose payload is JSON (a PushNotificationModel)\n" +
            "  quit";

        /// <summary>
        /// Idle means no work has arrived for this long; RunUntilIdle waits up to this long for
        /// each next item.
        /// </summary>
        private static readonly TimeSpan Quiet = TimeSpan.FromMilliseconds(300);
        /// <summary>
        /// Upper limit on one RunUntilIdle call, so work that keeps arriving can't hold the driver
        /// forever.
        /// </summary>
        private static readonly TimeSpan MaxBusy = TimeSpan.FromSeconds(10);
        /// <summary>
        /// The single UI context. Its queue carries every posted callback, and OnUi makes it
        /// current while commands run.
        /// </summary>
        private readonly UiLoop _ui = new UiLoop();
        /// <summary>
        /// Maps the numbers in Resource.Id back to names, both for printing and for finding views
        /// by id.
        /// </summary>
        private readonly ScreenPrinter _printer = new ScreenPrinter(typeof(Resource));

        /// <summary>The app keeps its settings under dataFolder.</summary>
        public Phone(string dataFolder)
        {
            // Created before BlobCache is pointed at it, so the folder exists on a first run.
            Directory.CreateDirectory(dataFolder);
            BlobCache.DataFolder = dataFolder;
            // On the phone the app's local application data is its own data folder (the shared report PDF goes there).
            Environment.SetEnvironmentVariable("XDG_DATA_HOME", Path.GetFullPath(dataFolder));
            ResourceIdManager.ResourceType = typeof(Resource);
            ResourceIdManager.ResourcesDirectory = Path.Combine(AppContext.BaseDirectory, "Resources");
        }

        /// <summary>Where the failed commands and the app's exceptions are told.</summary>
        public TextWriter Out { get; set; } = Console.Out;

        /// <summary>The UI thread's work: whoever drives the phone takes it out and hands it to RunWork.</summary>
        public BlockingCollection<object> Queue => _ui.Queue;

        public void Start()
        {
            // ActivityHost gets the context first. The launch itself is only posted, so no app
            // code runs until the driver takes that first item from Queue and hands it to RunWork.
            ActivityHost.UiContext = _ui;
            _ui.Post(_ => ActivityHost.StartMainLauncher(typeof(Resource).Assembly), null);
        }

        /// <summary>
        /// Every queued item is an Action wrapped by UiLoop.Post. It runs with the UI context
        /// current, so awaits inside it post their continuations back to the queue. An exception
        /// from it is reported on Out instead of ending the driver's loop.
        /// </summary>
        public void RunWork(object work) => OnUi(() =>
        {
            ((Action)work)();
            return true;
        });

        /// <summary>Runs the app's work until none has come for a while (or it has been busy too long).</summary>
        public void RunUntilIdle()
        {
            var busySince = DateTime.UtcNow;
            // busySince is taken once. The loop ends when TryTake waits Quiet (300 ms) with
            // nothing arriving, or once 10 s have passed since the call began. In the second case,
            // work still queued stays for the next call.
            while (DateTime.UtcNow - busySince < MaxBusy && Queue.TryTake(out var work, Quiet))
            {
                RunWork(work);
            }
        }

        /// <summary>The screen, and the wand's display and beeps while the app is connected to it.</summary>
        public string Screen() => OnUi(_printer.Render) + (PairedWand.IsConnected ? PairedWand.Status + "\n" : string.Empty);

        /// <summary>The shown view with that id name (top dialog first), or null.</summary>
        public View Find(string idName) => _printer.Find(idName);

        /// <summary>One command line (see Help); false, with the reason told on Out, when it could not be done.</summary>
        public bool Execute(string line) => OnUi(() => Run(line));

        /// <summary>
        /// Splits on spaces and drops empty words, so the id is always the second word. Cases are
        /// tried in order: a when-clause that fails falls through to later cases for the same
        /// command, and finally to default.
        /// </summary>
        private bool Run(string line)
        {
            var words = line.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
            var command = words.FirstOrDefault() ?? string.Empty;
            var id = words.Length > 1 ? words[1] : null;
            switch (command)
            {
                // A blank line fails without printing anything, so the console only prompts again.
                case "":
                    return false;
                case "back":
                    ActivityHost.Back();
                    return true;
                case "home":
                    ActivityHost.Current?.PerformHomeSelected();
                    return true;
                // Nothing to do here; succeeding is enough to make the console print the screen
                // again.
                case "screen":
                    return true;
                case "menu" when words.Length == 2 && int.TryParse(words[1], out var n):
                    // Items count from 1 in MenuItems' order, with submenu items after their
                    // parent. For 'menu 0', or a number past the end, ElementAtOrDefault gives
                    // null and the command fails.
                    var menuItem = _printer.MenuItems().ElementAtOrDefault(n - 1);
                    if (menuItem == null)
                    {
                        return Fail($"No menu item {n}");
                    }

                    // With no activity, MenuItems is empty, so this line is only reached while an
                    // activity exists.
                    ActivityHost.Current.PerformOptionsItemSelected(menuItem);
                    return true;
                case "tap" when id != null:
                    return Tap(id);
                // Placed before the general 'type' case, so a date or time picker gets a parsed
                // pick instead of text. Every other view falls through to the case further down.
                case "type" when id != null && _printer.Find(id) is CustomDateTimePickerControl picker:
                    // Takes everything after the id and at most one following whitespace
                    // character, keeping inner spaces. For example, 'type note a  b' gives 'a  b',
                    // and 'type note' gives an empty string.
                    var picked = Regex.Match(line, @"^type\s+\S+\s?(.*)$").Groups[1].Value;
                    // TimeSpan.TryParse also accepts a bare number such as '7' (read as days),
                    // which is why the Default-mode test also needs a colon.
                    var isTime = TimeSpan.TryParse(picked, out var time);
                    // A date-and-time picker takes a time (hh:mm) in its time dialog, anything else in its date dialog;
                    // neither dialog offers a pick before the picker's minimum.
                    if (picker.Mode == DatePickerDisplayMode.TimeOnly || picker.Mode == DatePickerDisplayMode.Default && isTime && picked.Contains(':'))
                    {
                        if (!isTime)
                        {
                            return Fail($"Not a time for [{id}]");
                        }

                        // The minimum time only limits picks on the minimum's own day. If the
                        // selected date is MinDate's day, a time earlier than MinTime fails; with
                        // no selected date, or a later one, any time is taken.
                        if (picker.MinDate.HasValue && picker.SelectedDate?.Date == picker.MinDate.Value.Date && time < picker.MinTime)
                        {
                            return Fail($"[{id}] offers no time before {picker.MinTime:hh\\:mm} on {picker.MinDate:yyyy-MM-dd}");
                        }

                        picker.SelectedTime = time;
                        return true;
                    }

                    // Reached by any Default-mode text that isn't a time, and by everything for a
                    // date-only picker. DateTime.TryParse reads the text in the current culture.
                    if (!DateTime.TryParse(picked, out var date))
                    {
                        return Fail($"Not a date for [{id}]");
                    }

                    // A lifted comparison: with no MinDate it is false, so every date is accepted.
                    // Only the date parts are compared, so a time of day in the text doesn't
                    // change the outcome.
                    if (date.Date < picker.MinDate?.Date)
                    {
                        return Fail($"[{id}] offers no date before {picker.MinDate:yyyy-MM-dd}");
                    }

                    picker.SelectedDate = date;
                    return true;
                // 'hold ID N' takes the N-th child of the view. If the view isn't a ViewGroup, or
                // N lies outside its children (GetChildAt gives null), the command reports no
                // shown view.
                case "hold" when words.Length == 3 && int.TryParse(words[2], out var held):
                    return Hold(id, (_printer.Find(id) as ViewGroup)?.GetChildAt(held - 1));
                case "hold" when id != null:
                    return Hold(id, _printer.Find(id));
                case "type" when id != null:
                    // Looks inside list rows too when no view outside them has the id, and accepts
                    // any TextView, not only editable ones.
                    if (!((_printer.Find(id) ?? _printer.Find(id, null, true)) is TextView field))
                    {
                        return Fail($"No shown text field [{id}]");
                    }

                    // The field takes focus first, as a finger's tap would give it, and the
                    // printed screen then marks it focused.
                    field.RequestFocus();
                    // The rest of the line replaces the whole text. Lines from Program are
                    // trimmed, so trailing spaces never reach the field.
                    field.Text = Regex.Match(line, @"^type\s+\S+\s?(.*)$").Groups[1].Value;
                    return true;
                case "enter" when id != null:
                    if (!(_printer.Find(id) is TextView editor))
                    {
                        return Fail($"No shown text field [{id}]");
                    }

                    // Fires the field's editor-action handling with Done, as the keyboard's key
                    // would.
                    editor.OnEditorAction(ImeAction.Done);
                    return true;
                case "row" when words.Length >= 3 && int.TryParse(words[2], out var row):
                    // Words 4 and 5, when present, are a view id inside row N and a row number
                    // within that view; ElementAtOrDefault gives null when they are absent.
                    return Row(_printer.Find(id), id, row, words.ElementAtOrDefault(3), words.ElementAtOrDefault(4));
                // Four words mean 'swipe ID N dir' and six mean 'swipe ID N LISTID M dir'; the
                // direction is always the last word. M goes through int.Parse, so a non-number
                // there throws, and OnUi reports it.
                case "swipe" when (words.Length == 4 || words.Length == 6) && int.TryParse(words[2], out var swiped) && (words.Last() == "left" || words.Last() == "right"):
                    return Swipe(id, swiped, words.Length == 6 ? words[3] : null, words.Length == 6 ? int.Parse(words[4]) : 0, words.Last() == "left");
                case "swipe" when words.Length == 3 && (words[2] == "left" || words[2] == "right"):
                    // With three words the view itself is swiped: left moves the finger from x 400
                    // to x 100, right from 100 to 400, both at y 0.
                    return Move(_printer.Find(id), id, words[2] == "left" ? (400, 0) : (100, 0), words[2] == "left" ? (100, 0) : (400, 0));
                case "wand" when id != null:
                    // A false from Scan is reported as the wand not being connected.
                    return PairedWand.Scan(id) || Fail("The wand is not connected");
                case "pull" when id != null:
                    // Finger down at (0, 0) and up 300 px lower, in the view's own coordinates: a
                    // downward pull.
                    return Move(_printer.Find(id), id, (0, 0), (0, 300));
                case "nfc" when id != null:
                    // The tag text is the rest of the line after 'nfc', so it may contain spaces;
                    // the id check only proves there is at least one more word.
                    return NfcAdapter.Touch(Regex.Match(line, @"^nfc\s+(.*)$").Groups[1].Value) || Fail("No app in front reads NFC tags now");
                case "push" when id != null:
                    // The tapped notification's intent carries the payload as its extra: the running Main screen takes it
                    // (its OnNewIntent), else the splash starts with it, as both read it.
                    var target = ActivityHost.Activities.Any(a => a is MainView) ? typeof(MainView) : typeof(SplashView);
                    // The payload is the raw rest of the line and is passed on unparsed.
                    ActivityHost.StartActivity(new Intent(Application.Context, target).PutExtra("PushNotificationModel", Regex.Match(line, @"^push\s+(.*)$").Groups[1].Value));
                    return true;
                // Also reached by a known command with missing or malformed arguments, such as
                // 'tap' alone or 'menu x'.
                default:
                    Out.WriteLine(Help);
                    return false;
            }
        }

        /// <summary>
        /// Looks for a shown view first, then one inside a list row, then an options-menu item
        /// whose id name matches. Only a view is checked for being enabled.
        /// </summary>
        private bool Tap(string id)
        {
            var view = _printer.Find(id) ?? _printer.Find(id, null, true);
            if (view != null)
            {
                return Click(view, id);
            }

            // Menu items are matched by their exact id name, without the case-insensitive second
            // pass that Find makes for views.
            var item = _printer.MenuItems().FirstOrDefault(i => _printer.IdName(i.ItemId) == id);
            if (item == null)
            {
                return Fail($"No shown view or menu item [{id}]");
            }

            ActivityHost.Current.PerformOptionsItemSelected(item);
            return true;
        }

        /// <summary>A finger held on the view: a disabled view takes none.</summary>
        private bool Hold(string id, View view)
        {
            if (view == null || !view.Enabled)
            {
                return Fail(view == null ? $"No shown view [{id}]" : $"[{id}] is disabled");
            }

            view.PerformLongClick();
            return true;
        }

        /// <summary>
        /// Each kind of list is chosen in its own way: widgets with an adapter choose by position,
        /// and other lists have their n-th shown child tapped or searched. n counts from 1, like
        /// the printed '#n' lines.
        /// </summary>
        private bool Row(View list, string id, int n, string childId, string childRow)
        {
            var position = n - 1;
            switch (list)
            {
                case null:
                    return Fail($"No shown list [{id}]");
                // A suggestion list takes the position with no range check here.
                case AutoCompleteTextView suggestions when childId == null:
                    suggestions.PerformCompletion(position);
                    return true;
                // An out-of-range page or spinner item doesn't fail here; it falls through to the
                // child lookup below.
                case ViewPager pager when childId == null && position >= 0 && position < (pager.Adapter?.Count ?? 0):
                    pager.SetCurrentItem(position, false);
                    return true;
                case Spinner spinner when childId == null && position >= 0 && position < (spinner.Adapter?.Count ?? 0):
                    spinner.SetSelection(position);
                    return true;
            }

            // Rows are the list's current children, the same ones Walk prints as #1, #2 and so on,
            // so N counts shown rows, not adapter items. An N of 0, or one past the last child,
            // gives null.
            var rowView = (list as ViewGroup)?.GetChildAt(position);
            if (rowView == null)
            {
                return Fail($"[{id}] has no row {n}");
            }

            // With CHILDID, the child is looked up within this row only. A numeric M then treats
            // that child as a nested list and recurses; a non-numeric M is ignored and the child
            // is clicked.
            if (childId != null)
            {
                var child = _printer.Find(childId, rowView);
                return child == null ? Fail($"Row {n} of [{id}] shows no [{childId}]")
                    : int.TryParse(childRow, out var m) ? Row(child, childId, m, null, null) : Click(child, childId);
            }

            // Order of attempts: a bindable list with PerformItemClick(int) handles its own row
            // tap; otherwise an AdapterView fires its item click, with the position used as both
            // position and id; otherwise the row itself is clicked.
            var rowTap = ScreenPrinter.RowTap(list.GetType());
            if (rowTap != null)
            {
                rowTap.Invoke(list, new object[] { position });
            }
            else if (list is AdapterView adapterView)
            {
                adapterView.PerformItemClick(rowView, position, position);
            }
            else
            {
                rowView.PerformClick();
            }

            return true;
        }

        /// <summary>A finger moving 300 px across row n (or row m of the list inside it) in 100 ms: its touch listener takes the fling.</summary>
        private bool Swipe(string id, int n, string innerId, int m, bool left)
        {
            // The row is null when the view isn't a ViewGroup or has no such child, and Move then
            // reports it.
            var row = (_printer.Find(id) as ViewGroup)?.GetChildAt(n - 1);
            if (innerId != null)
            {
                // The inner list is searched within the row only, and its M-th child becomes the
                // swiped view.
                row = (row == null ? null : _printer.Find(innerId, row) as ViewGroup)?.GetChildAt(m - 1);
            }

            // The description names the whole path for the failure message. Left runs from x 400
            // to 100, right from 100 to 400.
            return Move(row, $"row {n} of [{id}]" + (innerId == null ? "" : $", row {m} of [{innerId}]"), (left ? 400 : 100, 0), (left ? 100 : 400, 0));
        }

        /// <summary>A finger put down on the view at one point and lifted 100 ms later at another.</summary>
        private bool Move(View view, string what, (float X, float Y) from, (float X, float Y) to)
        {
            if (view == null)
            {
                return Fail($"No shown {what}");
            }

            // Only two events reach the view, down at time 0 and up at 100 ms, with no move events
            // between them. Coordinates are in the view's own frame, because the events go
            // straight to it.
            view.DispatchTouchEvent(MotionEvent.Obtain(0, 0, MotionEventActions.Down, from.X, from.Y, 0));
            view.DispatchTouchEvent(MotionEvent.Obtain(0, 100, MotionEventActions.Up, to.X, to.Y, 0));
            return true;
        }

        /// <summary>A finger's tap: a disabled view takes none.</summary>
        private bool Click(View view, string id)
        {
            if (!view.Enabled)
            {
                return Fail($"[{id}] is disabled");
            }

            // PerformClick's own result is ignored, so a view with no click handler still counts
            // as tapped.
            view.PerformClick();
            return true;
        }

        /// <summary>
        /// Always returns false, so callers can write 'return Fail(...)' or 'x || Fail(...)'.
        /// </summary>
        private bool Fail(string message)
        {
            Out.WriteLine(message);
            return false;
        }

        /// <summary>
        /// Runs on the UI thread's context, whatever the calling thread's is. The app's exceptions are reported and
        /// the phone goes on, so the screen can still be seen.
        /// </summary>
        private T OnUi<T>(Func<T> action)
        {
            // The previous context is restored in finally, so the calling thread's own context is
            // unchanged afterwards, even when the action throws. While _ui is current, whatever
            // the app posts or awaits goes to the queue.
            var previous = SynchronizationContext.Current;
            SynchronizationContext.SetSynchronizationContext(_ui);
            try
            {
                return action();
            }
            catch (Exception ex)
            {
                // Reflection calls, such as invoking a RowTap method, wrap the app's exception in
                // TargetInvocationException; the inner exception is the one reported.
                var inner = ex is System.Reflection.TargetInvocationException && ex.InnerException != null ? ex.InnerException : ex;
                Out.WriteLine($"! {inner.GetType().Name}: {inner.Message}");
                Console.Error.WriteLine(inner);
                // default is false for Execute and RunWork and null for Render, so a failed render
                // leaves Screen with only the wand's part.
                return default;
            }
            finally
            {
                SynchronizationContext.SetSynchronizationContext(previous);
            }
        }

        /// <summary>The UI thread's queue: the driving thread takes the work out of it and runs it.</summary>
        private sealed class UiLoop : SynchronizationContext
        {
            /// <summary>
            /// Every item is an Action built by Post, which RunWork casts back.
            /// </summary>
            public BlockingCollection<object> Queue { get; } = new BlockingCollection<object>();

            /// <summary>
            /// The callback and its state are captured in a closure, so the driver needs nothing
            /// but the Action to run it.
            /// </summary>
            public override void Post(SendOrPostCallback d, object state) => Queue.Add((Action)(() => d(state)));

            public override void Send(SendOrPostCallback d, object state)
            {
                // If this context is already current, as when app code calls Send during a
                // command, the callback has to run inline. Posting and waiting would block the
                // only thread that drains the queue.
                if (Current == this)
                {
                    d(state);
                    return;
                }

                // From another thread, the call blocks until the driver runs the posted item. An
                // exception from the callback is caught there and rethrown on the sending thread.
                using (var done = new ManualResetEventSlim())
                {
                    Exception error = null;
                    Post(_ =>
                    {
                        try
                        {
                            d(state);
                        }
                        catch (Exception ex)
                        {
                            error = ex;
                        }
                        finally
                        {
                            done.Set();
                        }
                    }, null);
                    done.Wait();
                    if (error != null)
                    {
                        throw error;
                    }
                }
            }

            /// <summary>
            /// Returning this, rather than a new base context, keeps any copy that async code
            /// captures posting to the same queue.
            /// </summary>
            public override SynchronizationContext CreateCopy() => this;
        }
    }
}
