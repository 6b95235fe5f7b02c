// Replacement of MvvmCross's Android platform (reading local:Mvx... layout attributes), written from Seldetro's callers.
using System;
using System.Globalization;
using System.Linq;
using Android.Content;
using Android.Content.Res;
using Android.Util;

namespace MvvmCross.Platforms.Android.Binding.Views
{
    public static class MvxAttributeHelpers
    {
        /// <summary>
        /// The layout id of local:MvxItemTemplate="@layout/name" (0 when absent).
        /// </summary>
        public static int ReadTemplateId(Context context, IAttributeSet attrs)
        {
            return ReadLayoutId(context, attrs, "MvxItemTemplate");
        }

        internal static int ReadLayoutId(Context context, IAttributeSet attrs, string attributeName)
        {
            // This stub reads the attribute by its bare name and resolves its text as a literal
            // number or a layout name, whereas MvvmCross reads it through its own styleable
            // attribute resources.
            var value = attrs?.GetAttributeValue(null, attributeName)?.Trim();
            if (string.IsNullOrEmpty(value))
                return 0;

            if (int.TryParse(value, NumberStyles.Integer, CultureInfo.InvariantCulture, out var literal))
                return literal;

            return (context?.Resources ?? Resources.System).GetIdentifier(value.TrimStart('@', '+'), "layout", context?.PackageName);
        }

        /// <summary>
        /// An instance of the class named by local:MvxTemplateSelector ("Namespace.Type" or "Namespace.Type, Assembly"), or null.
        /// </summary>
        internal static object ReadTemplateSelector(IAttributeSet attrs)
        {
            var value = attrs?.GetAttributeValue(null, "MvxTemplateSelector")?.Trim();
            if (string.IsNullOrEmpty(value))
                return null;

            var typeName = value.Split(',')[0].Trim();
            var type = Type.GetType(value, false)
                ?? AppDomain.CurrentDomain.GetAssemblies().Where(a => !a.IsDynamic)
                            .Select(a => a.GetType(typeName, false))
                            .FirstOrDefault(t => t != null)
                ?? throw new InvalidOperationException("MvxTemplateSelector: no class named " + value);
            return Activator.CreateInstance(type);
        }
    }
}
