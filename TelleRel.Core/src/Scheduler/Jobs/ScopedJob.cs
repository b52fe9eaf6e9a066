/*
 * Wraps a job created inside a DI scope; execution passes straight to the inner job. Disposing the
 * wrapper ends the scope and then disposes the inner job, if it is disposable.
 */
using Microsoft.Extensions.DependencyInjection;
using Quartz;
using System;
using System.Threading.Tasks;

namespace TelleRel.Core.Scheduler.Jobs
{
  internal class ScopedJob : IJob, IDisposable
  {
    private readonly IServiceScope _scope;
    private readonly IJob _innerJob;

    public ScopedJob(IServiceScope scope, IJob innerJob)
    {
      _scope = scope;
      _innerJob = innerJob;
    }
    
    public void Dispose()
    {
      _scope.Dispose();
      (_innerJob as IDisposable)?.Dispose();
    }

    public Task Execute(IJobExecutionContext context)
    {
      return _innerJob.Execute(context);
    }
  }
}
