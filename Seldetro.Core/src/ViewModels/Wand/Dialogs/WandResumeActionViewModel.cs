/*
 * Holds two callbacks for a dialog that offers either to begin a new wand action or to resume the
 * previous one; the class stores both but calls neither.
 */
using Seldetro.Core.Attributes;
using Seldetro.Core.Enums;
using Seldetro.Core.Interfaces;
using Seldetro.Core.Models.Infra;
using System;
using System.Threading.Tasks;

namespace Seldetro.Core.ViewModels.Wand.Dialogs
{
    [Versioning(ViewModelType.WandResumeActionViewModel, "1.0")]
    public class WandResumeActionViewModel : BaseViewModel<InitParams>, IDialogViewModel
    {
        public readonly Func<Task> BeginNewAction;
        public readonly Func<Task> ResumeAction;

        public WandResumeActionViewModel(Func<Task> beginNewAction, Func<Task> resumeAction)
        {
            BeginNewAction = beginNewAction;
            ResumeAction = resumeAction;
        }
    }
}
