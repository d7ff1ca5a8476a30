/*
 * Property attribute that names a report field, either with a single name or with separate start,
 * end and delta names.
 */
using System;

namespace Rallatro.Models
{
    /// <summary>
    /// Имя поля в Отчете
    /// </summary>
    [AttributeUsage(AttributeTargets.Property)]
    public class ReportFieldNameAttribute : Attribute
    {
        public string Name { get; private set; }
        public string Name_Start { get; private set; }
        public string Name_End { get; private set; }
        public string Name_Delta { get; private set; }

        /// <summary>
        /// The single-name form leaves the three range names null.
        /// </summary>
        public ReportFieldNameAttribute(string name)
        {
            Name = name;
        }

        /// <summary>
        /// The range form leaves Name null, so a reader can tell the two forms apart by which names
        /// are null.
        /// </summary>
        public ReportFieldNameAttribute(string nameStart, string nameEnd, string nameDelta)
        {
            Name_Start = nameStart;
            Name_End = nameEnd;
            Name_Delta = nameDelta;
        }
    }
}
