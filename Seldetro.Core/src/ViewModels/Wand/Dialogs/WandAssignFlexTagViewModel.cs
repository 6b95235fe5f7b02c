using Seldetro.Core.Attributes;
using Seldetro.Core.Enums;
using Seldetro.Core.Models.Enums;
using Seldetro.Core.Models.Wand;
using Seldetro.Core.Models.Wand.WandReaders;
using System;
using System.Threading.Tasks;

namespace Seldetro.Core.ViewModels.Wand.Dialogs
{
    /// <summary>
    /// Dialog for pairing a scanned flexible ear tag with an animal picked from the search list;
    /// pairing is sent with TagType.Renrevel.
    /// </summary>
    [Versioning(ViewModelType.WandAssignFlexTagViewModel, "1.0")]
    public class WandAssignFlexTagViewModel : WandAssignTagBaseViewModel
    {
        private string _flexTagNumber;
        public string FlexTagNumber
        {
            get => _flexTagNumber;
            set
            {
                // The base TagNumber is written too, because the base OnAssign pairs and reports
                // using TagNumber, not this property.
                TagNumber = value;
                SetProperty(ref _flexTagNumber, value);
            }
        }

        public WandAssignFlexTagViewModel(string flexTagNumber, WandReader wandReader, Func<WandResultReportItem, bool, Task> addWandResultReportItemAction) : base(wandReader, addWandResultReportItemAction)
        {
            FlexTagNumber = flexTagNumber;
        }

        public async Task InitializeViewModel()
        {
            IsLoading = true;
            try
            {
                Title = TextSource["WandAction_AssignFlex"];
                IconName = "tag_assign";
                ItemColor = "#FFFFFF";
                // TagType.Renrevel makes the base store the number in FlexTagNumber; any type other
                // than RfId takes that branch.
                Initialize(TagType.Renrevel);
                await InitAnimalCompleteSearchModel();
            }
            finally
            {
                IsLoading = false;
            }
        }
    }
}
