/*
 * Serializable request that names the poll session whose log is wanted.
 */
using Rallatro.Serialization;

namespace Rallatro.Interop
{
    [RallatroSerializable]
    public class GetPollSessionLogRequestParameters
    {
        public int PollSessionId;
    }
}
