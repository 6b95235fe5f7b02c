/*
 * Immutable description of one action offered for a milking point entrance ID: its action type,
 * display name, icon name and the synchronous command to run, all fixed by the constructor.
 */
using Seldetro.Core.Attributes;
using Seldetro.Core.Enums;
using MvvmCross.Commands;

namespace Seldetro.Core.ViewModels.Terminal.MilkingPoint
{
    [Versioning(ViewModelType.MilkingEntranceIdActionViewModel, "1.0")]
    public class MilkingEntranceIdActionViewModel
    {
        public MilkingEntranceIdActionViewModel(MilkingPointActionType actionType, string name, string icon,
            IMvxCommand command)
        {
            ActionType = actionType;
            Name = name;
            Icon = icon;
            Command = command;
        }

        public MilkingPointActionType ActionType { get; }

        public string Name { get; }

        public string Icon { get; }

        public IMvxCommand Command { get; }
    }
}
