/*
 * Maps measure-point states and node states onto one 0–4 scale, from None at 0 to Error at 4, so
 * that states of either kind can be ranked and compared.
 */
using System;

namespace Rallatro.Core
{
	public static class MeasurePointStateDescriptor
	{
		public static int GetStatePriority(MeasurePointState state)
		{
			switch (state)
			{
				case MeasurePointState.None:	return 0;
				case MeasurePointState.Normal:	return 1;
				case MeasurePointState.NoData:	return 2;
				case MeasurePointState.Warning:	return 3;
				case MeasurePointState.Error:	return 4;
				// Unnamed or combined values fall through to here and throw, so callers must pass
				// one of the five named states.
				default:						throw new ArgumentOutOfRangeException(nameof(state));
			}
		}

		/// <summary>
		/// Uses the same scale as the measure-point overload, so the two results compare directly;
		/// for example, NodeState.Warning (3) outranks MeasurePointState.NoData (2).
		/// </summary>
		public static int GetStatePriority(NodeState state)
		{
			switch (state)
			{
				case NodeState.None:		return 0;
				case NodeState.Normal:		return 1;
				case NodeState.NoData:		return 2;
				case NodeState.Warning:		return 3;
				case NodeState.Error:		return 4;
				default:					throw new ArgumentOutOfRangeException(nameof(state));
			}
		}
	}
}
