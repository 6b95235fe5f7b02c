/*
 * Sets the Raygun provider's identifier from a user name.
 */
namespace Seldetro.Core.IProviders
{
    public interface IRaygunProvider
    {
        void SetIdentifier(string userName);
    }
}
