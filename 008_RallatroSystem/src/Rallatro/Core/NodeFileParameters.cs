/*
 * Keeps pending publicity changes for stored files of a node, one entry per file id.
 * ChangePublicity records each file's latest flag, Deleted drops a file's entry, GetList returns a
 * snapshot array, and SetUnmodified discards every entry. IsModified is true exactly when at least
 * one entry is pending.
 */
using System.Collections.Generic;
using System.Linq;

namespace Rallatro.Core
{
    using Rallatro.Interop;
    using System;

    /// <summary>
    /// Параметры файлов объекта.
    /// </summary>
    internal class NodeFileParameters
    {
        /// <summary>
        /// Параметры публичности файлов.
        /// </summary>
        private readonly List<PublicFileParameters> _publicFileParameters = new List<PublicFileParameters>();

        public bool IsModified
        {
            get
            {
                return _publicFileParameters.Any();
            }
        }

        public void SetUnmodified()
        {
            _publicFileParameters.Clear();
        }

        public void ChangePublicity(NodeFile nodeFile)
        {
            if (nodeFile is null)
            {
                throw new ArgumentNullException(nameof(nodeFile));
            }

            // A file not yet saved gets no entry, so only stored files ever produce publicity
            // changes.
            if (nodeFile.IsNewRecord)
            {
                return;
            }

            // Reusing the entry for the same id keeps it unique. For example, setting a file
            // public and then private leaves one entry with PublicFile false.
            var parameters = _publicFileParameters.FirstOrDefault(x => x.Id == nodeFile.Id);
            if (parameters is null)
            {
                parameters = new PublicFileParameters { Id = nodeFile.Id };
                _publicFileParameters.Add(parameters);
            }

            parameters.PublicFile = nodeFile.IsPublic;
        }

        internal void Deleted(NodeFile nodeFile)
        {
            // Once a file is deleted, its pending publicity change is dropped with it.
            _publicFileParameters.RemoveAll(x => x.Id == nodeFile.Id);
        }

        internal PublicFileParameters[] GetList()
        {
            return _publicFileParameters.ToArray();
        }
    }
}
