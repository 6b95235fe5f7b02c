// What the phone would show, as text: the current activity, its fragments, its options menu, the shown dialogs
// and the last toast; each shown view with an id or a text, its class and state, and the rows of lists.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Text;
using Android.App;
using Android.Support.V4.App;
using Android.Support.V4.View;
using Android.Support.V4.Widget;
using Android.Support.V7.Widget;
using Android.Views;
using Android.Widget;

namespace Seldetro.Host
{
    using Fragment = Android.Support.V4.App.Fragment;
    using View = Android.Views.View;

    /// <summary>
    /// Reads the live view tree into text and finds views by id name. Both walk the same windows:
    /// the activity's decor view first, then the shown dialogs, with list rows as single lines.
    /// </summary>
    internal sealed class ScreenPrinter
    {
        /// <summary>
        /// Shared by all printers and filled lazily per list type; null is stored for types without
        /// the method.
        /// </summary>
        private static readonly Dictionary<Type, MethodInfo> RowTaps = new Dictionary<Type, MethodInfo>();

        /// <summary>
        /// Maps resource id numbers to field names, built once from the Resource class's nested Id
        /// constants.
        /// </summary>
        private readonly Dictionary<int, string> _idNames;
        private readonly MethodInfo _layoutIdName;
        /// <summary>
        /// The toast printed last, so each toast appears in one render only.
        /// </summary>
        private Toast _toastShown;

        public ScreenPrinter(Type resourceType)
        {
            // Only int constants count. When several names share a value, the first field
            // reflection returns wins.
            _idNames = resourceType.GetNestedType("Id").GetFields(BindingFlags.Public | BindingFlags.Static)
                .Where(f => f.IsLiteral && f.FieldType == typeof(int))
                .GroupBy(f => (int)f.GetRawConstantValue())
                .ToDictionary(g => g.Key, g => g.First().Name);

            // Ids a layout declares that the R class lacks get their values in the stand-in's resource table.
            _layoutIdName = typeof(View).Assembly.GetType("Android.Content.Res.ResourceTable")
                ?.GetMethod("GetName", new[] { typeof(string), typeof(int) });
        }

        public string IdName(int id)
        {
            // 0, -1 (no id) and Android's content frame count as no id, so they print no name and
            // are never found.
            if (id == 0 || id == -1 || id == Android.Resource.Id.Content)
            {
                return null;
            }

            // Names from Resource.Id come first, then a layout-declared name, else the hex number;
            // for example, id 42 prints as 0x0000002A.
            return _idNames.TryGetValue(id, out var name) ? name
                : _layoutIdName?.Invoke(null, new object[] { "Id", id }) as string ?? $"0x{id:X8}";
        }

        public string Render()
        {
            var text = new StringBuilder();
            var activity = ActivityHost.Current;
            if (activity == null)
            {
                return "(no activity: the app has closed)\n";
            }

            var windows = Windows(activity);
            text.AppendLine($"== {activity.GetType().Name} ==");
            // The activity window comes first, then the dialogs in ActivityHost's order, each
            // under a '-- dialog ... --' header.
            foreach (var (title, root, fragments) in windows)
            {
                if (title != null)
                {
                    text.AppendLine($"-- {title} --");
                }

                Walk(root, 0, fragments, text, null);
            }

            // Numbered from 1, in the order 'menu N' uses; an item whose action view is expanded
            // is marked.
            var items = MenuItems().ToList();
            if (items.Count > 0)
            {
                text.AppendLine("menu: " + string.Join(", ", items.Select((item, i) =>
                    $"{i + 1} {Id(item.ItemId)}\"{item.TitleFormatted}\"{(item.IsActionViewExpanded ? " expanded" : "")}")));
            }

            // Compared by reference with the toast printed last, so a toast appears once even
            // while it stays LastToast.
            if (ActivityHost.LastToast != null && ActivityHost.LastToast != _toastShown)
            {
                _toastShown = ActivityHost.LastToast;
                text.AppendLine("toast: " + string.Join(" ", Texts(_toastShown.View)));
            }

            return text.ToString();
        }

