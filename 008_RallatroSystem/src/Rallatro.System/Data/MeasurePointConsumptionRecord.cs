/*
 * Serves as the base for measure point consumption records. The constructor validates the resource
 * kind and the date. IsExternalData and IsIncompleteData are read from the Attributes flags, and
 * IsTenantData is always false.
 */
using Rallatro.Core;
using System;

namespace Rallatro.Data
{
    public abstract class MeasurePointConsumptionRecord : MeasurePointDataRecord
    {
        public override bool IsExternalData
        {
            get { return Attributes.HasFlag(ConsumptionRecordAttributes.ExternalData); }
        }

        public bool IsIncompleteData
        {
            get { return Attributes.HasFlag(ConsumptionRecordAttributes.IncompleteData); }
        }

        public override bool IsTenantData
        {
            get { return false; }
        }

        public ConsumptionRecordAttributes Attributes { get; internal set; }

        protected internal MeasurePointConsumptionRecord(ResourceKind resourceKind, DateTime dateTime)
        {
            // Enum.IsDefined rejects any ResourceKind value that is not a declared member, such as
            // an arbitrary integer cast to the enum.
            if(!Enum.IsDefined(typeof(ResourceKind), resourceKind))
                throw DataThrowHelper.NewInvalidResourceKindException(resourceKind);
            // DateTime.MinValue is treated as a date that was never set and is rejected.
            if(dateTime == DateTime.MinValue)
                throw DataThrowHelper.NewEmptyDateTimeException();
            ResourceKind = resourceKind;
            DateTime = dateTime;
        }

        public MeasurePointConsumptionRecord Clone()
        {
            // MemberwiseClone makes a shallow copy. Value members such as Attributes are copied,
            // while any reference-typed fields are shared with the original.
            return (MeasurePointConsumptionRecord)MemberwiseClone();
        }
    }
}
