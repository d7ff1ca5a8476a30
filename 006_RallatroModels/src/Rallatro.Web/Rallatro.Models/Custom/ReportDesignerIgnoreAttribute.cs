using System;

namespace Rallatro.Models
{
    /// <summary>
    /// Игнорировать свойство в дизайнере отчета
    /// </summary>
    [AttributeUsage(AttributeTargets.Property)]
    public class ReportDesignerIgnoreAttribute : Attribute
    {
    }
}
