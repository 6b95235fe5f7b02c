/*
 * Static holder for the currently selected wand Bluetooth device, stored in the cache under
 * "LastWandDevice". InitializeHelper must run first, because it resolves the IWandService that
 * GetWands and SetCurrent(string) depend on. It restores the cached device or, when there is none,
 * picks the first paired device and caches it. GetWandType classifies a device from the prefix of
 * its name.
 */
using System.Linq;
using System.Threading.Tasks;
using MvvmCross;
using Seldetro.Core.Enums;
using Seldetro.Core.Infra;
using Seldetro.Core.Interfaces;
using Seldetro.Core.Models.Wand;

namespace Seldetro.Core.Helpers
{
    public static class WandDeviceHelper
    {
        private static IWandService _wandService;
        public static BluetoothDeviceModel CurrentWandDevice { get; private set; }
        
        public static async Task InitializeHelper()
        {
            // Resolved only once; later calls reuse the service but still reload the device from
            // the cache.
            if(_wandService==null)
                _wandService = Mvx.IoCProvider.Resolve<IWandService>();
            
            CurrentWandDevice =await CacheHelper.GetObject<BluetoothDeviceModel>("LastWandDevice");
            if (CurrentWandDevice == null)
            {
                // Item1 is the paired list; a null list or an empty list leaves CurrentWandDevice
                // null, and nothing is cached.
                CurrentWandDevice =
                    (await GetWands())
                    .Item1?
                    .FirstOrDefault();
                
                if (CurrentWandDevice != null)
                {
                    await SetCurrent(CurrentWandDevice);
                }
            }
        }
        
        public static async Task<(System.Collections.Generic.List<BluetoothDeviceModel> paired, BluetoothError response)> GetWands()
        {
            return await _wandService.GetPairedListAsync();
        }
        
        public static async Task SetCurrent(string address)
        {
            // Queries the paired list on every call; an address with no match sets
            // CurrentWandDevice to null and caches that.
            var wand =
                (await _wandService.GetPairedListAsync())
                .Item1? 
                .FirstOrDefault(device => device.Address == address);
            await SetCurrent(wand);
        }
        
        public static async Task SetCurrent(BluetoothDeviceModel bluetoothDevice)
        {
            CurrentWandDevice = bluetoothDevice;
            // Uses the same key that InitializeHelper reads, under CacheType.UserAccount.
            await CacheHelper.InsertObject("LastWandDevice", CurrentWandDevice, CacheType.UserAccount);
        }

        public static bool IsWandByName(string name)
        {
            return GetWandType(name) != WandType.Unknown;
        }

        /// <summary>
        /// ValbelioStartingNames is checked first and maps to Allflex, then AgridentStartingNames
        /// maps to Agrident; any other name gives Unknown, which makes IsWandByName false.
        /// </summary>
        public static WandType GetWandType(string wandName)
        {
            if (RegexHelper.StartWith(wandName,AppConsts.Wand.ValbelioStartingNames))
            {
                return WandType.Allflex;
            }
            if (RegexHelper.StartWith(wandName,AppConsts.Wand.AgridentStartingNames))
            {
                return WandType.Agrident;
            }
            return WandType.Unknown;
        }
    }
}
