/*
 * Wraps a UserDiagParam model behind setters that validate input and track changes, and provides a
 * list of such settings that tracks its own edits. Every setter writes into the model and raises
 * IsModified even when the value is unchanged. Setters that validate throw before the model is
 * touched. UserDiagSettingsCollection reports IsModified when items were inserted, removed or
 * replaced, or when any held item is modified. Its SetUnmodified clears both levels in one call.
 */
using Rallatro.Models;
using System;
using System.Collections.Generic;
using Rallatro.Core;
using Rallatro.Data;

namespace Rallatro.Diag
{
    public class UserDiagSettings
    {
        /// <summary>
        /// Every public property reads from and writes to this model. It is either supplied by
        /// internal code or built by the public constructor.
        /// </summary>
        internal UserDiagParam Model { get; private set; }

        public bool Enabled
        {
            get { return Model.Enabled; }
            // There is no validation and no equality check; any assignment marks the settings
            // modified.
            set
            {
                Model.Enabled = value;
                IsModified = true;
            }
        }

        public IncidentImportance Importance
        {
            get { return Model.Importance; }
            set
            {
                // Only Warning and Critical are accepted. Any other value throws
                // ArgumentException, and both the model and IsModified stay unchanged.
                switch (value)
                {
                    case IncidentImportance.Warning:
                    case IncidentImportance.Critical:
                        Model.Importance = value;
                        IsModified = true;
                        break;

                    default:
                        throw new ArgumentException("Разрешены только значения Warning и Critical.");
                }
            }
        }

        public string Expression
        {
            get { return Model.Expression; }
            set
            {
                // Null is rejected, but an empty string is accepted and stored.
                if (value == null)
                    throw new ArgumentNullException(nameof(value));
                Model.Expression = value;
                IsModified = true;
            }
        }

        public string ShortMessage
        {
            get { return Model.ShortMessage; }
            set
            {
                if (value == null)
                    throw new ArgumentNullException(nameof(value));
                Model.ShortMessage = value;
                IsModified = true;
            }
        }

        public string Message
        {
            get { return Model.Message; }
            set
            {
                if (value == null)
                    throw new ArgumentNullException(nameof(value));
                Model.Message = value;
                IsModified = true;
            }
        }

        public Season Seasons
        {
            get { return Model.Seasons; }
            set
            {
                // The value must equal exactly one of Winter, Summer or Demiseason. Anything else,
                // including a combination of them, throws.
                if (value != Season.Winter &&
                    value != Season.Summer &&
                    value != Season.Demiseason)
                    throw new ArgumentException("Режимы работы должны быть заданы.");
                Model.Seasons = value;
                IsModified = true;
            }
        }

        public DeviceDataType DataTypes
        {
            get { return Model.DataTypes; }
            set
            {
                // Let M be Current|Hour|Day|Month. The value needs at least one bit inside M and
                // no bit outside it. For example, Hour|Day passes, 0 fails the first test, and
                // Hour combined with any flag outside M fails the second.
                if ((value & (DeviceDataType.Current | DeviceDataType.Hour | DeviceDataType.Day | DeviceDataType.Month)) == 0 ||
                    ((value & ~(DeviceDataType.Current | DeviceDataType.Hour | DeviceDataType.Day | DeviceDataType.Month)) != 0))
                    throw new ArgumentException("Поддерживаются следующие типы данных: Current, Hour, Day, Month.");
                Model.DataTypes = value;
                IsModified = true;
            }
        }

        internal UserDiagSettings(Models.UserDiagParam model)
        {
            this.Model = model;
        }

        /// <summary>
        /// The values go straight into the new model, so none of the setter checks above apply
        /// here. IsModified also starts false.
        /// </summary>
        public UserDiagSettings(bool enabled, IncidentImportance importance, string expression, string message, string shortMessage, Season seasons, DeviceDataType dataTypes)
        {
            Model = new UserDiagParam
            {
                Enabled = enabled,
                Importance = importance,
                Expression = expression,
                Message = message,
                ShortMessage = shortMessage,
                Seasons = seasons,
                DataTypes = dataTypes,
            };
        }

        /// <summary>
        /// Set by each property setter and cleared only by SetUnmodified.
        /// </summary>
        internal bool IsModified { get; private set; }

        internal void SetUnmodified()
        {
            IsModified = false;
        }
    }

    /// <summary>
    /// A mutable list of settings whose modified state combines its own structural edits with the
    /// state of each item it holds.
    /// </summary>
    public class UserDiagSettingsCollection : IList<UserDiagSettings>
    {
        public bool IsModified
        {
            get
            {
                // A structural change short-circuits; otherwise the first modified item found
                // makes the result true.
                if (isModified)
                    return true;
                foreach (var item in innerList)
                {
                    if (item.IsModified)
                        return true;
                }

                return false;
            }
        }

        public int Count
        {
            get { return innerList.Count; }
        }

        public bool IsReadOnly
        {
            get { return false; }
        }

        /// <summary>
        /// Records inserts, removals and replacements in the list itself. Item edits are tracked on
        /// the items.
        /// </summary>
        bool isModified;
        List<UserDiagSettings> innerList = new List<UserDiagSettings>();

        internal UserDiagSettingsCollection()
        {
        }

        /// <summary>
        /// Seeding from existing settings leaves the list unmodified. A null element in the
        /// sequence is not rejected here.
        /// </summary>
        internal UserDiagSettingsCollection(IEnumerable<UserDiagSettings> settings)
        {
            if (settings == null)
                throw new ArgumentNullException(nameof(settings));
            innerList.AddRange(settings);
        }

        public void Add(UserDiagSettings item)
        {
            // Routing through Insert gives Add the same null check and modified flag.
            Insert(innerList.Count, item);
        }

        public void Insert(int index, UserDiagSettings item)
        {
            if (item == null)
                throw new ArgumentNullException(nameof(item));
            // An index outside 0..Count makes List.Insert throw before the flag is set.
            innerList.Insert(index, item);
            isModified = true;
        }

        public bool Remove(UserDiagSettings item)
        {
            // Only a removal that found the item marks the list modified.
            if (innerList.Remove(item))
            {
                isModified = true;
                return true;
            }

            return false;
        }

        public void RemoveAt(int index)
        {
            // A bad index throws from List.RemoveAt before the flag is set.
            innerList.RemoveAt(index);
            isModified = true;
        }

        public void Clear()
        {
            // Clearing an already empty list does not mark it modified.
            if (innerList.Count != 0)
            {
                innerList.Clear();
                isModified = true;
            }
        }

        public UserDiagSettings this[int index]
        {
            get { return innerList[index]; }
            set
            {
                // Assigning an element marks the list modified even when it is the same instance.
                if (value == null)
                    throw new ArgumentNullException(nameof(value));
                innerList[index] = value;
                isModified = true;
            }
        }

        public int IndexOf(UserDiagSettings item)
        {
            return innerList.IndexOf(item);
        }

        public bool Contains(UserDiagSettings item)
        {
            return innerList.Contains(item);
        }

        public void CopyTo(UserDiagSettings[] array, int arrayIndex)
        {
            innerList.CopyTo(array, arrayIndex);
        }

        public IEnumerator<UserDiagSettings> GetEnumerator()
        {
            return innerList.GetEnumerator();
        }

        System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
        {
            return innerList.GetEnumerator();
        }

        /// <summary>
        /// Only items currently in the list are reset. Items removed earlier keep their own flags.
        /// </summary>
        internal void SetUnmodified()
        {
            foreach (var item in innerList)
                item.SetUnmodified();
            isModified = false;
        }
    }
}
