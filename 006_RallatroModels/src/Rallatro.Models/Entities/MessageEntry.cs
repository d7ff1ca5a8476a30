/*
 * Describes one outgoing message kept in the MessageLog table: sender, recipient name and address,
 * text, type, format and subject, when it was created and scheduled, how sending ended, and its
 * attachments. The class only holds data; length limits for the send result, sender and recipient
 * are exposed as the constants below rather than as attributes on the properties.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using Rallatro.Core;
using Rallatro.Interop;
using Rallatro.Messaging;

namespace Rallatro.Models
{
    [Table("MessageLog")]
    public class MessageEntry : IUniqueObject
    {
        public const int MaxSendResultLength = 256;
        public const int MaxSenderNameLength = 50;
        public const int RecipientNameLength = 50;
        public const int RecipientAddressLength = 50;

        public int Id { get; set; }

        public DateTime Date { get; set; }

        public DateTime SendScheduleDate { get; set; }

        /// <summary>
        /// Both sender fields are nullable, so an entry may carry no sender account or no sender
        /// name.
        /// </summary>
        public int? SenderAccountId { get; set; }

        public string? SenderName { get; set; }

        public string RecipientName { get; set; }

        public string RecipientAddress { get; set; }

        public string Message { get; set; }

        public Rallatro.Messaging.MessageType MessageType { get; set; }

        public string? SendResult { get; set; }

        public SendMessageState SendState { get; set; }

        public ICollection<MessageEntryAttachment> Attachments { get; set; }

        public int IntervalStart { get; set; }

        public int IntervalEnd { get; set; }

        public string? Subject { get; set; }

        public MessageFormat Format { get; set; }
    }
}
