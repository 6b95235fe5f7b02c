// Stands in for Akavache.Sqlite3.Internal.IgnoreAttribute (Akavache.Sqlite3), which is not served here.
using System;

namespace Akavache.Sqlite3.Internal
{
    [AttributeUsage(AttributeTargets.Property)]
    public class IgnoreAttribute : Attribute
    {
    }
}
