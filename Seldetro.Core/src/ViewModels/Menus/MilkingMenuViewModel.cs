/*
 * Builds the milking secondary menu with one parent entry per parlor returned by the data service.
 * Start runs the base start and then loads the parlors, appending them to MenuItems. Each parent
 * has two children: a terminal entry leading to the all-milking-points view with its parameters
 * serialized as JSON, and a milking-effectiveness entry that passes the parlor id as entity id.
 * Menu and back titles come from the text source in the constructor.
 */
using MvvmCross.ViewModels;
using System.Collections.Generic;
using System.Linq;
using Seldetro.Core.Attributes;
using Seldetro.Core.Enums;
using Seldetro.Core.Infra;
using Seldetro.Core.Models.Infra;
using Seldetro.Core.Models.Parlors;
using System.Threading.Tasks;
using Seldetro.Core.ViewModels.Terminal.AllMilkingPoints;
using Seldetro.Core.Helpers;

namespace Seldetro.Core.ViewModels.Menus
{

    public class MilkingMenuViewModel : SecondaryMenuViewModel
    {
        public MilkingMenuViewModel()
        {
            MenuName = TextSource["Menu_Milking"];
            BackButtonTitle = TextSource["SecondaryMenu_Back"];
        }

        /// <summary>
        /// Created on first read so AddRange always has a target; assigning through the setter
        /// replaces it.
        /// </summary>
        public override MvxObservableCollection<MenuItemModelBase> MenuItems { get => _menuItems ?? (_menuItems = new MvxObservableCollection<MenuItemModelBase>()); set => SetProperty(ref _menuItems, value); }


        /// <summary>
        /// As async void, Start cannot be awaited, so the parlor entries appear after it returns,
        /// and exceptions from the load do not reach the caller.
        /// </summary>
        public override async void Start()
        {
            base.Start();

            await InitializeParlorsList();
        }

  
        private async Task InitializeParlorsList()
        {
            var parlorsListApiResponse = await AppServices.DataService.GetParlorsList();
            
            // On failure nothing is added and the menu stays as it was.
            if (parlorsListApiResponse.SucessWithData)
            {
                // Select is lazy, so the parent items are built only when AddRange enumerates
                // them.
                var items = parlorsListApiResponse.Data.Parlors.Select(parlor => new SecondaryMenuParentItem
                {
                    Title = parlor.Name,
                    Color = "#178B82",
                    IconName = "dashboard",
                    Children = new List<SecondaryMenuChildItem>
                    {
                        new SecondaryMenuChildItem
                        {
                            Title = TextSource["MilkingMenu_Terminal"],
                            IconName = "milking",
                            Color = "#178B82",
                            ViewModelType = ViewModelType.AllMilkingPointsViewModel,
                            Parameters = new InitParams
                            {
                                JsonParams = JsonHelper.SerializeObject(new AllMilkingPointsNavigationParams
                                {
                                    ParlorId = parlor.Id,
                                    ShowChangeStationRinsingAction = parlor.ShowEnableStationRinsingAction.GetValueOrDefault(),
                                    IsStationRinsingEnabled = parlor.IsEnableStationRinsingActionAlreadyApplied.GetValueOrDefault()
                                })
                            }
                        },
                        new SecondaryMenuChildItem
                        {
                            Title = TextSource["MilkingMenu_MilkingEffectiveness"],
                            IconName = "graph_series_bars",
                            Color = "#178B82",
                            ViewModelType = ViewModelType.MilkingEffectivenessViewModel,
                            Parameters = new InitParams
                            {
                                EntityId = parlor.Id
                            },
                            IsLastItem = true
                        }
                    }
                });

                MenuItems.AddRange(items);
            }
        }

      

    }
}
