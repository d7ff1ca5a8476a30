/*
 * Asynchronous connect to a server that wraps a CreateUserSessionAsyncOperation. EndConnect
 * returns nothing and only surfaces the stored outcome through GetResult, and cancellation is
 * forwarded to the wrapped session operation.
 */
using System;
using System.ComponentModel;
using Rallatro.Networking;

namespace Rallatro
{
    /// <summary>
    /// Result of ConnectServerAsync method.
    /// </summary>
    public class ConnectServerAsyncOperation: AsyncOperation
    {
        internal CreateUserSessionAsyncOperation CreateSessionAsyncOperation
        {
            get;
            set;
        }

        internal ConnectServerAsyncOperation(AsyncOperationCallback callback, object userState, ISynchronizeInvoke synchronizeInvoke) :
            base(callback, userState, synchronizeInvoke)
        {
        }

        /// <summary>
        /// Throws exception if connection fails.
        /// </summary>
        public void EndConnect()
        {
            GetResult();
        }

        /// <summary>
        /// Always returns true.
        /// </summary>
        public override bool SupportsCancellation
        {
            get
            {
                return true;
            }
        }

        /// <summary>
        /// CreateSessionAsyncOperation must be assigned before a cancel reaches here. Otherwise
        /// ArgumentNullException is thrown and IsCanceled stays unchanged.
        /// </summary>
        protected internal override void CancelCore()
        {
            if (this.CreateSessionAsyncOperation == null)
            {
                throw new ArgumentNullException("this.CreateSessionAsyncOperation");
            }
            IsCanceled = true;
            this.CreateSessionAsyncOperation.Cancel();
        }
    }
}
