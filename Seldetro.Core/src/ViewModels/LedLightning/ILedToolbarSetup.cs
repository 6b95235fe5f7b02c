/*
 * Toolbar contract for LED setup: a title, left and right icon paths, and get-only save and back
 * commands.
 */
using System.Windows.Input;
using MvvmCross.ViewModels;

namespace Seldetro.Core.ViewModels.LedLightning
{
	public interface ILedToolbarSetup
    {
        string LedTitle { get; set; }

        ICommand SaveCommand { get; }

        ICommand GoBackCommand { get; }

        string LeftIconPath { get; set; }

        string RightIconPath { get; set; }
    }
}
