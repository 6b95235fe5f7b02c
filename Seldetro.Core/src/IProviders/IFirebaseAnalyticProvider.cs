using Seldetro.Core.Interfaces;

namespace Seldetro.Core.IProviders
{
    /// <summary>
    /// The platform's Firebase analytics sink.
    /// </summary>
    public interface IFirebaseAnalyticProvider : IAnalytic
    {
    }
}
