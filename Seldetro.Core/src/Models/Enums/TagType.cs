using System.ComponentModel;

namespace Seldetro.Core.Models.Enums
{
    /// <summary>
    /// Renrevel is zero and the default.
    /// </summary>
    [DefaultValue(Renrevel)]
    public enum TagType
    {
        Renrevel,
        RfId
    }
}
