/*
 * A piece of linked text with its key, target URL, click handler and clicked flag.
 */
using System;

namespace Seldetro.Core.Models.Infra
{
    public class TextLink
    {
        public string Key { get; set; }
        public string Url { get; set; }
        public Action OnClick { get; set; }
		public bool IsClicked { get; set; }
    }
}
