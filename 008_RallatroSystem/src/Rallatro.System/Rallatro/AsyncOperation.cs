/*
 * Typed AsyncOperation whose EndOperation casts the base GetResult value to TReturn, so a result
 * of another type throws InvalidCastException.
 */
using System.ComponentModel;

namespace Rallatro
{
    public class AsyncOperation<TReturn>: AsyncOperation
    {
        internal AsyncOperation(AsyncOperationCallback callback, object userState, ISynchronizeInvoke synchronizeInvoke) :
            base(callback, userState, synchronizeInvoke)
        {
        }

        public TReturn EndOperation()
        {
            return (TReturn)GetResult();
        }
    }
}
