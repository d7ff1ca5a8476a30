/*
 * Reads a build date given as yyyy-MM-dd in invariant culture. Any other format makes ParseExact
 * throw a FormatException.
 */
using System;
using System.Globalization;

namespace Rallatro
{
    [AttributeUsage(System.AttributeTargets.Assembly)]
    public class AssemblyCompileDateAttribute : Attribute
    {
        public DateTime CompileDate { get; }

        public AssemblyCompileDateAttribute(string compileDate)
        {
            this.CompileDate = DateTime.ParseExact(compileDate, "yyyy-MM-dd", CultureInfo.InvariantCulture);
        }
    }
}
