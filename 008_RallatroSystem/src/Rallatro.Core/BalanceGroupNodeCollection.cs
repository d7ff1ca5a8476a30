using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace Rallatro.Core
{
   /// <summary>
   /// Node list of a balance group that records edits in IsModified. Add, Remove and a non-empty
   /// Clear set the flag, and only SetUnmodified clears it.
   /// </summary>
   public class BalanceGroupNodeCollection : ICollection<Node>
   {
      private BalanceGroup balanceGroup;
      private List<Node> innerList = new List<Node> ();
      private bool isModified;

      /// <summary>
      /// Возвращает значение, показывающее, была ли изменена коллекция.
      /// </summary>
      public bool IsModified
      {
         get
         {
            if (this.isModified)
            {
               return true;
            }

            return false;
         }
      }

      /// <summary>
      /// Возвращает количество элементов коллекции.
      /// </summary>
      public int Count
      {
         get { return this.innerList.Count; }
      }

      /// <summary>
      /// Возвращает значение, указывающее, является ли коллекция доступной только для чтения.
      /// </summary>
      public bool IsReadOnly
      {
         get { return false; }
      }

      internal BalanceGroupNodeCollection (BalanceGroup balanceGroup)
      {
         this.balanceGroup = balanceGroup;
      }

      internal BalanceGroupNodeCollection (BalanceGroup balanceGroup, Node[] nodes)
      {
         this.balanceGroup = balanceGroup;
         // Initial nodes skip the checks done in Add and leave IsModified false.
         innerList.AddRange (nodes);
      }

      /// <summary>
      /// Добавляет объект учета в коллекцию.
      /// </summary>
      /// <param name="item">Добавляемый объекта учета.</param>
      public void Add (Node item)
      {
         if (item == null)
         {
            throw new ArgumentNullException ("item");
         }

         // Duplicates are rejected, so each node appears at most once when added through Add.
         if (this.innerList.Contains (item))
         {
            throw new ArgumentException ("Этот объект учета уже есть в коллекции.", "item");
         }

         // Only nodes of the group's own server are accepted; the null and duplicate checks come
         // first.
         if (!item.BelongsTo (this.balanceGroup.Server))
         {
            throw new ArgumentException ("Этот объект учета принадлежит другому серверу.", "item");
         }

         this.innerList.Add (item);
         this.isModified = true;
      }

      /// <summary>
      /// Удаляет все объекты учета из коллекции.
      /// </summary>
      public void Clear ()
      {
         // Clearing an empty collection does not mark it modified.
         if (this.innerList.Count != 0)
         {
            this.innerList.Clear ();
            this.isModified = true;
         }
      }

      /// <summary>
      /// Возвращает значение, показывающее, содержится ли указанный объект учета в коллекции.
      /// </summary>
      /// <param name="item">Объект учета.</param>
      /// <returns>true - объект учета содержится в коллекции, false - объект учета не содержится в коллекция.</returns>
      public bool Contains (Node item)
      {
         if (item == null)
         {
            throw new ArgumentNullException ("item");
         }

         return this.innerList.Contains (item);
      }

      public void CopyTo (Node[] array, int arrayIndex)
      {
         this.innerList.CopyTo (array, arrayIndex);
      }

      public bool Remove (Node item)
      {
         // A null or absent item returns false and leaves IsModified unchanged.
         if (this.innerList.Remove (item))
         {
            this.isModified = true;
            return true;
         }

         return false;
      }

      public IEnumerator<Node> GetEnumerator ()
      {
         // The inner list's enumerator is returned, so changing the collection while enumerating
         // throws.
         return this.innerList.GetEnumerator ();
      }

      System.Collections.IEnumerator IEnumerable.GetEnumerator ()
      {
         return this.innerList.GetEnumerator ();
      }

      internal void SetUnmodified ()
      {
         isModified = false;
      }
   }
}
