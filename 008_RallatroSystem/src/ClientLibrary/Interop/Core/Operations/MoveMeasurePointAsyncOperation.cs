/*
 * Holds the target node and the new title for a measure-point move, on top of the usual async
 * action behaviour. Both values are checked for null once at construction and cannot change
 * afterwards.
 */
using System;

namespace Rallatro.Core
{
	/// <summary>
	/// Представляет объект, описывающий операцию перемещения точки учета.
	/// </summary>
	public class MoveMeasurePointAsyncOperation : AsyncAction
	{	
		internal Node Node { get; private set; }
		internal string NewTitle { get; private set; }

		internal MoveMeasurePointAsyncOperation(Node node, string newTitle,
		                                        AsyncOperationCallback callback, object userState,
		                                        System.ComponentModel.ISynchronizeInvoke synchronizeInvoke)
			: base(callback, userState, synchronizeInvoke)
		{
			if (node == null)
				throw new ArgumentNullException("node");
			// Only null is rejected here, so an empty title passes this check.
			if (newTitle == null)
				throw new ArgumentNullException("newTitle");
			this.Node = node;
			this.NewTitle = newTitle;
		}
	}
}