        /// <summary>The shown view with that id: in the top dialog first, then in the ones below, then in the activity.</summary>
        public View Find(string idName, View within = null, bool intoRows = false)
        {
            // within gives a single root. With no activity, nothing is found. Otherwise the window
            // list is reversed, so the last-listed dialog is searched first and the activity last.
            var roots = within != null ? new[] { within }
                : ActivityHost.Current == null ? new View[0]
                : Windows(ActivityHost.Current).Select(w => w.Root).Reverse().ToArray();
            // An exact match anywhere beats a case-insensitive one: all roots are searched with
            // ordinal comparison before any is searched ignoring case.
            foreach (var ignoreCase in new[] { false, true })
            {
                foreach (var root in roots)
                {
                    var found = new List<View>();
                    // With no text builder, Walk only collects the views Describe would print. A
                    // view without id or text, or a hidden one, is never found, and list rows are
                    // not entered.
                    Walk(root, 0, new Dictionary<View, string>(), null, found);
                    var view = found.FirstOrDefault(v => string.Equals(IdName(v.Id), idName,
                        ignoreCase ? StringComparison.OrdinalIgnoreCase : StringComparison.Ordinal));
                    if (view != null)
                    {
                        return view;
                    }
                }
            }

            // When asked, last, a view inside a list's row (a field a row opens, such as a detail's editor).
            foreach (var root in intoRows ? roots : new View[0])
            {
                var found = new List<View>();
                Walk(root, 0, new Dictionary<View, string>(), null, found, true);
                // This pass compares exactly, with no case-insensitive retry.
                var view = found.FirstOrDefault(v => IdName(v.Id) == idName);
                if (view != null)
                {
                    return view;
                }
            }

            return null;
        }

        /// <summary>The visible options-menu items of the current activity, submenu items after their parent.</summary>
        public IEnumerable<IMenuItem> MenuItems()
        {
            // Depth-first: each visible item is followed by its visible submenu items, even when
            // the submenu isn't open. A hidden item also hides its whole submenu.
            IEnumerable<IMenuItem> Items(IMenu menu) => menu == null ? Enumerable.Empty<IMenuItem>()
                : Enumerable.Range(0, menu.Size()).Select(menu.GetItem).Where(i => i.IsVisible)
                    .SelectMany(i => new[] { i }.Concat(Items(i.SubMenu)));
            return Items(ActivityHost.Current?.OptionsMenu);
        }

        private static List<(string Title, View Root, Dictionary<View, string> Fragments)> Windows(Activity activity)
        {
            var fragments = new List<Fragment>();
            if (activity is FragmentActivity fragmentActivity)
            {
                AddFragments(fragmentActivity.SupportFragmentManager, fragments);
            }

            // Maps each fragment's root view to its class name; the first fragment wins when
            // several share a view. The same map serves every window.
            var byView = fragments.Where(f => f.View != null).GroupBy(f => f.View).ToDictionary(g => g.Key, g => g.First().GetType().Name);
            var windows = new List<(string, View, Dictionary<View, string>)> { (null, activity.Window.DecorView, byView) };
            // Only dialogs owned by this activity or by none are included; ToList takes a snapshot
            // of the shown dialogs before iterating.
            foreach (var dialog in ActivityHost.ShownDialogs.Where(d => d.OwnerActivity == null || d.OwnerActivity == activity).ToList())
            {
                // A dialog that belongs to a DialogFragment is titled with the fragment's class,
                // otherwise with its own class.
                var owner = fragments.OfType<DialogFragment>().FirstOrDefault(f => f.Dialog == dialog);
                windows.Add(($"dialog {(owner ?? (object)dialog).GetType().Name}", dialog.Window.DecorView, byView));
            }

            return windows;
        }

        private static void AddFragments(FragmentManager manager, List<Fragment> fragments)
        {
            // Depth-first, each fragment before its children; null slots in the manager's list are
            // skipped.
            foreach (var fragment in manager.Fragments.Where(f => f != null))
            {
                fragments.Add(fragment);
                AddFragments(fragment.ChildFragmentManager, fragments);
            }
        }

