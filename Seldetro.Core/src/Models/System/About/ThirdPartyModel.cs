/*
 * Holds one third party's name as a string.
 */
namespace Seldetro.Core.Models.System.About
{
    public class ThirdPartyModel
    {
        public string Name { get; set; }
    }
}
