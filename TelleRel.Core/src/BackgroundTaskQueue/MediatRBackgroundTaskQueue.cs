/*
 * Buffers MediatR requests in a bounded in-memory channel. Producers hand work to a background
 * consumer that takes the requests one at a time, and a full queue makes writers wait instead of
 * dropping items.
 */
using MediatR;
using System;
using System.Threading;
using System.Threading.Channels;
using System.Threading.Tasks;

namespace TelleRel.Core.BackgroundTaskQueue
{
    public class MediatRBackgroundTaskQueue : IBackgroundTaskQueue
    {
        private readonly Channel<IRequest> _queue;

        public MediatRBackgroundTaskQueue(int capacity)
        {
            // BoundedChannelOptions rejects a capacity below one; Wait mode leaves Enqueue's task
            // pending until a reader frees a slot.
            var options = new BoundedChannelOptions(capacity)
            {
                FullMode = BoundedChannelFullMode.Wait
            };
            _queue = Channel.CreateBounded<IRequest>(options);
        }

        public int WorkItemsCount
        {
            get
            {
                // -1 means the reader cannot report a count.
                return _queue.Reader.CanCount ? _queue.Reader.Count : -1;
            }
        }

        public ValueTask Enqueue(IRequest workItem)
        {
            if (workItem == null)
            {
                throw new ArgumentNullException(nameof(workItem));
            }

            return _queue.Writer.WriteAsync(workItem);
        }

        public ValueTask<IRequest> Dequeue(CancellationToken cancellationToken)
        {
            return _queue.Reader.ReadAsync(cancellationToken);
        }
    }
}
