/*
 * Sets up the tag-assign dialog for an electronic ID tag. The constructor routes the scanned
 * number through EidTagNumber, whose setter also copies it into the base TagNumber used when
 * pairing. InitializeViewModel then sets the dialog texts, selects TagType.RfId and loads the
 * animal list, keeping IsLoading true until that finishes or throws.
 */
using Seldetro.Core.Attributes;
using Seldetro.Core.Enums;
using Seldetro.Core.Models.Enums;
using Seldetro.Core.Models.Wand;
using Seldetro.Core.Models.Wand.WandReaders;
using System;
using System.Threading.Tasks;

namespace Seldetro.Core.ViewModels.Wand.Dialogs
{
    [Versioning(ViewModelType.WandAssignEidTagViewModel, "1.0")]
    public class WandAssignEidTagViewModel : WandAssignTagBaseViewModel
    {
        private string _eidTagNumber;
        public string EidTagNumber
        {
            get => _eidTagNumber;
            set
            {
                // TagNumber is written on every set, so the number the base pairs is always the
                // last one given here.
                TagNumber = value;
                SetProperty(ref _eidTagNumber, value);
            }
        }

        public WandAssignEidTagViewModel(string eidTagNumber, WandReader wandReader, Func<WandResultReportItem, bool, Task> addWandResultReportItemAction) : base(wandReader, addWandResultReportItemAction)
        {
            EidTagNumber = eidTagNumber;
        }

        public async Task InitializeViewModel()
        {
            IsLoading = true;
            try
            {
                Title = TextSource["WandAction_AssignEid"];
                IconName = "tag_assign";
                ItemColor = "#FFFFFF";
                Initialize(TagType.RfId);
                await InitAnimalCompleteSearchModel();
            }
            finally
            {
                IsLoading = false;
            }
        }
    }
}
