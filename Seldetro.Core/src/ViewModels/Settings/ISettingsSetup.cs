/*
 * Requires one settable SettingsToolbarWrapper for the settings toolbar.
 */
using MvvmCross.ViewModels;
using Seldetro.Core.Models.Wrappers;

namespace Seldetro.Core.ViewModels.Settings
{
   public interface ISettingsSetup
   {
       SettingsToolbarWrapper SettingsToolBarViewModel { get; set; }
   }
}
