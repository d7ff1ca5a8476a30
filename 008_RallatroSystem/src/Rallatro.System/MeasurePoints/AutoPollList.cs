/*
 * A modifiable list of auto-poll entries with one backup-poll setting and a communication link
 * type. Changes are tracked in two places: the list's own flag, set by Add, Remove, Clear and the
 * BackupPoll setter, and each entry's IsModified. IsModified reports either one. SetUnmodified
 * clears both, so it is the call that resets tracking fully.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Rallatro.Poll;

namespace Rallatro.Core.MeasurePoints
{
    public class AutoPollList : ICollection<AutoPoll>
    {
        private readonly List<AutoPoll> list = new List<AutoPoll>();

        private bool _isModified = false;
        private BackupPollSettings _backupPoll;

        public CommunicationLink CommLinkType
        {
            get;
            internal set;
        }

        public bool IsModified
        {
            get
            {
                if (this._isModified)
                {
                    return this._isModified;
                }

                // With the list's own flag clear, the list still counts as modified if any entry
                // is.
                return this.list.Any(x => x.IsModified);
            }
            set
            {
                // Setting false clears only the list's own flag, so IsModified can still return
                // true through a modified entry.
                this._isModified = value;
            }
        }

        public BackupPollSettings BackupPoll
        {
            get
            {
                return this._backupPoll;
            }
            set
            {
                this._backupPoll = value;
                this.IsModified = true;
            }
        }

        public int Count
        {
            get
            {
                return this.list.Count;
            }
        }

        public bool IsReadOnly
        {
            get
            {
                return false;
            }
        }

        public void Add(AutoPoll item)
        {
            this.IsModified = true;
            this.list.Add(item);
        }

        public void Clear()
        {
            this.IsModified = true;
            this.list.Clear();
            // Clear also drops the backup poll, and this goes through the setter, which marks the
            // list modified again.
            this.BackupPoll = null;
        }

        public bool Contains(AutoPoll item)
        {
            return this.list.Contains(item);
        }

        public void CopyTo(AutoPoll[] array, int arrayIndex)
        {
            this.list.CopyTo(array, arrayIndex);
        }

        public IEnumerator<AutoPoll> GetEnumerator()
        {
            return this.list.GetEnumerator();
        }

        public bool Remove(AutoPoll item)
        {
            this.IsModified = true;
            // The list is marked modified even if the item was not present and Remove returns
            // false.
            return this.list.Remove(item);
        }

        System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
        {
            return this.list.GetEnumerator();
        }

        internal void SetUnmodified()
        {
            this.IsModified = false;

            foreach (var m in this.list)
            {
                m.SetUnmodified();
            }
        }
    }
}
