/*
 * Ties a system type to an optional supplier, contract number, contract date and inspector; the
 * nullable fields let any of these stay unset.
 */
using System;
using Rallatro.Core;
using Rallatro.Serialization;

namespace Rallatro.Interop
{
    [RallatroSerializable]
    public class NodeSupplierObject
    {
        public SystemType SystemType;
        public Nullable<int> SupplierId;
        public string ContractNumber;
        public Nullable<DateTime> ContractDate;
        public Nullable<int> InspectorId;
    };
}
