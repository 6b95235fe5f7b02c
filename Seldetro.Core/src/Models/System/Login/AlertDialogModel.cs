/*
 * Describes an alert dialog's content and look: its type, three colour strings, title text and
 * icon name, one body paragraph, a list of terms, the button actions built from
 * AlertDialogActionModel, and a GIF animation name.
 */
using System.Collections.Generic;
using Seldetro.Core.Enums;
using Seldetro.Core.Models.Enums;
using Newtonsoft.Json;

namespace Seldetro.Core.Models.System.Login
{
    public class AlertDialogModel
    {
        public AlertDialogTypes AlertDialogType { get; set; }
        public string NormalColor { get; set; }
        public string DarkColor { get; set; }
        public string LightColor { get; set; }

        public string TitleText { get; set; }
        public string TitleIconName { get; set; }
        public string BodyTextParagraph { get; set; }
        public List<string> BoldTerms { get; set; }
        public List<AlertDialogActionModel> Actions { get; set; }

        public string GifAnimationName { get; set; }
    }
}
