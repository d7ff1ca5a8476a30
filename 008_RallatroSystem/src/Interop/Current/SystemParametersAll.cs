/*
 * Serializable bundle of the system configuration sections, from log, poll and GSM modem settings
 * to calculation, messaging, update, backup, diagnostics and notification settings. It also holds
 * the default diagnostic parameters for nodes and measure points.
 */
using Rallatro.Serialization;

namespace Rallatro.Interop
{
    /// <summary>
    /// Contains all objects that represents specified categories of system configuration.
    /// </summary>
    [RallatroSerializable]
    public class SystemParametersAll
    {
        public SystemParametersLog Log;
        public SystemParametersPoll Poll;
        public SystemParametersGsmModem GsmModem;
        public SystemParametersCalcAndStorage CalcAndStorage;
        public SystemParametersMessaging Messaging;
        public SystemParametersUpdate Update;
        public SystemParametersBackupDatabase BackupDatabase;
        public SystemParametersOther Other;
        public SystemParametersDiag Diag;
        public SystemParametersIncidentNotify IncidentNotify;
        public SystemParametersSystemStateNotify SystemStateNotify;
        /// <summary>
        /// Unlike the section fields above it, DiagNode is an array of parameters rather than a
        /// single section object.
        /// </summary>
        public DiagParam[] DiagNode;
        public DiagMeasurePointDefaultParams DiagMeasurePoint;
    }
}
