using System;
using System.ComponentModel.DataAnnotations.Schema;

namespace Rallatro.Models
{
    [Rallatro.Models.Annotations.DocIgnore]
    [Table("NodeJobComment")]
    public class NodeJobComment
    {
        /// <summary>
        /// Идентификатор
        /// </summary>
        public int Id
        {
            get;
            set;
        }

        /// <summary>
        /// Идентификатор учетной записи, оставившей комментарий
        /// </summary>
        public int? AccountId
        {
            // Optional; AccountName is stored as text, so a comment carries its author's name even
            // when AccountId is null.
            get;
            set;
        }

        /// <summary>
        /// Имя учетной записи, оставившей комментарий
        /// </summary>
        public string AccountName
        {
            get;
            set;
        }

        /// <summary>
        /// Дата и время
        /// </summary>
        public DateTime DateTime
        {
            // The property has the same name as its type; C# resolves each use of the name by
            // context.
            get;
            set;     
        }

        /// <summary>
        /// Идентификатор работы на объекте учета с которой связан данный комментарий
        /// </summary>
        public int NodeJobId
        {
            get;
            set;
        }

        /// <summary>
        /// Текст
        /// </summary>
        public string Text
        {
            get;
            set;
        }
    }
}
