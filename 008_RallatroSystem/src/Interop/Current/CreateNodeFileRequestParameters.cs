/*
 * Serializable request that names a file to create for a node, with the file's last write time and
 * a public flag.
 */
using System;
using Rallatro.Serialization;

namespace Rallatro.Interop
{
    [RallatroSerializable]
    public class CreateNodeFileRequestParameters
    {
        public int NodeId;
        public string FileName;
        public DateTime LastWriteTime;
        public bool PublicFile;
    }
}
