/*
 * Subclass of DataService that adds nothing beyond a parameterless constructor.
 */
namespace Seldetro.Core.Services
{
    public class MockDataService : DataService
    {
        public MockDataService()
        {
            
        }
    }
}
