/*
 * Exposes a read-only trustee identifier and system flag, plus four settable allow-all switches
 * for diagrams, reports, nodes and dashboards.
 */
namespace Rallatro.Administration
{
    public interface ITrustee
    {
        int TrusteeId { get; }
        bool AllowAllDiagrams { get; set; }
        bool AllowAllReports { get; set; }
        bool AllowAllNodes { get; set; }
        bool AllowAllDashboards { get; set; }
        bool IsSystem { get; }
    }
}
