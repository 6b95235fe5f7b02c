namespace Seldetro.Core.IProviders
{
    /// <summary>
    /// A logger that writes to the app's internal log file.
    /// </summary>
    public interface ILogFileProvider : Interfaces.ILogger
    {
    }
}
