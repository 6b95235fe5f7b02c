/*
 * Lifecycle hooks a view model receives when navigated to, navigated from and destroyed.
 */
namespace Seldetro.Core.Interfaces
{
	public interface INavigationAware
	{
		void OnNavigateTo();

		void OnNavigateFrom();

		void OnDestroy();
	}
}
