/*
 * Pairs a category of type C with a list of T rows.
 */
using System.Collections.Generic;

namespace Seldetro.Core.Models.Infra.Interface
{
    public interface IGroupable<C,T>
    {
        C Category { get; set; }
        List<T> Rows { get; set; }
    }
}
