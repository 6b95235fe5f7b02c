/*
 * Loads the animal's RENREVEL tag from replace-tag metadata after base initialization and exposes
 * it as a bindable property. On save it sends a removal event carrying that tag under the
 * ReplaceTag event type. Destroying the view model clears the tag.
 */
using System;
using System.Threading.Tasks;
using Seldetro.Core.Attributes;
using Seldetro.Core.Enums;
using Seldetro.Core.Models.Enums;
using Seldetro.Core.Models.Events.MetaData;
using Seldetro.Core.Models.Events.NonLactation.Tags;

namespace Seldetro.Core.ViewModels.EventActions.Tags
{
    [Versioning(ViewModelType.RemoveRenrevelTagActionViewModel, "1.0")]
    public class RemoveRenrevelTagActionViewModel : ActionBaseViewModel
    {
        #region MyRegion

        private TagModel _animalTag;

        public TagModel AnimalTag
        {
            get => _animalTag;
            // SetProperty stores the value and raises change notification for bound views.
            set => SetProperty(ref _animalTag, value);
        }

        #endregion
        
        public override async Task Initialize()
        {
            await base.Initialize();

            // Metadata is fetched as a ReplaceTagEventMetadataModel; the result reaches
            // SetMetaData, which reads the RENREVEL tag from it.
            await GetMetaData<ReplaceTagEventMetadataModel>();
        }

        protected override void SetMetaData<T>(T res)
        {
            var model = res as ReplaceTagEventMetadataModel;

            // A null or non-matching result leaves AnimalTag null through the null-conditional
            // access.
            AnimalTag = model?.AnimalRenrevelTag;
        }

        protected override async Task OnSaveCommand()
        {
            // The tag sent is whatever AnimalTag holds at save time, so it can be null if metadata
            // supplied none.
            var model = new RemoveRenrevelTagEventModel
            {
                Type = EventType.ReplaceTag,
                Tag = AnimalTag
            };

            await SendEventAction(model);
        }

        public override void OnDestroy()
        {
            base.OnDestroy();

            AnimalTag = null;
        }
    }
}
