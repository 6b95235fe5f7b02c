/*
 * Manages graph annotations of one AnnotationModel type. It loads them either from wrapped models
 * or at a given scale with cancellation, adds a coordinate at a date, and clears them.
 */
namespace Seldetro.Core.Interfaces
{
    using System;
    using System.Collections.Generic;
    using System.Threading;
    using System.Threading.Tasks;
    using Seldetro.Core.Models.Chart;
    using Seldetro.Core.ViewModels.Chart;

    public interface IGraphEvents<T>
        where T : AnnotationModel, new()
    {
        Task InitAnnotations(List<AnnotationWrapper<T>> model, bool? events);

        bool? AddAnnotationCoordinate(DateTime date, AnnotationListModel model);

        Task InitAnnotations(float scale, CancellationToken token = new CancellationToken());

        void ClearAnnotations();
    }
}
