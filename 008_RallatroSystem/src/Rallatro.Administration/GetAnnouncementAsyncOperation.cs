/*
 * Asynchronous operation that keeps the requested AnnouncementInfoFlags and yields a single
 * Announcement.
 */
using System;
using System.ComponentModel;

namespace Rallatro.Administration
{
   public class GetAnnouncementAsyncOperation : AsyncOperation
   {
      /// <summary>
      /// Visible only inside the assembly and set once by the constructor.
      /// </summary>
      internal AnnouncementInfoFlags Flags { get; private set; }

      internal GetAnnouncementAsyncOperation (AnnouncementInfoFlags flags, AsyncOperationCallback callback, object userState, ISynchronizeInvoke synchronizeInvoke)
         : base (callback, userState, synchronizeInvoke)
      {
         this.Flags = flags;
      }

      public Announcement EndGet ()
      {
         // Blocks until completion and rethrows a stored failure; a null result comes back as
         // null.
         return (Announcement)GetResult ();
      }
   }
}
