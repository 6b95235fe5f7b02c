/*
 * Adds a new sire or edits an existing one, depending on whether the navigation parameter carries
 * JSON for a SireModel. Initialize loads the full sire list from the data service, then in edit
 * mode fills the name and number from the given sire. In add mode save needs both fields filled;
 * in edit mode it needs either one to differ from the loaded sire. Save calls EditSire or
 * AddNewSire, mirrors a successful change into the local list, puts a newly added sire in the
 * cache's temporary object, and closes the screen with a successful result when no error was
 * flagged.
 */
using Seldetro.Core.Attributes;
using Seldetro.Core.Enums;
using Seldetro.Core.Infra;
using Seldetro.Core.Models.Cows;
using Seldetro.Core.Models.Events.MetaData;
using Seldetro.Core.Models.Infra;
using Seldetro.Core.Models.Responses;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace Seldetro.Core.ViewModels.EventActions
{
    [Versioning( ViewModelType.NewSireViewModel, "1.0" )]
    public class NewSireViewModel : ActionBaseViewModel
    {

        public override async Task Initialize()
        {
            try
            {
                await base.Initialize();
                WebResult<CollectionResult<SireModel>> result = await AppServices.DataService.GetAllSireLists();
                // A missing Data or Result falls back to an empty list, so the later lookups and
                // adds still work.
                _sireList = result.Data?.Result ?? new List<SireModel>();
                IsLoading = true;

                string title;
                if ( !string.IsNullOrWhiteSpace(NavigationParameter?.JsonParams ) )
                {
                    _originalSire = JsonConvert.DeserializeObject<SireModel>( NavigationParameter.JsonParams );
                    title = TextSource[ "EventActionView_EditBull" ];
                    // These setters run ValidSaveButton while _isUpdate is still false, so they
                    // use the add-mode rule; the explicit call at the end sets the final state.
                    SireName = _originalSire.Name;
                    SireNumber = _originalSire.Number;
                    _isUpdate = true;
                }
                else
                {
                    title = TextSource[ "EventActionView_AddNewBull" ];
                    _isUpdate = false;
                }
                EventAction = new EventActionModel
                {
                    EventName = title
                };
                StartTime = NavigationParameter?.StringValue;
                // Final check, run once _isUpdate is settled.
                ValidSaveButton();
            }
            catch ( Exception ex )
            {
                AppServices.LogService.HandleException( ex );
            }
            finally
            {
                IsLoading = false;
            }
        }

        #region Properties
        
        public string StartTime
        {
            get
            {
                return _startTime;
            }
            set
            {
                SetProperty(ref _startTime, value);
            }
        }
        public string SireName
        {
            get
            {
                return _sireName;
            }
            set
            {
                SetProperty(ref _sireName, value);
                ValidSaveButton();
            }
        }
        public string SireNumber
        {
            get
            {
                return _sireNumber;
            }
            set
            {
                SetProperty(ref _sireNumber, value);
                ValidSaveButton();
            }
        }
        #endregion Properties
        

        #region Protected Methods
        protected override void ValidSaveButton()
        {
            if ( _isUpdate )
            {
                // Example: for a loaded sire with number 7, save stays off until the name changes
                // or the number stops being 7.
                IsSaveButtonEnabled = _originalSire.Name != SireName || _originalSire.Number != SireNumber;
            }
            else
            {
                // IsNullOrEmpty is used, so values made only of whitespace still count as filled.
                IsSaveButtonEnabled = !string.IsNullOrEmpty( SireName ) && !string.IsNullOrEmpty( SireNumber );
            }
        }
        
        protected override async Task OnSaveCommand()
        {
            try
            {
                IsLoading = true;
                if ( _isUpdate )
                {
                    // The loaded sire is changed before the call, so it holds the new values even
                    // if the edit fails.
                    _originalSire.Name = _sireName;
                    _originalSire.Number = _sireNumber;
                    var res = await AppServices.DataService.EditSire( _originalSire );
                    HandleResponse( res );
                    // The matching local list entry is updated by Id, and only when the response
                    // raised no error.
                    SireModel entry = _sireList.FirstOrDefault( s => s.Id == _originalSire.Id );
                    if ( !HasError && entry != null )
                    {
                        entry.Name = _sireName;
                        entry.Number = _sireNumber;
                    }

                }
                else
                {
                    var sire = new SireModel() { Number = SireNumber, Name = SireName};
                    var res = await AppServices.DataService.AddNewSire( sire );
                    HandleResponse( res );
                    // Besides the error flag, the add path needs returned data before it lists and
                    // caches the new sire.
                    if ( !res.HasError && res.HasData )
                    {
                        _sireList.Add( res.Data );
                        AppServices.CacheService.GetTempObject = res.Data;
                    }
                }
            }
            catch ( Exception ex )
            {
                // A thrown exception sets the error flag, which keeps the screen open in the
                // finally block.
                HasError = true;
                AppServices.LogService.HandleException( ex );
            }
            finally
            {
                IsLoading = false;
                // Closing runs in finally, so only a save that ends with no error flag closes the
                // screen.
                if ( !HasError )
                {
                    AppServices.ApplicationProvider.HideKeyBoard();
                    await AppServices.NavigationService.CloseViewModel( this, ActionResult.Successful );
                }
            }
        }

        /// <summary>
        /// HasError is cleared first, so an earlier failure does not block a retry, and a null
        /// response counts as success. Any error is shown as the same-name message, whatever its
        /// cause.
        /// </summary>
        private void HandleResponse( WebResult<SireModel> res )
        {
            HasError = false;
            if ( res == null || !res.HasError ) return;
            HasError = true;
            ErrorMessage = TextSource[ "Event_Error_BullWithSameNameExists" ];
        }

        protected override void RaiseRefreshMessage()
        { }
        protected override void SetMetaData<T>( T res )
        { }
        #endregion Protected Methods

        #region Data members
        /// <summary>
        /// True only when Initialize received a sire to edit; it selects the validation rule and
        /// the save path.
        /// </summary>
        private bool _isUpdate;
        private SireModel _originalSire;
        private List<SireModel> _sireList;
        private string _startTime;
        private string _sireName;
        private string _sireNumber;
        #endregion Data members
    }
}
