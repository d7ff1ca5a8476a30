/*
 * Serializable request with a serviceman's id, name, contacts, optional service company id and
 * comment.
 */
using System;
using Rallatro.Serialization;

namespace Rallatro.Interop
{
    [RallatroSerializable]
    public class ServicemanEditRequestParameters
    {
        public int Id;
        public string Name;
        public string Phone;
        public string Email;
        public Int32? ServiceCompanyId;
        public string Comment;
    }
}
