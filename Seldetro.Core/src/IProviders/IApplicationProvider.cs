/*
 * Contract for app-level platform actions: opening a browser, termination, hiding the keyboard, a
 * simulator check and opening, closing or toggling the side menu.
 */
namespace Seldetro.Core.IProviders
{
    public interface IApplicationProvider
    {
        void OpenWebBrowser(string url);

        void TerminateApplication();
        void HideKeyBoard();
        bool CheckIfSimulator();

        void CloseSideBarMenu();
        void OpenSideBarMenu();
        void ToggleSideBarMenu();
    }
}
