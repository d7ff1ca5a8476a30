using System;

namespace Rallatro.Models.Annotations
{
    /// <summary>
    /// Класс будет проигнорирован генератором документации.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class)]
    public class DocIgnoreAttribute: Attribute
    {
    }
}
