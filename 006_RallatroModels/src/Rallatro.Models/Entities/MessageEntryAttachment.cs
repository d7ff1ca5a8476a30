/*
 * One file attached to a message entry; the constructor fills the file name, key and media type,
 * and leaves Id at its default.
 */
using System;

namespace Rallatro.Models
{
    public class MessageEntryAttachment
    {
        public Guid Id { get; set; }

        public string FileName { get; set; }

        public string Key { get; set; }

        public string MediaType { get; set; }

        public MessageEntryAttachment(string fileName, string key, string mediaType)
        {
            FileName = fileName;
            Key = key;
            MediaType = mediaType;
        }
    }
}
