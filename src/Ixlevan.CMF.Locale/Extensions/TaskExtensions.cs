/*
 * Fire-and-forget helper: a task that is still running or has faulted is awaited in a detached
 * local function that swallows any exception. Failures are observed but never rethrown.
 */
using System.Threading.Tasks;

namespace Ixlevan.CMF.Locale.Extensions
{
    public static class TaskExtensions
    {
        public static void Forget(this Task task)
        {
            if (!task.IsCompleted || task.IsFaulted)
            {
                _ = ForgetAwaited(task);
            }
            
            async Task ForgetAwaited(Task task)
            {
                try
                {
                    await task.ConfigureAwait(false);
                }
                catch
                {
                    // Nothing to do here
                }
            }
        }
    }
}
