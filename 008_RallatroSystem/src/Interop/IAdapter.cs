/*
 * Describes an adapter model by its title and whether it needs an address. ToString returns Title,
 * so anything that renders the object as text shows the title.
 */
namespace Rallatro.Interop
{
	[Rallatro.Serialization.RallatroSerializable]
	public class Adapter
	{
		public Rallatro.Core.AdapterModel Model { get; set; }
		public string Title { get; set; }
		public bool IsAddressRequired { get; set; }

		/// <summary>
		/// Leaves every property at its default; the three-argument constructor is the one that
		/// fills them.
		/// </summary>
		public Adapter()
		{
		}

		public Adapter(Rallatro.Core.AdapterModel model, string title, bool isAddressRequired)
		{
			Model = model;
			Title = title;
			IsAddressRequired = isAddressRequired;
		}

		public override string ToString()
		{
			return Title;
		}
	}
}
