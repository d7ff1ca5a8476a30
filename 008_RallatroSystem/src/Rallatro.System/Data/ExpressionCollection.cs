/*
 * Keeps a list of ParameterExpression items and records whether it was changed after construction.
 * Add, Clear and a successful Remove set IsModified to true, and nothing in this class sets it
 * back to false. The constructor seeds items without touching the flag, so a freshly loaded
 * collection reads as unmodified.
 */
using Rallatro.Models;
using System;
using System.Collections;
using System.Collections.Generic;

namespace Rallatro.Data
{
    public class ExpressionCollection : ICollection<ParameterExpression>
    {
        public bool IsModified { get; private set; }

        public int Count => _innerList.Count;
        public bool IsReadOnly => false;

        public void Add(ParameterExpression item)
        {
            _innerList.Add(item);
            IsModified = true;
        }

        public void Clear()
        {
            _innerList.Clear();
            // Clear marks the collection modified even when it was already empty.
            IsModified = true;
        }
       
        public bool Remove(ParameterExpression item)
        {
            var r = _innerList.Remove(item);
            // Only a removal that found the item sets the flag; removing an absent item leaves
            // IsModified as it was.
            if (r)
            {
                IsModified = true;
            }

            return r;
        }

        public bool Contains(ParameterExpression item)
        {
            return _innerList.Contains(item);
        }
        
        public void CopyTo(ParameterExpression[] array, int arrayIndex)
        {
            _innerList.CopyTo(array, arrayIndex);
        }
        
        public IEnumerator<ParameterExpression> GetEnumerator()
        {
            return ((IEnumerable<ParameterExpression>)_innerList).GetEnumerator();
        }
        
        IEnumerator IEnumerable.GetEnumerator()
        {
            return ((IEnumerable<ParameterExpression>)_innerList).GetEnumerator();
        }

        private readonly List<ParameterExpression> _innerList = new List<ParameterExpression>();

        internal ExpressionCollection(IEnumerable<ParameterExpression> parameters)
        {
            // List.AddRange throws ArgumentNullException if parameters is null, so a null source
            // fails here.
            _innerList.AddRange(parameters);
        }
    }
}