        /// <summary>Writes (or collects) the shown views under root; a list's rows are one line each, not walked into.</summary>
        private void Walk(View view, int depth, Dictionary<View, string> fragments, StringBuilder text, List<View> found, bool intoRows = false)
        {
            // IsShown is false when the view or any ancestor is hidden, and the whole subtree is
            // then skipped.
            if (!view.IsShown)
            {
                return;
            }

            if (fragments.TryGetValue(view, out var fragment))
            {
                // depth grows only when a line is written, so views with no fragment, id or text
                // add no indentation for their children.
                Line(text, depth++, $"<{fragment}>");
            }

            var description = Describe(view);
            if (description != null)
            {
                Line(text, depth++, description);
                found?.Add(view);
            }

            // A field's shown suggestions (the drop-down), one line each, tapped with 'row ID N'.
            if (text != null && view is AutoCompleteTextView field && field.Adapter?.Count > 0)
            {
                for (var i = 0; i < field.Adapter.Count; i++)
                {
                    Line(text, depth, $"#{i + 1} {string.Join(" ", Texts(field.Adapter.GetView(i, null, null)))}");
                }
            }

            // A list's children become '#n' lines of their texts and are not walked into, unless
            // intoRows asks for them.
            if (IsList(view) && !intoRows)
            {
                var rows = (ViewGroup)view;
                for (var i = 0; i < rows.ChildCount; i++)
                {
                    Line(text, depth, $"#{i + 1} {string.Join(" ", Texts(rows.GetChildAt(i)))}");
                }

                return;
            }

            if (view is ViewGroup group)
            {
                for (var i = 0; i < group.ChildCount; i++)
                {
                    var child = group.GetChildAt(i);
                    // A drawer child (non-zero gravity) that isn't open is replaced by a single
                    // hint line instead of its contents.
                    if (group is DrawerLayout drawer && child.LayoutParameters is DrawerLayout.LayoutParams p && p.Gravity != 0 && !drawer.IsDrawerOpen(child))
                    {
                        Line(text, depth, "(closed drawer: 'home' opens it)");
                        continue;
                    }

                    Walk(child, depth, fragments, text, found, intoRows);
                }
            }
        }

        /// <summary>The bindable lists (MvvmCross) tap their n-th row themselves: PerformItemClick(int position).</summary>
        public static MethodInfo RowTap(Type listType)
        {
            // Null results are cached too, so the reflection lookup runs once per type.
            if (!RowTaps.TryGetValue(listType, out var method))
            {
                method = listType.GetMethod("PerformItemClick", new[] { typeof(int) });
                RowTaps[listType] = method;
            }

            return method;
        }

        /// <summary>A list: its rows are shown one line each and tapped by number.</summary>
        private static bool IsList(View view) => view is AdapterView || view is RecyclerView || RowTap(view.GetType()) != null;

