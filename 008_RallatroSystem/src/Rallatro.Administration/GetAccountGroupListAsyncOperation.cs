/*
 * Asynchronous operation whose result is an array of AccountGroup objects, retrieved through
 * EndGetList.
 */
using System.ComponentModel;

namespace Rallatro.Administration
{
   public class GetAccountGroupListAsyncOperation : AsyncOperation
   {
      internal GetAccountGroupListAsyncOperation (AsyncOperationCallback callback, object userState, ISynchronizeInvoke synchronizeInvoke)
         : base (callback, userState, synchronizeInvoke)
      {
      }

      public AccountGroup[] EndGetList ()
      {
         // Blocks until completion, may be called only once per operation, and rethrows any stored
         // exception instead of returning.
         return (AccountGroup[])GetResult ();
      }
   }
}
