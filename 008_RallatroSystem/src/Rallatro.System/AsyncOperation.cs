/*
 * Base class for a one-shot asynchronous operation. A worker finishes it with SetCompleted, or
 * with SetCancelled after a cancel. Completion stores the result or exception, signals a
 * manual-reset event and fires the callback, marshalled through ISynchronizeInvoke when one is
 * given. A derived class exposes a typed End method that calls GetResult; it waits on the event,
 * may run only once, and rethrows a stored exception. Cancellation is opt-in: a subclass overrides
 * SupportsCancellation and CancelCore.
 */
using System;
using System.ComponentModel;
using System.Threading;

namespace Rallatro
{
   public class AsyncOperation
   {
      private Exception exception;
      private object result;
      private ISynchronizeInvoke synchronizeInvoke;
      private AsyncOperationCallback callback;
      private bool getResultCalled;
      /// <summary>
      /// Manual-reset, so once set it stays signalled for every waiter; GetResult disposes it and
      /// sets it to null.
      /// </summary>
      private ManualResetEvent waitEvent = new ManualResetEvent (false);
      /// <summary>
      /// Guards the IsCompleted check-and-set, so only the first SetCompleted call stores its
      /// outcome.
      /// </summary>
      private object syncObjectIsCompleted = new object ();
      /// <summary>
      /// Guards the once-only flag checked by GetResult.
      /// </summary>
      private object syncObjectEnd = new object ();

      public object UserState { get; private set; }

      public bool IsCompleted { get; private set; }

      public bool IsCanceled { get; protected set; }

      public WaitHandle AsyncWaitHandle
      {
         get { return waitEvent; }
      }

      public virtual bool SupportsCancellation
      {
         get { return false; }
      }

      protected internal AsyncOperation (AsyncOperationCallback callback, object userState, ISynchronizeInvoke synchronizeInvoke)
      {
         this.callback = callback;
         this.UserState = userState;
         this.synchronizeInvoke = synchronizeInvoke;
      }

      public void Cancel ()
      {
         // Throws whatever the state when the subclass has not opted in to cancellation.
         if (!SupportsCancellation)
         {
            throw new NotSupportedException ("Отмена не поддерживается.");
         }

         // Repeated or late calls are ignored without error.
         if (!IsCanceled && !IsCompleted)
         {
            CancelCore ();
         }
      }

      internal void SetCancelled ()
      {
         // IsCanceled must already be true; the completion then carries an
         // OperationCanceledException that GetResult rethrows.
         if (!IsCanceled)
         {
            throw new InvalidOperationException ("Операция не была отменена.");
         }

         Exception exception = new OperationCanceledException ();

         SetCompleted (exception, null);
      }

      internal void SetCompleted (Exception exception, object result)
      {
         lock (syncObjectIsCompleted)
         {
            // Later completions are dropped, so the first result or exception wins.
            if (IsCompleted)
            {
               return;
            }

            this.exception = exception;
            this.result = result;

            IsCompleted = true;
         }

         // Signalled after the lock is released, once the outcome fields are written.
         waitEvent.Set ();

         InvokeCallback ();

         // The reference is cleared after the single invocation, so the delegate is not held.
         callback = null;
      }

      private void InvokeCallback ()
      {
         AsyncOperationCallback callback = this.callback;

         if (callback != null)
         {
            if (synchronizeInvoke != null)
            {
               try
               {
                  // Queued on the target without waiting; an InvalidOperationException from
                  // BeginInvoke is swallowed, and the callback then never runs.
                  synchronizeInvoke.BeginInvoke (callback, new object[] { this });
               }
               catch (InvalidOperationException)
               {
               }
            }
            else
            {
               // With no synchronizer, the callback runs synchronously on the thread that called
               // SetCompleted.
               callback (this);
            }
         }
      }

      protected object GetResult ()
      {
         lock (syncObjectEnd)
         {
            // A second call throws, because the wait handle below has already been disposed.
            if (getResultCalled)
            {
               throw new InvalidOperationException ("Метод GetResult может быть вызван только один раз для каждой асинхронной операции.");
            }

            getResultCalled = true;
         }

         waitEvent.WaitOne ();

         // From here on, AsyncWaitHandle returns null.
         waitEvent.Dispose ();
         waitEvent = null;

         if (exception != null)
         {
            if (!exception.Data.Contains ("OriginalStackTrace"))
            {
               // Сохраняем этот стек вызовов в свойстве данных, чтобы можно было
               // отобразить его в случае необработанного исключения.

               exception.Data["OriginalStackTrace"] = exception.StackTrace;
            }

            throw exception;
         }

         return result;
      }

      private void WaitForCompletion ()
      {
         lock (syncObjectIsCompleted)
         {
            if (IsCompleted)
            {
               return;
            }
         }

         waitEvent.WaitOne ();
      }

      internal void Cleanup ()
      {
         // Releases the callback and disposes the event without completing the operation.
         callback = null;
         if (waitEvent != null)
            waitEvent.Dispose ();
      }

      /// <summary>
      /// Does nothing by default; a cancellable subclass overrides it together with
      /// SupportsCancellation.
      /// </summary>
      protected internal virtual void CancelCore ()
      {
      }
   }
}
