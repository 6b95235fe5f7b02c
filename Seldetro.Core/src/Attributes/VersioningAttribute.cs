/*
 * Class-level attribute pairing a ViewModelType with a parsed Version. Equality and hashing use
 * only the ViewModelType, so two attributes that differ only in version compare equal.
 */
using Seldetro.Core.Enums;
using System;

namespace Seldetro.Core.Attributes
{
    [AttributeUsage(AttributeTargets.Class)]
    public class VersioningAttribute : Attribute
    {
        /// <summary>
        /// Version.Parse needs at least major.minor, so "1.0" or "2.3.1" parse but "1" throws.
        /// </summary>
        public VersioningAttribute(ViewModelType viewModelType, string version = "1.0")
        {
            ViewModelType = viewModelType;
            SupportedVersion = Version.Parse(version);
        }

        public VersioningAttribute(string version, ViewModelType type)
            : this(type, version)
        {
        }

        public ViewModelType ViewModelType { get; }
        public Version SupportedVersion { get; }

        public override bool Equals(object obj)
        {
            return ViewModelType == ((VersioningAttribute)obj)?.ViewModelType;
        }

        public override int GetHashCode()
        {
            return ViewModelType.GetHashCode();
        }
    }
}
