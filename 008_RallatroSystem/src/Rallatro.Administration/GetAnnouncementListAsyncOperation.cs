/*
 * Asynchronous operation whose result is an array of Announcement objects.
 */
using System.ComponentModel;

namespace Rallatro.Administration
{
   public class GetAnnouncementListAsyncOperation : AsyncOperation
   {
      internal GetAnnouncementListAsyncOperation (AsyncOperationCallback callback, object userState, ISynchronizeInvoke synchronizeInvoke)
         : base (callback, userState, synchronizeInvoke)
      {
      }

      public Announcement[] EndGetList ()
      {
         // Waits for completion, may run only once, and rethrows any stored exception.
         return (Announcement[])GetResult ();
      }
   }
}
