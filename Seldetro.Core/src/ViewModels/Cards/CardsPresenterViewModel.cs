/*
 * Hosts one entity card and lets the user move through a list of entities while keeping the same
 * card instance. Initialize reads the navigation arguments and copies the entity list. It finds
 * the starting position, builds a group or cow card based on the report key type, and creates that
 * card for the requested entity. SetCardVm then changes only the card's EntityId and reloads its
 * current tab. While the view is shown, orientation messages from the messenger are passed to the
 * card through the Orientation property.
 */
using Seldetro.Core.Attributes;
using Seldetro.Core.Enums;
using Seldetro.Core.Infra.ExtensionMethods;
using Seldetro.Core.Messages;
using Seldetro.Core.Models.Infra;
using Seldetro.Core.Models.NavigationsArgs;
using Seldetro.Core.Models.Reports.Enums;
using Seldetro.Core.ViewModels.Cards.CowCard;
using Seldetro.Core.ViewModels.Cards.GroupCard;
using MvvmCross.Plugin.Messenger;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace Seldetro.Core.ViewModels.Cards
{
    [Versioning(ViewModelType.CardsPresenterViewModel)]
    public class CardsPresenterViewModel : BaseViewModel<CardPresnterArgs>
    {
        /// <summary>
        /// Stored by Initialize and read again by SendGoogleAnalytic to label navigation events.
        /// </summary>
        private ReportKeyType _reportKeyType;
        /// <summary>
        /// Set each time the view is shown and cleared when it is left, so only one orientation
        /// subscription is live at a time.
        /// </summary>
        private MvxSubscriptionToken _localSetupToken;

        private IBaseEntityCardViewModel _cardVm;
        public IBaseEntityCardViewModel CardVm
        {
            get => _cardVm;
            set
            {
                _cardVm = value;
                RaisePropertyChanged(nameof(CardVm));
            }
        }

        public int CurrentIndex { get; private set; }
        public List<NavigationAnimalModel> NavAnimals { get; private set; }

        private CoreOrientation _orientation;
        public CoreOrientation Orientation
        {
            get => _orientation;
            set
            {
                SetProperty(ref _orientation, value);
                // The new orientation is also pushed to the card, once one exists.
                if (_cardVm != null) _cardVm.Orientation = value;
            }
        }

        public override async Task Initialize()
        {
            try
            {
                if (NavigationParameter == null) return;
                _reportKeyType = NavigationParameter.KeyType;
                // The presenter keeps its own copy of the entity list from the arguments.
                NavAnimals = new List<NavigationAnimalModel>(NavigationParameter.Entitys);
                NavigationAnimalModel currAnimalData =
                    NavAnimals.FirstOrDefault(n => n.EntityId == NavigationParameter.EntityId);
                // If the requested entity is not in the list, IndexOf(null) gives -1 and no card
                // is built. For example, with entity ids [5, 8, 12] and EntityId 8, CurrentIndex
                // becomes 1.
                CurrentIndex = NavAnimals.IndexOf(currAnimalData);
                if (currAnimalData != null)
                {
                    // Only Group and Cow get a card. Any other key type is logged, and CardVm is
                    // left unset.
                    switch (_reportKeyType)
                    {
                        case ReportKeyType.Group:
                            CardVm = new GroupCardViewModel{FromPresenter = true};
                            break;
                        case ReportKeyType.Cow:
                            CardVm = new CowCardViewModel{FromPresenter = true};
                            break;
                        default:
                            AppServices.LogService.LogInfoAndBreak(
                                $"Missing Report Key Type {_reportKeyType} , For Initialize Card");
                            break;
                    }
                }

                // The card is created for the requested EntityId and NavigationParams.
                // ConfigureAwait(false) means the rest may run off the UI thread.
                if (CardVm != null)
                    await CardVm.CreateEntityCard(NavigationParameter.EntityId, NavigationParameter.NavigationParams)
                        .ConfigureAwait(false);
            }
            catch (Exception e)
            {
                // Failures are logged and not rethrown, so the presenter stays with whatever state
                // it had reached.
                AppServices.LogService.LogInfoAndBreak(e.ToString());
            }
        }

        private void SendGoogleAnalytic()
        {
            // Group and Cow each send one navigation event tagged with the card's finishing flag.
            // Any other key type is only logged.
            switch (_reportKeyType)
            {
                case ReportKeyType.Group:
                    AppServices.AnalyticBizModelProvider.TrackEvent("navigate_between_entities", "group", CardVm.IsFinishingEntity);
                    return;
                case ReportKeyType.Cow:
                    AppServices.AnalyticBizModelProvider.TrackEvent("navigate_between_entities", "cow", CardVm.IsFinishingEntity);
                    return;
            }

            AppServices.LogService.LogInfoAndBreak("Missing ReportKeyType to Send Google Analytic information");
        }

        public async Task SetCardVm(int index)
        {
            try
            {
                // A negative index is ignored. The analytics event and the reload below run only
                // past this check.
                if (index < 0 || index > NavAnimals?.Count)
                    return;
                CurrentIndex = index;
                // The event is sent before the entity is checked, so it is recorded even when the
                // card is not reloaded.
                SendGoogleAnalytic();

                var entity = NavAnimals.GetItemInIndex(CurrentIndex);
                // An entity id of 0 is treated as no entity, and the card keeps its current
                // entity.
                if (_cardVm == null || entity == null || entity.EntityId == 0)
                    return;

                // The same card instance is kept. Only its EntityId changes, and then its selected
                // tab is reloaded for that entity.
                _cardVm.EntityId = entity.EntityId;
                await CardVm.InitCurrentTab();
            }
            catch (Exception e)
            {
                AppServices.LogService.HandleException(e);
            }
        }

        public override void OnNavigateFrom()
        {
            base.OnNavigateFrom();
            UnsubscribeOrientationChanged();
        }

        public override void OnNavigateTo()
        {
            base.OnNavigateTo();
            SubscribeOrientationChanged();
        }

        private void SubscribeOrientationChanged()
        {
            _localSetupToken = AppServices.MvxMessenger.SubscribeOnMainThread<OrientationChangedMessage>(OnOrientationChanged);
        }

        private void OnOrientationChanged(OrientationChangedMessage o)
        {
            Orientation = o.Orientation;
        }
        
         private void UnsubscribeOrientationChanged()
        {
            // The token is cleared after unsubscribing, so the next OnNavigateTo starts a fresh
            // subscription.
            AppServices.MvxMessenger.Unsubscribe<OrientationChangedMessage>(_localSetupToken);
            _localSetupToken = null;
        }
        
    }
}
