/*
 * Removes the animal's current RFID tag. Initialize loads ReplaceTagEventMetadataModel, and
 * SetMetaData keeps that tag in AnimalTag. Save sends it in a RemoveRfIdTagEventModel under the
 * ReplaceTag event type.
 */
using System.Threading.Tasks;
using Seldetro.Core.Attributes;
using Seldetro.Core.Enums;
using Seldetro.Core.Models.Enums;
using Seldetro.Core.Models.Events.MetaData;
using Seldetro.Core.Models.Events.NonLactation.Tags;

namespace Seldetro.Core.ViewModels.EventActions.Tags
{
  [Versioning(ViewModelType.RemoveRfIdTagActionViewModel, "1.0")]
  public class RemoveRfIdTagActionViewModel
    : ActionBaseViewModel
  {
    private TagModel _animalTag;

    public TagModel AnimalTag
    {
      get => _animalTag;
      set => SetProperty(ref _animalTag, value);
    }

    public override async Task Initialize()
    {
      await base.Initialize();
      await GetMetaData<ReplaceTagEventMetadataModel>();
    }

    protected override void SetMetaData<T>(T res)
    {
      // A result of any other type, or null, leaves AnimalTag null.
      var metaData = res as ReplaceTagEventMetadataModel;

      AnimalTag = metaData?.AnimalRfidTag;
    }

    protected override async Task OnSaveCommand()
    {
      // AnimalTag is sent exactly as loaded, including when it is null.
      var mod = new RemoveRfIdTagEventModel
      {
        Type = EventType.ReplaceTag,
        Tag = AnimalTag,
      };

      await SendEventAction(mod);
    }

    public override void OnDestroy()
    {
      base.OnDestroy();
      AnimalTag = null;
    }
  }
}
