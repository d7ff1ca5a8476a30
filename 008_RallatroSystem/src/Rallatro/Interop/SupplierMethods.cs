/*
 * Defines a supplier record and the wrappers around it for fetching one by identifier, listing all
 * returned suppliers, saving with an edit action and deleting by identifier.
 */
using Rallatro.Core;
using Rallatro.Serialization;

namespace Rallatro.Interop
{
    [RallatroSerializable]
    public class SupplierObject
    {
        public int Id;
        public string Title;
        public SystemType SystemTypes;
        public string Contacts;
        public string Comment;
    };

    [RallatroSerializable]
    public class GetSupplierRequestParameters
    {
        public int Id;
    };

    [RallatroSerializable]
    public class GetSupplierResponseParameters
    {
        public SupplierObject Supplier;
    };

    [RallatroSerializable]
    public class GetSupplierListResponseParameters
    {
        public SupplierObject[] Suppliers;
    };

    [RallatroSerializable]
    public class SaveSupplierRequestParameters
    {
        /// <summary>
        /// Pairing an action with the full supplier lets one request type carry each kind of edit.
        /// </summary>
        public EditAction Action;
        public SupplierObject Supplier;
    };

    [RallatroSerializable]
    public class DeleteSupplierRequestParameters
    {
        public int Id;
    };
}
