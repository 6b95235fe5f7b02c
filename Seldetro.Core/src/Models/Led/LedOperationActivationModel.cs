namespace Seldetro.Core.Models.Led
{
    /// <summary>
    /// Farm-wide LED operation switch.
    /// </summary>
    public class LedOperationActivationModel
    {
        public bool IsEnabled { get; set; }
    }
}
