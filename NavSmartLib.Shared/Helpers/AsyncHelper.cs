using System;
using System.Threading.Tasks;

namespace NavSmartLib.Shared.Helpers
{
    /// <summary>
    /// Runs an asynchronous call to its end from synchronous code (worksheet functions, form handlers).
    /// </summary>
    public static class AsyncHelper
    {
        public static T RunSync<T>(Func<Task<T>> func)
        {
            return Task.Run(func).GetAwaiter().GetResult();
        }
    }
}
