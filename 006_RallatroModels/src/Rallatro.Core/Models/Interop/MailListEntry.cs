/*
 * Mailing-list entry that pairs an account id with Telegram and email delivery flags.
 */
using System.ComponentModel.DataAnnotations.Schema;

namespace Rallatro.Interop
{
    public class MailListEntry
    {
        public int AccountId { get; set; }

        public bool SendTelegram { get; set; }

        /// <summary>
        /// Mapped to the SendEmail column, so the database name differs from the property name.
        /// </summary>
        [Column("SendEmail")]
        public bool Email { get; set; }

        public MailListEntry() { }

        public MailListEntry(int accountId, bool sendTelegram, bool email)
        {
            AccountId = accountId;
            SendTelegram = sendTelegram;
            Email = email;
        }
    }
}
