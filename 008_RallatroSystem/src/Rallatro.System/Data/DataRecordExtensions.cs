/*
 * Adds lookups to DataRecord that answer null or false when the record holds no entry for a
 * parameter. They read through Contains, GetValue and GetValueEx, so a missing entry never throws.
 */
using Rallatro.Core;

namespace Rallatro.Data
{
    public static class DataRecordExtensions
    {
        public static double? GetValueOrDefault(this DataRecord dataRecord, DataParameter parameter)
        {
            // A parameter with no entry returns null before any value lookup is made.
            if (!dataRecord.Contains(parameter))
                return null;

            return dataRecord.GetValue(parameter);
        }

        public static double? GetValueOrDefault(this DataRecord dataRecord, DataParameterDescriptor descriptor)
        {
            // Non-EAV descriptors read the value directly. EAV descriptors go through the
            // Contains-guarded overload above. Both paths yield null for a missing entry.
            if (!descriptor.IsEav)
                return dataRecord.GetValue(descriptor.DataParameter);

            return dataRecord.GetValueOrDefault(descriptor.DataParameter);
        }

        public static bool IsCalculated(this DataRecord dataRecord, DataParameterDescriptor descriptor)
        {
            // With no entry, the null-conditional chain ends at null and "?? false" turns it into
            // false, so absence reads as not calculated.
            return dataRecord.GetValueEx(descriptor.DataParameter)?.IsCalc ?? false;
        }

        public static bool IsBad(this DataRecord dataRecord, DataParameterDescriptor descriptor)
        {
            return dataRecord.GetValueEx((descriptor.DataParameter))?.IsBad ?? false;
        }

        public static bool IsBad(this DataRecord dataRecord, DataParameter parameter)
        {
            return dataRecord.GetValueEx((parameter))?.IsBad ?? false;
        }
    }
}
