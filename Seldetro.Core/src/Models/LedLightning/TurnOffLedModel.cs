/*
 * Declares no members; TurnOffLed takes it as its request model.
 */
namespace Seldetro.Core.Models.LedLightning
{
    public class TurnOffLedModel
    {
    }
}
