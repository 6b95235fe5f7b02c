/*
 * Groups detail rows under one Category, implementing IGroupable with Category and
 * PropertyWrapperBase as its type arguments.
 */
using System.Collections.Generic;
using Seldetro.Core.Enums;
using Seldetro.Core.Models.Infra.Interface;
using Seldetro.Core.ViewModels.Properties;

namespace Seldetro.Core.Models.Details
{
    public class DetailWrapper : IGroupable<Category, PropertyWrapperBase>
    {
        public Category Category { get; set; }
        public List<PropertyWrapperBase> Rows { get; set; }
    }
}
