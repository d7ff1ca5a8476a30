/*
 * Customer data in two shapes: a read-mostly object and a plain parameter bag for edits.
 */
namespace Rallatro.Interop
{
	[Rallatro.Serialization.RallatroSerializable]
	public class CustomerObject
	{
		/// <summary>
		/// Setters are protected, so outside code can read these values but only this class or a
		/// subclass can assign them.
		/// </summary>
		public int Id { get; protected set; }
		public string Title { get; protected set; }
		public bool IsNaturalPerson { get; protected set; }
		public string VatId { get; protected set; }
		public override string ToString()
		{
			return Title;
		}
	}

	[Rallatro.Serialization.RallatroSerializable]
	public class EditCustomerParameters
	{
		public int Id;
		public string Title;
		public bool IsNaturalPerson;
		public string VatId;
	}
}
