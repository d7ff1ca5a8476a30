/*
 * Pairs a recommended state register number, kept as a string, with an optional calibration
 * interval.
 */
namespace Rallatro.Models
{
    /// <summary>
    /// Рекомендованный номер регистра состояния
    /// </summary>
    public class StateRegisterNumber
    {
        public string Number { get; set; }

        public int? CalibrationInterval { get; set; }

        public StateRegisterNumber(string number) => Number = number;
    }
}