        /// <summary>
        /// Returns null for views with neither an id nor text, which keeps them off the screen and
        /// out of Find. Charts are described regardless.
        /// </summary>
        private string Describe(View view)
        {
            var id = IdName(view.Id);
            var textView = view as TextView;
            // A chart: each series (a band has no label: its class) with its number of points, its first and last, and the event icons (nothing is drawn).
            if (view is Com.Syncfusion.Charts.SfChart chart)
            {
                return "SfChart " + string.Join(", ", chart.Series.Select(s =>
                {
                    // A series whose ItemsSource isn't enumerable counts as 0 points.
                    var points = (s.ItemsSource as System.Collections.IEnumerable)?.Cast<object>().ToList() ?? new List<object>();
                    var ends = points.Count == 0 ? "" : $" {ChartPoint(points[0])} .. {ChartPoint(points[points.Count - 1])}";
                    return $"{(s.Label == null ? ClassName(s.GetType()) : Quote(s.Label))} {points.Count} points{ends}";
                })) + (chart.Annotations.Count > 0 ? $"; {chart.Annotations.Count} event icons" : "");
            }

            if (id == null && string.IsNullOrEmpty(textView?.Text))
            {
                return null;
            }

            // The line starts with '[id] Class', then the text (or the hint when the text is
            // empty), then state words.
            var parts = new List<string> { Id(view.Id) + ClassName(view.GetType()) };
            if (!string.IsNullOrEmpty(textView?.Text))
            {
                parts.Add(Quote(textView.Text));
            }
            else if (!string.IsNullOrEmpty(textView?.Hint))
            {
                parts.Add("hint " + Quote(textView.Hint));
            }

            switch (view)
            {
                case CompoundButton button:
                    parts.Add(button.Checked ? "checked" : "unchecked");
                    break;
                case ViewPager pager:
                    // Pages and items are shown from 1, matching 'row ID N'; with no adapter the
                    // count is 0.
                    parts.Add($"page {pager.CurrentItem + 1} of {pager.Adapter?.Count ?? 0}");
                    break;
                case Spinner spinner:
                    parts.Add($"item {spinner.SelectedItemPosition + 1} of {spinner.Adapter?.Count ?? 0}");
                    break;
                case ViewGroup rows when IsList(view):
                    parts.Add($"{rows.ChildCount} rows");
                    break;
                case Android.Webkit.WebView web when web.Url != null:
                    parts.Add(Quote(web.Url));
                    break;
            }

            if (!view.Enabled)
            {
                parts.Add("disabled");
            }

            if (view.IsFocused)
            {
                parts.Add("focused");
            }

            if (view.Selected)
            {
                parts.Add("selected");
            }

            return string.Join(" ", parts);
        }

        /// <summary>The texts shown in a row (or toast); buttons and fields inside it with their ids.</summary>
        private IEnumerable<string> Texts(View view)
        {
            // Checks only this view's own Visibility; since it recurses, a non-visible ancestor
            // also hides its children.
            if (view == null || view.Visibility != ViewStates.Visible)
            {
                yield break;
            }

            // Only buttons, image buttons and edit fields carry their id, as the views a 'row ID N
            // CHILDID' command can aim at.
            var idName = view is Button || view is ImageButton || view is EditText ? IdName(view.Id) : null;
            var text = (view as TextView)?.Text;
            if (idName != null)
            {
                yield return $"[{idName}]" + (string.IsNullOrEmpty(text) ? "" : " " + Quote(text)) + (view is CompoundButton c && c.Checked ? " checked" : "");
            }
            else if (!string.IsNullOrEmpty(text))
            {
                yield return Quote(text);
            }

            if (view is ViewGroup group)
            {
                for (var i = 0; i < group.ChildCount; i++)
                {
                    foreach (var inner in Texts(group.GetChildAt(i)))
                    {
                        yield return inner;
                    }
                }
            }
        }

        private string Id(int id) => IdName(id) is string name ? $"[{name}] " : "";

        /// <summary>
        /// Drops the generic arity suffix, so List`1 prints as List.
        /// </summary>
        private static string ClassName(Type type) => type.Name.Split('`')[0];

        /// <summary>
        /// Uses the invariant culture. A point with a nonzero Low or High shows Low..High,
        /// otherwise its Data value.
        /// </summary>
        private static string ChartPoint(object point) => point is Seldetro.Core.Models.Chart.SFDataPoint p
            ? FormattableString.Invariant($"({p.Date:yyyy-MM-dd HH:mm} {(p.High != 0 || p.Low != 0 ? $"{p.Low}..{p.High}" : $"{p.Data}")})")
            : point.ToString();

        /// <summary>
        /// Keeps a text on one printed line: CR is dropped and LF is written as \n.
        /// </summary>
        private static string Quote(string text) => "\"" + text.Replace("\r", "").Replace("\n", "\\n") + "\"";

        /// <summary>
        /// The indent is 2 spaces per depth level plus 2, so depth 0 gets 2 spaces and depth 1 gets
        /// 4; a null builder writes nothing.
        /// </summary>
        private static void Line(StringBuilder text, int depth, string line) => text?.Append(' ', 2 * depth + 2).AppendLine(line);
    }
}
