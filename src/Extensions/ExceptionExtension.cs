using System;
using System.Threading.Tasks;

namespace Brarovo.Front.Api.ElavonPaymentPlugin.Extensions;

/// <summary>
/// Moves faults from background tasks onto the main synchronization context and logs them there, so
/// they are not lost unobserved on a worker thread.
/// </summary>
internal static class ExceptionExtension
{
    /// <summary>
    /// Hands the exception of the given task to the main synchronization context, which logs it.
    /// </summary>
    /// <param name="task">The task whose exception is logged.</param>
    /// <remarks>
    /// This method is used to hand the exception of a task to the main synchronization context.
    /// It posts a delegate to the main synchronization context to log the base exception of the task.
    /// </remarks>
    internal static void RethrowExceptionToMainThread(this Task task)
    {
        // The continuation runs only when the task faults; completed or cancelled tasks are
        // ignored.
        task.ContinueWith(failedTask =>
            {
                RethrowExceptionToMainThread(failedTask.Exception);
            },
            TaskContinuationOptions.OnlyOnFaulted);
    }

    /// <summary>
    /// Logs the base exception of an AggregateException, preserving the stack trace, on the main synchronization context.
    /// </summary>
    /// <param name="aggregateException">The AggregateException containing the exception to be logged.</param>
    private static void RethrowExceptionToMainThread(AggregateException aggregateException)
    {
        // Guards against a continuation that runs without an aggregate exception.
        if (aggregateException == null)
        {
            return;
        }

        // GetBaseException unwraps nested aggregates to the innermost cause, which keeps its
        // original stack trace for the log.
        // The base context runs the posted delegate on a thread-pool thread, where a throw would end
        // the process, so the exception is logged there instead.
        ElavonPaymentPlugin._mainSynchronizationContext.Post(ex => PluginContext.Log.DebugError((Exception)ex), aggregateException.GetBaseException());
    }
}
