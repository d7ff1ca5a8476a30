/*
 * Update reply that wraps only the update check result.
 */
using Rallatro.Models.Update;

namespace Rallatro.Interop
{
    public class UpdateSystemResponseParameters
    {
        public CheckUpdateResult CheckUpdateResult { get; set; }
    }
}
