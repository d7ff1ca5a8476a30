/*
 * Serializable contact record for a serviceman that embeds the full service company object rather
 * than its ID.
 */
using Rallatro.Serialization;

namespace Rallatro.Interop
{
   [RallatroSerializable]
   public class ServicemanObject
   {
      public int Id;
      public string Name;
      public string Phone;
      public string Email;
      public string Comment;
      public ServiceCompanyObject ServiceCompany;
   }
}
