/*
 * Shows an alert flyout, or a confirmation flyout whose task yields a boolean answer.
 */
using System.Threading.Tasks;

namespace Seldetro.Core.Infra.Flyout
{
    public interface IFlyoutController
    {
        void ShowAlertFlyout(FlyoutData data);

        Task<bool> ShowConfirmationFlyout(FlyoutConfirmationData data);
    }
}
