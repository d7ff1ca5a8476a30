/*
 * Describes a signal by a title given at construction and an optional description.
 */
namespace Rallatro.Core.Hardware
{
	public class SignalDescription
	{
		public string Title { get; set; }
		public string Description { get; set; }

		public SignalDescription(string title)
		{
			this.Title = title;
		}
	}
}
