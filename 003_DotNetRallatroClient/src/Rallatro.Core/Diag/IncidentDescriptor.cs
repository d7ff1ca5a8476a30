/*
 * Builds a table of incident descriptors once, at type initialization, by reading the attributes
 * on every IncidentType member except None. Resource kinds, system types, category, parameter,
 * range and data types all come from those attributes, with defaults when an attribute is absent.
 * Get returns one descriptor and throws for an unknown type, and GetList returns all descriptors.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Rallatro.Core.Diag;
using Rallatro.Utils;

namespace Rallatro.Core
{
	public class IncidentDescriptor
	{
		public Rallatro.Diag.IncidentType Type { get; }
		public IncidentCategory Category { get; }
		public ResourceKind Resources { get; }
		public Core.SystemType SystemTypes { get; }
		public string Description { get; }
		public decimal Min { get; }
		public decimal Max { get; }
		public Data.DataParameter Parameter { get; }
		public Rallatro.Data.DeviceDataType DataTypes { get; }

		static readonly Dictionary<Rallatro.Diag.IncidentType, IncidentDescriptor> _descriptors;

		public static IncidentDescriptor Get(Rallatro.Diag.IncidentType type)
		{
			if (!_descriptors.TryGetValue(type, out IncidentDescriptor descriptor))
			{
				// None is filtered out when the table is built, so asking for it also throws here.
				throw new InvalidOperationException("Unknown incident type: " + type);
			}

			return descriptor;
		}

		public static IEnumerable<IncidentDescriptor> GetList()
		{
			// Returns the dictionary's live value collection, not a copy.
			return _descriptors.Values;
		}

		static IncidentDescriptor()
		{
			_descriptors = Rallatro.Utils.EnumUtils.GetValues<Rallatro.Diag.IncidentType>()
				.Where(x => x != Rallatro.Diag.IncidentType.None)
				.Select(x =>
				{
					// Resource bits are ORed together, so a member with both the water and gas
					// preset attributes gets Water|Gas, and the Any preset adds all three kinds.
					ResourceKind resources = ResourceKind.None;

					if (x.HasAttribute<AnyResourceKindAttribute>())
					{
						resources |= ResourceKind.Water | ResourceKind.Electricity | ResourceKind.Gas;
					}

					if (x.HasAttribute<WaterResourceKindAttribute>())
					{
						resources |= ResourceKind.Water;
					}

					if (x.HasAttribute<ElectricityResourceKindAttribute>())
					{
						resources |= ResourceKind.Electricity;
					}

					if (x.HasAttribute<GasResourceKindAttribute>())
					{
						resources |= ResourceKind.Gas;
					}

					var systemTypeAttrs = x.GetAttributes<SystemTypesAttribute>();
					SystemType systemType = Rallatro.Core.SystemType.None;

					// If GetAttributes returns null, the system type stays None; otherwise
					// ConstructFlags combines the flag sets of the attributes it returned.
					if (systemTypeAttrs != null)
					{
						systemType = systemTypeAttrs.Select(dn => dn.SystemTypes).ConstructFlags();
					}

					var ia = x.GetAttribute<IncidentCategoryAttribute>();
					// A member without IncidentCategoryAttribute gets category None, parameter
					// None, data types None and the default range below.
					var category = ia?.Category ?? IncidentCategory.None;

					int min = ia?.Min ?? 0;
					int max = ia?.Max ?? 0;

					// Both bounds at zero, whether unset or because the attribute is missing,
					// count as no range given. For example, Min=0 and Max=50 is kept, but Min=0
					// and Max=0 becomes -1000..1000, so an exact 0..0 range cannot be expressed.
					if (min == 0 && max == 0)
					{
						// по умолчанию
						min = -1000;
						max = 1000;
					}

					return new IncidentDescriptor(x, resources, systemType, category, x.GetDescription(), ia?.Parameter ?? Rallatro.Data.DataParameter.None, min, max, ia?.DataTypes ?? Rallatro.Data.DeviceDataType.None);
				})
				.ToDictionary(x => x.Type);
		}

		internal IncidentDescriptor(Rallatro.Diag.IncidentType type, ResourceKind resources, SystemType systemTypes, IncidentCategory category, string description, Rallatro.Data.DataParameter parameter, decimal min, decimal max, Rallatro.Data.DeviceDataType dataTypes)
		{
			Type = type;
			Resources = resources;
			SystemTypes = systemTypes;
			Category = category;
			Description = description;
			Parameter = parameter;
			Min = min;
			Max = max;
			DataTypes = dataTypes;
        }
	}
}
