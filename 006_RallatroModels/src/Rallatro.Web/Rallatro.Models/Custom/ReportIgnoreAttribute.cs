using System;

namespace Rallatro.Models
{
    /// <summary>
    /// Игнорировать свойство в Отчете
    /// </summary>
    [AttributeUsage(AttributeTargets.Property)]
    public class ReportIgnoreAttribute : Attribute
    {
    }
}
