using Rallatro.Models.Annotations;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace Rallatro.Core.Nodes
{
    [DocIgnore]
    public class NodeSectionCollection : IList<NodeSection>
    {
        /// <summary>
        /// Sections removed through Remove or RemoveAt, kept until SaveAsync deletes them on the
        /// server.
        /// </summary>
        private readonly List<NodeSection> _deletedNodeSections = new List<NodeSection>();

        public List<NodeSection> NodeSections { get; } = new List<NodeSection>();

        /// <summary>
        /// Gets the element at the specified index.
        /// </summary>
        /// <param name="index">Индекс жлемента</param>
        public NodeSection this[int index] { get => NodeSections[index]; set => NodeSections[index] = value; }

        /// <summary>
        /// Gets the number of elements contained in the collection.
        /// </summary>
        public int Count => NodeSections.Count;

        /// <summary>
        /// Gets a value indicating whether the collection is read-only.
        /// </summary>
        /// <value>Всегда false</value>
        public bool IsReadOnly => false;

        /// <summary>
        /// Добавление элемента в коллекцию
        /// </summary>
        public void Add(NodeSection item)
        {
            // Every structural change renumbers all sections so OrderNumber follows list position.
            NodeSections.Add(item);
            UpdateOrderNumber();
        }

        /// <summary>
        /// Полная очистка
        /// </summary>
        public void Clear()
        {
            // Sections removed here are not queued for deletion and the rest are not renumbered.
            NodeSections.Clear();
        }

        /// <summary>
        /// Проверка на наличие компонента в коллекции
        /// </summary>
        public bool Contains(NodeSection item)
        {
            return NodeSections.Contains(item);
        }

        /// <summary>
        /// Копирование коллекции в одномерный массив
        /// </summary>
        public void CopyTo(NodeSection[] array, int arrayIndex)
        {
            NodeSections.CopyTo(array, arrayIndex);
        }

        /// <summary>
        /// Получение энумератора
        /// </summary>
        public IEnumerator<NodeSection> GetEnumerator()
        {
            return NodeSections.GetEnumerator();
        }

        /// <summary>
        /// Получение индекса объекта в коллекции
        /// </summary>
        public int IndexOf(NodeSection item)
        {
            return NodeSections.IndexOf(item);
        }

        /// <summary>
        /// Вставка в определенное место коллекции
        /// </summary>
        public void Insert(int index, NodeSection item)
        {
            NodeSections.Insert(index, item);
            UpdateOrderNumber();
        }

        /// <summary>
        /// Удаление из коллекции
        /// </summary>
        public bool Remove(NodeSection item)
        {
            // The section is queued before removal so SaveAsync can delete it; the result is
            // always true.
            _deletedNodeSections.Add(item);
            NodeSections.Remove(item);
            UpdateOrderNumber();
            return true;
        }

        /// <summary>
        /// Удаление по индексу
        /// </summary>
        public void RemoveAt(int index)
        {
            _deletedNodeSections.Add(NodeSections[index]);
            NodeSections.RemoveAt(index);
            UpdateOrderNumber();
        }

        /// <summary>
        /// Получить энумератор
        /// </summary>
        IEnumerator IEnumerable.GetEnumerator()
        {
            return NodeSections.GetEnumerator();
        }

        /// <summary>
        /// Сохранение всей коллекции
        /// </summary>
        public async Task SaveAsync()
        {
            // Deletes run before saves; sections that were never stored on the server are just
            // dropped.
            foreach (var item in _deletedNodeSections)
            {
                if (!item.IsNewRecord)
                {
                    await item.DeleteAsync();
                }
            }
            // Renumbered again before saving so the stored order matches the list even after
            // direct indexer assignments.
            UpdateOrderNumber();
            foreach (var item in NodeSections)
            {
                await item.SaveAsync();
            }
            // Cleared only after every delete and save completed; if one throws, the queue is
            // kept.
            _deletedNodeSections.Clear();
        }

        /// <summary>
        /// Перемещает секцию вверх
        /// </summary>
        public void MoveUp(NodeSection nodeSection)
        {
            int index = GetIndexOrThrow(nodeSection);
            // Index 0 has nothing above it, so the first section stays in place.
            if (1 <= index && index < Count)
            {
                // The swap goes through the indexer, which does not renumber; the call after the
                // swap does.
                this[index] = this[index - 1];
                this[index - 1] = nodeSection;
            }
            UpdateOrderNumber();
        }

        private int GetIndexOrThrow(NodeSection nodeSection)
        {
            int index = IndexOf(nodeSection);
            if (index == -1)
            {
                throw new ArgumentOutOfRangeException(nameof(nodeSection));
            }
            return index;
        }

        /// <summary>
        /// Перемещает секцию вниз
        /// </summary>
        public void MoveDown(NodeSection nodeSection)
        {
            int index = GetIndexOrThrow(nodeSection);
            if (0 <= index && index < Count - 1)
            {
                this[index] = this[index + 1];
                this[index + 1] = nodeSection;
            }
            UpdateOrderNumber();
        }

        private void UpdateOrderNumber()
        {
            // Numbering starts at 1 in list order: three sections get 1, 2 and 3. The counter is a
            // byte, so a 256th section wraps to 0.
            byte index = 0;
            foreach (var nodeSection in NodeSections)
            {
                nodeSection.OrderNumber = ++index;
            }
        }
    }
}
