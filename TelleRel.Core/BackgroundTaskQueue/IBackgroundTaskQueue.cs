using MediatR;

namespace TelleRel.Core.BackgroundTaskQueue
{
    /// <summary>MediatR requests waiting to be sent by the background service, one at a time.</summary>
    public interface IBackgroundTaskQueue
    {
        int WorkItemsCount { get; }
        ValueTask Enqueue(IRequest workItem);
        ValueTask<IRequest> Dequeue(CancellationToken cancellationToken);
    }
}
