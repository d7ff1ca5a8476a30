namespace Rallatro.Core
{
    using Rallatro.Diag;
    using System.Collections;
    using System.Collections.Generic;

    /// <summary>
    /// Formulas in this list have unique Name values when added through Add, Insert or the indexer.
    /// The collection reports its own structural edits and also edits made inside any formula.
    /// </summary>
    public class BalanceFormulaCollection : IList<BalanceFormula>
    {
        private List<BalanceFormula> innerList = new List<BalanceFormula>();

        /// <summary>
        /// Set only by structural edits: insert, replace, remove or a non-empty clear. Changes
        /// inside a formula are found by the IsModified scan instead.
        /// </summary>
        private bool isModified;

        /// <summary>
        /// Возвращает признак изменения коллекции формул.
        /// </summary>
        public bool IsModified
        {
            get
            {
                if (this.isModified)
                {
                    return true;
                }

                // A single modified formula marks the whole collection modified, even when the
                // list itself was not edited.
                foreach (var item in this.innerList)
                {
                    if (item.IsModified)
                    {
                        return true;
                    }
                }

                return false;
            }
        }

        /// <summary>
        /// Возвращает количество формул в коллекции.
        /// </summary>
        public int Count => this.innerList.Count;

        /// <summary>
        /// Возвращает признак того, что коллекция только для чтения.
        /// </summary>
        public bool IsReadOnly => false;

        #region Constructors

        internal BalanceFormulaCollection()
        {
        }

        /// <summary>
        /// The given formulas are taken as they are. No name check runs and the collection starts
        /// unmodified. A null array throws; an empty one gives an empty collection.
        /// </summary>
        internal BalanceFormulaCollection(BalanceFormula[] formulae)
        {
            if (formulae == null)
            {
                throw new System.ArgumentNullException(nameof(formulae));
            }

            this.innerList.AddRange(formulae);
        }

        #endregion

        /// <summary>
        /// Добавляет новую формулу в конец коллекции.
        /// </summary>
        /// <param name="item">
        /// Новая формула.
        /// </param>
        public void Add(BalanceFormula item) => this.Insert(this.innerList.Count, item);

        /// <summary>
        /// Вставляет новую формулу в указанное место в коллекции.
        /// </summary>
        /// <param name="index">
        /// Позиция, куда следует вставить формулу.
        /// </param>
        /// <param name="item">
        /// Новая формула.
        /// </param>
        public void Insert(int index, BalanceFormula item)
        {
            if (item == null)
            {
                throw new System.ArgumentNullException(nameof(item));
            }

            // Names are compared with string ==, which is ordinal and case-sensitive. Two null
            // names match each other.
            if (this.FindByName(item.Name) != -1)
            {
                throw new System.ArgumentException("Формула с таким обозначением уже существует в коллекции.", "item.Name");
            }

            // List.Insert throws for an index outside 0..Count after the checks have passed. The
            // flag is set only when the insert succeeds.
            this.innerList.Insert(index, item);

            this.isModified = true;
        }

        /// <summary>
        /// Linear search that returns the first index whose Name equals the argument, or -1.
        /// </summary>
        private int FindByName(string name)
        {
            for (int i = 0; i < this.innerList.Count; i++)
            {
                if (this.innerList[i].Name == name)
                {
                    return i;
                }
            }

            return -1;
        }

        /// <summary>
        /// Удаляет формулу из коллекции.
        /// </summary>
        /// <param name="item">
        /// Удаляемый формула.
        /// </param>
        /// <returns>
        /// Признак успешности удаления.
        /// </returns>
        public bool Remove(BalanceFormula item)
        {
            if (this.innerList.Remove(item))
            {
                this.isModified = true;
                return true;
            }

            return false;
        }

        /// <summary>
        /// Удаляет формулу с указанной позиции.
        /// </summary>
        /// <param name="index">
        /// Позиция удаляемой формулы.
        /// </param>
        public void RemoveAt(int index)
        {
            // A bad index throws before the flag is set, so a failed call leaves the collection
            // unmodified.
            this.innerList.RemoveAt(index);
            this.isModified = true;
        }

        /// <summary>
        /// Очищает коллекцию.
        /// </summary>
        public void Clear()
        {
            // Clearing an empty collection does not mark it modified.
            if (this.innerList.Count != 0)
            {
                this.innerList.Clear();
                this.isModified = true;
            }
        }

        /// <summary>
        /// Возвращает или задает формулу на указанной позиции.
        /// </summary>
        /// <param name="index">
        /// Позиция формулы.
        /// </param>
        /// <returns>
        /// Формула,
        /// </returns>
        public BalanceFormula this[int index]
        {
            get { return this.innerList[index]; }
            set
            {
                if (value == null)
                {
                    throw new System.ArgumentNullException(nameof(value));
                }

                // Replacing a formula with one of the same name at the same position is allowed.
                // With names [A, B], setting index 1 to a new B succeeds, but setting index 0 to B
                // throws.
                int foundIndex = this.FindByName(value.Name);

                if (foundIndex >= 0 && foundIndex != index)
                {
                    throw new System.ArgumentException("Формула с таким обозначением уже существует в коллекции.", "item.Name");
                }

                this.innerList[index] = value;
                this.isModified = true;
            }
        }

        /// <summary>
        /// Возвращает позицию указанной формулы в коллекции.
        /// </summary>
        /// <param name="item">
        /// Искомая формула.
        /// </param>
        /// <returns>
        /// Позиция указанной формулы в коллекции.
        /// </returns>
        public int IndexOf(BalanceFormula item) => this.innerList.IndexOf(item);

        /// <summary>
        /// Проверяет наличие указанной формулы в коллекции.
        /// </summary>
        /// <param name="item">
        /// Искомая формула.
        /// </param>
        /// <returns>
        /// Признак наличия формулы.
        /// </returns>
        public bool Contains(BalanceFormula item) => this.innerList.Contains(item);

        /// <summary>
        /// Копирует формулы из коллекции в массив начиная с указанной позиции.
        /// </summary>
        /// <param name="array">
        /// Массив, в который копируются формулы.
        /// </param>
        /// <param name="arrayIndex">
        /// Позиция, с которой следует начать копирование из коллекции.
        /// </param>
        public void CopyTo(BalanceFormula[] array, int arrayIndex) => this.innerList.CopyTo(array, arrayIndex);

        /// <summary>
        /// Возвращает перечислитель для перебора формул.
        /// </summary>
        /// <returns>
        /// Перечислитель.
        /// </returns>
        public IEnumerator<BalanceFormula> GetEnumerator() => this.innerList.GetEnumerator();

        /// <summary>
        /// Возвращает перечислитель для перебора формул.
        /// </summary>
        /// <returns>
        /// Перечислитель.
        /// </returns>
        IEnumerator IEnumerable.GetEnumerator() => this.innerList.GetEnumerator();

        /// <summary>
        /// Resets every formula as well as the list's own flag, so IsModified reads false right
        /// after this call.
        /// </summary>
        internal void SetUnmodified()
        {
            foreach (var formula in this.innerList)
            {
                formula.SetUnmodified();
            }

            this.isModified = false;
        }
    }
}
