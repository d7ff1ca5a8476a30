/*
 * Builds, once in the static constructor, a fixed table of eight system types. Each entry gives
 * the resource kind, whether the type can have a return channel, whether the season affects it,
 * and a title taken from GetDescription. Get looks up one entry by its exact flag value, and List
 * exposes all entries read-only.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using Rallatro.Utils;

namespace Rallatro.Core
{
	public class SystemTypeDescriptor
	{
		public SystemType System { get; private set; }
		public string Title { get; private set; }
		public ResourceKind Resource { get; private set; }
		public bool CanHaveReturnChannel { get; private set; }
		public bool IsAffectedBySeason { get; private set; }

		private static readonly Dictionary<SystemType, SystemTypeDescriptor> _descriptors;

		public static SystemTypeDescriptor Get(SystemType system)
		{
			// The dictionary indexer has no entry for None or for a combination of flags such as
			// Heat|Gas, and throws KeyNotFoundException for them.
			return _descriptors[system];
		}

		public static IReadOnlyCollection<SystemTypeDescriptor> List { get; private set; }

		public override string ToString()
		{
			return Title;
		}

		internal SystemTypeDescriptor(SystemType system, ResourceKind resource, bool canHaveReturnChannel, bool isAffectedBySeason)
		{
			System = system;
			// The title is resolved once here, so ToString does no lookup on each call.
			Title = system.GetDescription();
			Resource = resource;
			CanHaveReturnChannel = canHaveReturnChannel;
			IsAffectedBySeason = isAffectedBySeason;
		}

		static SystemTypeDescriptor()
		{
			// ToDictionary throws on a repeated system type, and that exception would fail type
			// initialization for the whole class.
			_descriptors = new[] {
				new SystemTypeDescriptor(SystemType.Heat, ResourceKind.Water, true, true),
				new SystemTypeDescriptor(SystemType.HotWater, ResourceKind.Water, true, true),
				new SystemTypeDescriptor(SystemType.ColdWater, ResourceKind.Water, false, false),
				new SystemTypeDescriptor(SystemType.Steam, ResourceKind.Water, false, false),
				new SystemTypeDescriptor(SystemType.Sewage, ResourceKind.Water, false, false),
				new SystemTypeDescriptor(SystemType.Gas, ResourceKind.Gas, false, true),
                new SystemTypeDescriptor(SystemType.Electricity, ResourceKind.Electricity, false, false),
                new SystemTypeDescriptor(SystemType.Control, ResourceKind.Water, true, true),
			}.ToDictionary(x => x.System);

			// Must run after _descriptors is assigned, because it copies that dictionary's values
			// into a snapshot array.
			List = new ReadOnlyCollection<SystemTypeDescriptor>(_descriptors.Values.ToArray());
		}
	}
}
