/*
 * Pairs a button title and theme with the Action to run for an alert dialog.
 */
using System;
using Seldetro.Core.Enums;

namespace Seldetro.Core.Models.System.Login
{
    public class AlertDialogActionModel
    {
        public Action Action { get; set; }
        public string Title { get; set; }
        public AlertDialogButtonTheme ButtonTheme { get; set; }
    }
}
