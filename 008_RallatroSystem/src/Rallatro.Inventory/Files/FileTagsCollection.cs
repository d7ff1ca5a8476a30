/*
 * Observable tag list that also raises CollectionChanged with Reset whenever a contained tag's
 * property changes. A listener such as File therefore sees tag renames as well as additions and
 * removals.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Collections.Concurrent;

namespace Rallatro.Inventory.Files
{
	/// <summary>
	/// Представляет собой коллекцию тегов, которая предоставляет механизмы для оповещения об удалении, добавлении или изменениях в списке.
	/// </summary>
	public class FileTagsCollection : System.Collections.ObjectModel.ObservableCollection<FileTag>
	{
		internal FileTagsCollection(IEnumerable<FileTag> collection)
			: base(collection)
		{
			CollectionChanged += FileTagsCollection_CollectionChanged;
			// Initial items raise no Add notification, so they are subscribed here.
			foreach (FileTag item in Items)
			{
				item.PropertyChanged += Item_PropertyChanged;
			}
		}

		/// <summary>
		/// Keeps tag subscriptions in step with Add and Remove; other actions leave subscriptions
		/// unchanged.
		/// </summary>
		private void FileTagsCollection_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
		{
			if (e.Action == NotifyCollectionChangedAction.Remove)
			{
				foreach (FileTag item in e.OldItems)
				{
					item.PropertyChanged -= Item_PropertyChanged;
				}
			}
			else if (e.Action == NotifyCollectionChangedAction.Add)
			{
				foreach (FileTag item in e.NewItems)
				{
					item.PropertyChanged += Item_PropertyChanged;
				}
			}
		}

		private void Item_PropertyChanged(object sender, PropertyChangedEventArgs e)
		{
			OnCollectionChanged(new NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Reset));
		}
	}
}
