/*
 * Carries the single flag that AllowRinsing sends for a parlor.
 */
namespace Seldetro.Core.Models.Parlors
{
    public class EnableRinsingModel
    {
        public bool EnableRinsing { get; set; }
    }
}
