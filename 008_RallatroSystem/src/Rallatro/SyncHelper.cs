using System;
using System.Threading.Tasks;

namespace Rallatro
{
    /// <summary>
    /// Contains helper methods for sync-over-async. 
    /// </summary>
    internal static class SyncHelper
    {
        /// <summary>
        /// Waits for the task to complete and unwraps any exceptions (use with await).
        /// This does not take TaskScheduler into account!
        /// </summary>
        /// <typeparam name="TResult">Task return type.</typeparam>
        /// <param name="task">Task instance.</param>
        /// <returns>Generic task result</returns>
        internal static TResult RunSyncronous<TResult>(this Task<TResult> task)
        {
            try
            {
                // Result blocks the caller. On a thread with a single-threaded synchronization
                // context, a task that needs to resume there can deadlock.
                return task.Result;
            }
            catch (AggregateException ex)
            {
                // Only the first inner exception is rethrown, so callers catch the original
                // exception type instead of AggregateException. Any further inner exceptions are
                // dropped.
                if (ex.InnerException != null)
                    throw ex.InnerException;

                // With no inner exception, the aggregate itself propagates.
                throw;
            }
        }

        /// <summary>
        /// Waits for the task to complete and unwraps any exceptions (use with await).
        /// This does not take TaskScheduler into account!
        /// </summary>
        /// <param name="task">Task instance.</param>
        internal static void RunSync<TResult>(this Task task)
        {
            try
            {
                task.Wait();
            }
            catch (AggregateException ex)
            {
                if (ex.InnerException != null)
                    throw ex.InnerException;

                throw;
            }
        }

        /// <summary>
        /// For delegates that throw AggregateException synchronously, for example by reading a
        /// task's Result.
        /// </summary>
        internal static TResult UnwrapAggregate<TResult>(Func<TResult> method)
        {
            try
            {
                return method();
            }
            catch (AggregateException ex)
            {
                if (ex.InnerException != null)
                    throw ex.InnerException;

                throw;
            }
        }

        internal static void UnwrapAggregate(Action method)
        {
            try
            {
                method();
            }
            catch (AggregateException ex)
            {
                if (ex.InnerException != null)
                    throw ex.InnerException;

                throw;
            }
        }
    }
}
