/*
 * Holds a task date and a minimum date, both nullable DateTime, so either may be unset.
 */
using System;
using Seldetro.Core.Enums;
using Seldetro.Core.Models.Infra;
using Seldetro.Core.Models.SortingGate;
using Seldetro.Core.ViewModels.SortingGate.SortingTask.Shared;
using MvvmCross.ViewModels;

namespace Seldetro.Core.ViewModels.SortingGate.SortingTask.Shared
{
    public interface ISortingTaskDateViewModel
    {
        DateTime? MinDate { get; set; }

        DateTime? TaskDate { get; set; }
    }
}
