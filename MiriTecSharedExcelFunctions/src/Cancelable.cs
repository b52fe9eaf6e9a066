/*
 * Lets long-running work stop on request: CheckCancelation throws OperationCanceledByUserException
 * once the assigned cancellation token has been canceled.
 */
using System.Threading;
using NavSmartLib.Shared.Exceptions;

namespace MiriTec.Shared.ExcelFunctions;

public abstract class Cancelable
{
    public CancellationToken cancellationToken = CancellationToken.None;

    public void CheckCancelation()
    {
        if (cancellationToken.IsCancellationRequested)
        {
            throw new OperationCanceledByUserException("Operation canceled by user!");
        }
    }
}
