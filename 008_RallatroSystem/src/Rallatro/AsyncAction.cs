/*
 * Asynchronous operation with no result value; EndAction waits for completion and rethrows any
 * failure.
 */
using System.ComponentModel;

namespace Rallatro
{
   public class AsyncAction : AsyncOperation
   {
      internal AsyncAction (AsyncOperationCallback callback, object userState, ISynchronizeInvoke synchronizeInvoke)
         : base (callback, userState, synchronizeInvoke)
      {
      }

      public void EndAction ()
      {
         GetResult ();
      }
   }
}
