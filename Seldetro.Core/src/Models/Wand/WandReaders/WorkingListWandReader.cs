/*
 * Wand reader for one working list that runs in EID-only mode. A timer started in the constructor
 * keeps reloading the list's animals into a cache. Each tag read is looked up in that cache. A
 * match shows "In List" on the wand and beeps the animal's beep count. A miss shows "Not In List"
 * and builds a manual entry from the search entities, or an Unassigned entry when the tag is
 * unknown. The entry is then raised through OnNewReadItem while the loading callback is toggled
 * around the work.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Seldetro.Core.Enums;
using Seldetro.Core.Helpers;
using Seldetro.Core.Infra;
using Seldetro.Core.Interfaces;
using Seldetro.Core.Models.WorkingList;
using Timer = System.Timers.Timer;

namespace Seldetro.Core.Models.Wand.WandReaders
{
    public class WorkingListWandReader : WandReader
    {
        private readonly Action<bool> _setIsLoading;
        private readonly int _workingListId;
        /// <summary>
        /// Runs from construction until StopFetch, whether or not the wand is connected.
        /// </summary>
        private readonly Timer _fetchDataTimer;

        /// <summary>
        /// The bag is replaced as a whole on each refresh, so a lookup sees either the old list or
        /// the new one.
        /// </summary>
        private ConcurrentBag<WorkingListAnimalData> _animalsData = new ConcurrentBag<WorkingListAnimalData>();

        protected override int ReadMode { get; } = (int)WandReadMode.ReadEidOnly;

        protected override Func<string, Task> OnReadIncoming => Wand_OnReadIncoming;

        public override event NewReadItemDelegate OnNewReadItem;

        public WorkingListWandReader(IAppServices appServices, Action<bool> setIsLoading, int workingListId) : base(appServices)
        {
            _setIsLoading = setIsLoading;
            _workingListId = workingListId;
            _fetchDataTimer = new Timer(AppConsts.Wand.FetchWorkingListInterval);
            _fetchDataTimer.Elapsed += FetchDataTimer_Elapsed;
            _fetchDataTimer.Enabled = true;
        }

        public void StopFetch()
        {
            _fetchDataTimer.Enabled = false;
        }

        public async Task FetchWorkingListResults()
        {
            List<WorkingListAnimalData> animalDatas = await WandActionHelper.GetWorkingListItems(_workingListId);
            // A null result keeps the previously cached animals.
            if (animalDatas != null)
            {
                _animalsData = new ConcurrentBag<WorkingListAnimalData>(animalDatas);
            }
        }

        private async void FetchDataTimer_Elapsed(object sender, global::System.Timers.ElapsedEventArgs e)
        {
            await FetchWorkingListResults();
        }

        private async Task Wand_OnReadIncoming(string eidTagNumber)
        {
            // Without subscribers the read is ignored entirely: no wand display and no loading
            // toggle.
            if (OnNewReadItem == null)
            {
                return;
            }

            _setIsLoading?.Invoke(true);

           
            // Takes the first cached animal whose RFID tag matches exactly.
            var animalData = _animalsData.FirstOrDefault(animal => animal.RfIdTagNumber == eidTagNumber);
            if (animalData == null)
            {
                // find animal
                await WandService.DisplayText("Not In List");

                var searchEntity = await GetSearchEntityByEidTag(eidTagNumber);
                if (searchEntity != null)
                {
                    var animalInfo = await AppServices.DataService.GetAnimalInfo(searchEntity.EntityId);
                    // A non-numeric alias leaves RenrevelTagNumber at 0.
                    int.TryParse(searchEntity.EntityAlias, out var renrevelTagNumber);

                    animalData = new WorkingListAnimalData
                    {
                        AnimalId = searchEntity.EntityId,
                        AnimalName = searchEntity.EntityName.DisplayValue,
                        AppearInReports = new List<WandReportModel>(),
                        RfIdTagNumber = eidTagNumber,
                        RenrevelTagNumber = renrevelTagNumber,
                        ManualData = true
                    };

                    // Group and status are filled only when animal info comes back, and a null
                    // status becomes the enum default.
                    if (animalInfo?.Data != null)
                    {
                        animalData.GroupName = animalInfo.Data.GroupName;
                        animalData.Status = animalInfo.Data.Status.GetValueOrDefault();
                    }
                }
                else
                {
                    // An unknown tag yields an entry with no animal id or tag number, flagged
                    // Unassigned and manual.
                    animalData = new WorkingListAnimalData()
                    {
                        Unassigned = true,
                        ManualData = true
                    };
                }
            }
            else
            {
                await WandService.DisplayText("In List");
                // Waits half a second after showing "In List", then beeps as many times as the
                // animal's NumberOfBeeps.
                await Task.Delay(500);
                await WandService.BeepAsync(400, 200, animalData.NumberOfBeeps, true);
            }

            // Checked again because subscribers may have changed during the awaits above.
            if (OnNewReadItem != null)
            {
                await OnNewReadItem.Invoke(animalData);
            }

            _setIsLoading?.Invoke(false);
        }
    }
}
