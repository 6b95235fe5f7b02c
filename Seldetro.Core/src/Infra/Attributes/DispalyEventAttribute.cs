using System;

namespace Seldetro.Core.Infra.Attributes
{
    /// <summary>
    /// Several of these attributes may be placed on one class, struct or property.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class | AttributeTargets.Struct | AttributeTargets.Property, AllowMultiple = true)]
    public class DispalyEventAttribute : Attribute
    {
        /// <summary>
        /// The display key is the only value set by the constructor; the flags and TranslateKey are
        /// set as named arguments.
        /// </summary>
        public DispalyEventAttribute(string displayKey)
        {
            DisplayKey = displayKey;
        }

        public string DisplayKey { get; set; }
        public bool IsDefault { get; set; }
        public bool IsList { get; set; }
        public string TranslateKey { get; set; }

    }

}
