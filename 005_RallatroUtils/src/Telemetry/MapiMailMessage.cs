/*
 * Composes a mail in the user's mail program through Simple MAPI: callers fill Recipients and
 * Files, then ShowDialog opens the new-message window and waits. ShowDialog runs Send on a
 * separate STA thread, joins it, and rethrows any exception on the calling thread. Send marshals
 * recipients and attachments into unmanaged arrays of MAPI structures and calls MAPISendMail with
 * logon UI and dialog flags. It frees every block it allocated in a finally block. Closing the
 * window without sending counts as success.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Runtime.InteropServices;
using System.Threading;

namespace Rallatro.Common
{
    /// <summary>
    /// Письмо, открываемое в почтовой программе пользователя через Simple MAPI (окно нового письма).
    /// </summary>
    public class MapiMailMessage
    {
        /// <summary>
        /// Flags for MAPISendMail: logon UI lets the mail program ask for a profile if needed, and
        /// dialog shows the compose window instead of sending silently.
        /// </summary>
        private const int MAPI_LOGON_UI = 0x00000001;
        private const int MAPI_DIALOG = 0x00000008;
        private const int MAPI_TO = 1;
        /// <summary>
        /// Send treats only these two return codes as success; MAPI_USER_ABORT is what comes back
        /// when the user closes the window without sending.
        /// </summary>
        private const int SUCCESS_SUCCESS = 0;
        private const int MAPI_USER_ABORT = 1;

        private readonly string subject;
        private readonly string body;

        /// <summary>
        /// Адреса получателей.
        /// </summary>
        public List<string> Recipients { get; } = new List<string>();

        /// <summary>
        /// Полные имена прикладываемых файлов.
        /// </summary>
        public List<string> Files { get; } = new List<string>();

        public MapiMailMessage(string subject, string body)
        {
            this.subject = subject;
            this.body = body;
        }

        /// <summary>
        /// Открывает окно нового письма почтовой программы и ждет его закрытия.
        /// </summary>
        /// <exception cref="InvalidOperationException">Почтовая программа вернула ошибку.</exception>
        public void ShowDialog()
        {
            // Captured by the thread lambda and read only after Join, so the exception is carried
            // back to the calling thread.
            Exception error = null;
            // MAPI требует поток STA
            var thread = new Thread(() =>
            {
                try
                {
                    Send();
                }
                catch (Exception ex)
                {
                    error = ex;
                }
            });
            thread.SetApartmentState(ApartmentState.STA);
            thread.Start();
            thread.Join();
            if (error != null)
                throw error;
        }

        private void Send()
        {
            // Every block returned by Allocate is recorded here, so the finally block frees it
            // even when marshalling or the MAPI call throws.
            var allocated = new List<IntPtr>();
            try
            {
                var message = new MapiMessage { Subject = subject, NoteText = body };

                // Recipients share one contiguous block; entry i starts i * recipSize bytes in, so
                // with a 24-byte structure the third recipient starts at offset 48.
                int recipSize = Marshal.SizeOf(typeof(MapiRecipDesc));
                message.Recips = Allocate(recipSize * Recipients.Count, allocated);
                for (int i = 0; i < Recipients.Count; i++)
                {
                    // Each recipient string is used both as the display name and, with an SMTP:
                    // prefix, as the address.
                    var recip = new MapiRecipDesc { RecipClass = MAPI_TO, Name = Recipients[i], Address = "SMTP:" + Recipients[i] };
                    // The last argument is false because the target memory is newly allocated and
                    // holds no earlier structure.
                    Marshal.StructureToPtr(recip, message.Recips + i * recipSize, false);
                }
                message.RecipCount = Recipients.Count;

                int fileSize = Marshal.SizeOf(typeof(MapiFileDesc));
                message.Files = Allocate(fileSize * Files.Count, allocated);
                for (int i = 0; i < Files.Count; i++)
                {
                    // Position -1 tells MAPI not to place the attachment inside the body text;
                    // FileName is the name shown for the attachment.
                    var file = new MapiFileDesc { Position = -1, PathName = Files[i], FileName = Path.GetFileName(Files[i]) };
                    Marshal.StructureToPtr(file, message.Files + i * fileSize, false);
                }
                message.FileCount = Files.Count;

                // No session and no parent window are passed; the flags let MAPI log on and show
                // its own compose window.
                int result = MAPISendMail(IntPtr.Zero, IntPtr.Zero, message, MAPI_LOGON_UI | MAPI_DIALOG, 0);
                if (result != SUCCESS_SUCCESS && result != MAPI_USER_ABORT)
                    throw new InvalidOperationException($"Почтовая программа вернула ошибку MAPI {result}.");
            }
            finally
            {
                foreach (var ptr in allocated)
                    Marshal.FreeHGlobal(ptr);
            }
        }

        private static IntPtr Allocate(int size, List<IntPtr> allocated)
        {
            // For an empty list the array pointer stays null and nothing is recorded, so MAPI
            // receives a null array with a count of 0.
            if (size == 0)
                return IntPtr.Zero;
            var ptr = Marshal.AllocHGlobal(size);
            allocated.Add(ptr);
            return ptr;
        }

        /// <summary>
        /// ANSI marshalling matches the structures below; MapiMessage is a class, so it is passed
        /// to the native call as a pointer to its fields.
        /// </summary>
        [DllImport("MAPI32.DLL", CharSet = CharSet.Ansi)]
        private static extern int MAPISendMail(IntPtr session, IntPtr hwnd, MapiMessage message, int flags, int reserved);

        /// <summary>
        /// Field order and types follow the Simple MAPI message structure; string fields left null
        /// reach MAPI as null pointers.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi)]
        private class MapiMessage
        {
            public int Reserved;
            public string Subject;
            public string NoteText;
            public string MessageType;
            public string DateReceived;
            public string ConversationID;
            public int Flags;
            public IntPtr Originator;
            public int RecipCount;
            public IntPtr Recips;
            public int FileCount;
            public IntPtr Files;
        }

        /// <summary>
        /// One recipient entry; RecipClass MAPI_TO marks a main addressee.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi)]
        private struct MapiRecipDesc
        {
            public int Reserved;
            public int RecipClass;
            public string Name;
            public string Address;
            public int EIDSize;
            public IntPtr EntryID;
        }

        /// <summary>
        /// One attachment entry, written into the unmanaged Files array.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi)]
        private struct MapiFileDesc
        {
            public int Reserved;
            public int Flags;
            public int Position;
            public string PathName;
            public string FileName;
            public IntPtr FileType;
        }
    }
}
