/*
 * Keeps a scanning dialog open until a timeout. The constructor starts a timer whose interval is
 * AppConsts.Wand.WandScanningTimeout, and when the timer fires, the timeout callback runs once.
 * CloseDialog stops the timer, unhooks its handler and raises OnCloseDialog.
 */
using Seldetro.Core.Attributes;
using Seldetro.Core.Enums;
using Seldetro.Core.Infra;
using Seldetro.Core.Interfaces;
using Seldetro.Core.Models.Infra;
using System;
using System.Threading.Tasks;
using System.Timers;

namespace Seldetro.Core.ViewModels.Wand.Dialogs
{
    [Versioning(ViewModelType.WandScanningViewModel, "1.0")]
    public class WandScanningViewModel : BaseViewModel<InitParams>, IDialogViewModel
    {
        public delegate void CloseDialogDelegate();

        public event CloseDialogDelegate OnCloseDialog;

        private readonly Func<Task> _timeoutAction;
        private readonly Timer _timeoutTimer;


        public WandScanningViewModel(Func<Task> timeoutAction)
        {
            _timeoutAction = timeoutAction;
            _timeoutTimer = new Timer(AppConsts.Wand.WandScanningTimeout);
            _timeoutTimer.Elapsed += _timeoutTimer_Elapsed;
            _timeoutTimer.Enabled = true;
        }

        private async void _timeoutTimer_Elapsed(object sender, ElapsedEventArgs e)
        {
            // The timer repeats by default, so it is disabled first to run the callback only once;
            // this handler runs on a thread-pool thread, not the UI thread.
            _timeoutTimer.Enabled = false;
            if (_timeoutAction != null)
            {
                await _timeoutAction();
            }
        }

        public void CloseDialog()
        {
            _timeoutTimer.Enabled = false;
            _timeoutTimer.Elapsed -= _timeoutTimer_Elapsed;

            OnCloseDialog?.Invoke();
        }
    }
}
