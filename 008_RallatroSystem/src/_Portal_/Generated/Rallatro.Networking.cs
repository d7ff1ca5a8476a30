/*
 * Declares the closed-connection callback, which takes a disconnection code, and the
 * RequestProcessingError codes, where 3 and 4 are unassigned.
 */
using System.Runtime.CompilerServices;
namespace Rallatro.Networking
{
    delegate void ClosedHandler(Administration.DisconnectionCode disconnectionCode);
    public enum RequestProcessingError : int
    {
        None = 0, 
        UserError = 1, 
        UnhandledException = 2, 
        AccessDenied = 5, 
    }
}
