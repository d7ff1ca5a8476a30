using System;
using System.Linq;

namespace Rallatro.UpdateAgent
{
    /// <summary>
    /// Предупреждение, которое пользователь должен прочитать перед установкой обновления.
    /// </summary>
    public class WarningEntry
    {
        /// <summary>
        /// Версия и сборка, к которой относится предупреждение, например "5.1 (1234)".
        /// </summary>
        public string Version { get; set; }

        /// <summary>
        /// Текст предупреждения.
        /// </summary>
        public string Message { get; set; }

        /// <summary>
        /// Ссылка на подробное описание.
        /// </summary>
        public string HelpLink { get; set; }

        /// <summary>
        /// Разбирает предупреждения в том виде, в каком их передает служба обновления:
        /// записи "версия (сборка)&amp;сообщение&amp;ссылка", разделенные '|'.
        /// </summary>
        /// <returns>Предупреждения или null, если их нет.</returns>
        public static WarningEntry[] Parse(string warningMessages)
        {
            if (string.IsNullOrEmpty(warningMessages))
                return null;

            return warningMessages.Split('|').Select(entry =>
            {
                var parts = entry.Split(new[] { '&' }, 3);
                return new WarningEntry
                {
                    Version = parts[0],
                    Message = parts.Length > 1 ? parts[1] : string.Empty,
                    HelpLink = parts.Length > 2 && parts[2].Length > 0 ? parts[2] : null,
                };
            }).ToArray();
        }
    }
}
