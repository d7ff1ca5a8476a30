/*
 * Maps a Karat parameter system name to its two-digit hexadecimal cell code, which is the code
 * byte that ConvertParamCodesForKarat in K20Archive decodes, written out in hex. The letter gives
 * the second digit (E 0, G 1, P 2, T 3, F 4, U 5, D 6, C 7) and the channel number minus one gives
 * the first. Names containing worktime pass through unchanged, and any name outside these letters
 * with channels 1 to 9 throws.
 */
using System;
using System.Linq;

namespace Rallatro.Plugins.ValtaVo
{
    /// <summary>
    /// Драйвер представляет собой класс, реализующий обмен с устройством по протоколу.
    /// </summary>
    public class KaratDriver : Driver
    {
        /// <summary>
        /// Конструктор класса.
        /// </summary>
        /// <param name="server">Межпроцессный прокси-объект.</param>
        public KaratDriver(Rallatro.RallatroServer server) : base(server)
        { }

        /// <summary>
        /// Возвращает код ячейки для заданного параметра.
        /// </summary>
        /// <param name="paramName">Системное имя параметра.</param>
        public override string GetCellCode(string paramName)
        {
            // Matched by substring, so worktime and the numbered worktime1 to worktime4 built by
            // GetWorkTimeParamSystemName are all returned as they are, before the table lookup.
            if (paramName.Contains("worktime"))
            {
                return paramName;
            }
            // Example: T3 has letter code 3 and channel 3, giving 23, and E1 gives 00.
            switch (paramName)
            {
                case "E1": return "00";
                case "E2": return "10";
                case "E3": return "20";
                case "E4": return "30";
                case "E5": return "40";
                case "E6": return "50";
                case "E7": return "60";
                case "E8": return "70";
                case "E9": return "80";
                case "G1": return "01";
                case "G2": return "11";
                case "G3": return "21";
                case "G4": return "31";
                case "G5": return "41";
                case "G6": return "51";
                case "G7": return "61";
                case "G8": return "71";
                case "G9": return "81";
                case "P1": return "02";
                case "P2": return "12";
                case "P3": return "22";
                case "P4": return "32";
                case "P5": return "42";
                case "P6": return "52";
                case "P7": return "62";
                case "P8": return "72";
                case "P9": return "82";
                case "T1": return "03";
                case "T2": return "13";
                case "T3": return "23";
                case "T4": return "33";
                case "T5": return "43";
                case "T6": return "53";
                case "T7": return "63";
                case "T8": return "73";
                case "T9": return "83";
                case "F1": return "04";
                case "F2": return "14";
                case "F3": return "24";
                case "F4": return "34";
                case "F5": return "44";
                case "F6": return "54";
                case "F7": return "64";
                case "F8": return "74";
                case "F9": return "84";
                case "U1": return "05";
                case "U2": return "15";
                case "U3": return "25";
                case "U4": return "35";
                case "U5": return "45";
                case "U6": return "55";
                case "U7": return "65";
                case "U8": return "75";
                case "U9": return "85";
                case "D1": return "06";
                case "D2": return "16";
                case "D3": return "26";
                case "D4": return "36";
                case "D5": return "46";
                case "D6": return "56";
                case "D7": return "66";
                case "D8": return "76";
                case "D9": return "86";
                case "C1": return "07";
                case "C2": return "17";
                case "C3": return "27";
                case "C4": return "37";
                case "C5": return "47";
                case "C6": return "57";
                case "C7": return "67";
                case "C8": return "77";
                case "C9": return "87";
                // An unknown name throws here, whereas Karat307Driver returns it unchanged.
                default:
                    throw new Exception("Код ячейки для параметра " + paramName + " не найден.");
            }
        }
    }
}
