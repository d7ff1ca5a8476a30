/*
 * Describes a stored file by identifier, name, timestamps, hash bytes, length and a public flag,
 * with no logic.
 */
using System;
using Rallatro.Serialization;

namespace Rallatro.Interop
{
    [RallatroSerializable]
    public class NodeFileObject
    {
        public int Id { get; set; }
        public string FileName { get; set; }
        public DateTime CreationTime { get; set; }
        public DateTime LastWriteTime { get; set; }
        public byte[] Hash { get; set; }
        /// <summary>
        /// Length is an int, so it cannot hold values above int.MaxValue.
        /// </summary>
        public int Length { get; set; }
        public bool PublicFile { get; set; }
    };
}
