/*
 * Bundles a file with the nodes it is linked to and its tag ids.
 */
using Rallatro.Models;
using Rallatro.Models.Inventory.Files;
using System.Collections.Generic;

namespace Rallatro.Interop
{
    public class FileDTO
    {
        public File File { get; set; }

        /// <summary>
        /// Starts as an empty collection, so adding to it needs no null check.
        /// </summary>
        public ICollection<NodeFileInfo> Nodes { get; set; } = new System.Collections.ObjectModel.Collection<NodeFileInfo>();

        public int[] Tags { get; set; }
    }
}
