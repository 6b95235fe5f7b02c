/*
 * Describes a sire with id, number, name, favorite flag and assigned group ids, which start as an
 * empty list. SeparatorColor and DisplayInfo are excluded from JSON and from SQLite mapping.
 */
using System.Collections.Generic;
using Akavache.Sqlite3.Internal;
using MvvmCross.ViewModels;
using Newtonsoft.Json;

namespace Seldetro.Core.Models.Events.MetaData
{
    public class SireModel : MvxNotifyPropertyChanged
    {
        private string _separatorColor;

        public int Id { get; set; }

        public string Number { get; set; }

        public string Name { get; set; }

        public bool Favorite { get; set; }

        public SireModel()
        {
            AssignedGroups = new List<int>();
        }

        public List<int> AssignedGroups { get; set; }


        [Ignore]
        [JsonIgnore]
        public string SeparatorColor
        {
            get => _separatorColor;
            set
            {
                _separatorColor = value;
                // Notifies bindings of the new color; DisplayInfo raises no such notice when Name
                // or Number change.
                RaisePropertyChanged();
            }
        }

        [Ignore]
        [JsonIgnore]
        public string DisplayInfo
        {
            get
            {
                // Joins with " - " only when both are set, e.g. "A" and "12" give "A - 12".
                // Otherwise a null or empty part drops out, giving "12", "A" or "".
                return string.IsNullOrEmpty(Name) || string.IsNullOrEmpty(Number)
                    ? Name + Number
                    : $"{Name} - {Number}";
            }
        }

    }
}
