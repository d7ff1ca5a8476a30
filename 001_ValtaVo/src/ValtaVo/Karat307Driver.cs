/*
 * Maps a parameter system name to the two-digit hexadecimal cell code used for it in the exchange
 * with this device. Codes follow one pattern per family: the first digit picks the family and the
 * second is the one-based index minus one, so V10 gives 19 and G16 gives 2F. Each family runs from
 * index 1 to 16, filling all sixteen codes of its first digit. A name with no mapping is returned
 * unchanged, so the caller gets the name itself back as the code.
 */
namespace Rallatro.Plugins.ValtaVo
{
    /// <summary>
    /// Драйвер представляет собой класс, реализующий обмен с устройством по протоколу.
    /// </summary>
    public class Karat307Driver : Driver
    {
        /// <summary>
        /// Конструктор класса.
        /// </summary>
        /// <param name="server">Межпроцессный прокси-объект.</param>
        public Karat307Driver(Rallatro.RallatroServer server) : base(server)
        { }

        /// <summary>
        /// Возвращает код ячейки для заданного параметра.
        /// </summary>
        /// <param name="paramName">Системное имя параметра.</param>
        public override string GetCellCode(string paramName)
        {
            // Family digits: V 1, G 2, T 3, P 4, Q 5, C1_ to C4_ 6 to 9 and Наработка B; the five
            // special T names at the end use D1 to D5 instead of an index. Matching is exact and
            // case-sensitive, so V01 or v1 falls to the default branch.
            switch (paramName)
            {
                // The second digit is the index minus one in hex, so V1 gives 10 and V11 gives 1A.
                case "V1": return "10";
                case "V2": return "11";
                case "V3": return "12";
                case "V4": return "13";
                case "V5": return "14";
                case "V6": return "15";
                case "V7": return "16";
                case "V8": return "17";
                case "V9": return "18";
                case "V10": return "19";
                case "V11": return "1A";
                case "V12": return "1B";
                case "V13": return "1C";
                case "V14": return "1D";
                case "V15": return "1E";
                case "V16": return "1F";
                case "G1": return "20";
                case "G2": return "21";
                case "G3": return "22";
                case "G4": return "23";
                case "G5": return "24";
                case "G6": return "25";
                case "G7": return "26";
                case "G8": return "27";
                case "G9": return "28";
                case "G10": return "29";
                case "G11": return "2A";
                case "G12": return "2B";
                case "G13": return "2C";
                case "G14": return "2D";
                case "G15": return "2E";
                case "G16": return "2F";
                case "P1": return "40";
                case "P2": return "41";
                case "P3": return "42";
                case "P4": return "43";
                case "P5": return "44";
                case "P6": return "45";
                case "P7": return "46";
                case "P8": return "47";
                case "P9": return "48";
                case "P10": return "49";
                case "P11": return "4A";
                case "P12": return "4B";
                case "P13": return "4C";
                case "P14": return "4D";
                case "P15": return "4E";
                case "P16": return "4F";
                case "Q1": return "50";
                case "Q2": return "51";
                case "Q3": return "52";
                case "Q4": return "53";
                case "Q5": return "54";
                case "Q6": return "55";
                case "Q7": return "56";
                case "Q8": return "57";
                case "Q9": return "58";
                case "Q10": return "59";
                case "Q11": return "5A";
                case "Q12": return "5B";
                case "Q13": return "5C";
                case "Q14": return "5D";
                case "Q15": return "5E";
                case "Q16": return "5F";
                // For C names the digit after C picks the family (C1_ gives 6, C4_ gives 9) and
                // the number after the underscore gives the second digit, so C2_5 gives 74 and
                // C4_16 gives 9F.
                case "C1_1": return "60";
                case "C1_2": return "61";
                case "C1_3": return "62";
                case "C1_4": return "63";
                case "C1_5": return "64";
                case "C1_6": return "65";
                case "C1_7": return "66";
                case "C1_8": return "67";
                case "C1_9": return "68";
                case "C1_10": return "69";
                case "C1_11": return "6A";
                case "C1_12": return "6B";
                case "C1_13": return "6C";
                case "C1_14": return "6D";
                case "C1_15": return "6E";
                case "C1_16": return "6F";
                case "C2_1": return "70";
                case "C2_2": return "71";
                case "C2_3": return "72";
                case "C2_4": return "73";
                case "C2_5": return "74";
                case "C2_6": return "75";
                case "C2_7": return "76";
                case "C2_8": return "77";
                case "C2_9": return "78";
                case "C2_10": return "79";
                case "C2_11": return "7A";
                case "C2_12": return "7B";
                case "C2_13": return "7C";
                case "C2_14": return "7D";
                case "C2_15": return "7E";
                case "C2_16": return "7F";
                case "C3_1": return "80";
                case "C3_2": return "81";
                case "C3_3": return "82";
                case "C3_4": return "83";
                case "C3_5": return "84";
                case "C3_6": return "85";
                case "C3_7": return "86";
                case "C3_8": return "87";
                case "C3_9": return "88";
                case "C3_10": return "89";
                case "C3_11": return "8A";
                case "C3_12": return "8B";
                case "C3_13": return "8C";
                case "C3_14": return "8D";
                case "C3_15": return "8E";
                case "C3_16": return "8F";
                case "C4_1": return "90";
                case "C4_2": return "91";
                case "C4_3": return "92";
                case "C4_4": return "93";
                case "C4_5": return "94";
                case "C4_6": return "95";
                case "C4_7": return "96";
                case "C4_8": return "97";
                case "C4_9": return "98";
                case "C4_10": return "99";
                case "C4_11": return "9A";
                case "C4_12": return "9B";
                case "C4_13": return "9C";
                case "C4_14": return "9D";
                case "C4_15": return "9E";
                case "C4_16": return "9F";
                // Наработка 1 to 16 map to B0 to BF; Наработка 11 gives BA. The name has to match
                // exactly, including the single space before the number.
                case "Наработка 1": return "B0";
                case "Наработка 2": return "B1";
                case "Наработка 3": return "B2";
                case "Наработка 4": return "B3";
                case "Наработка 5": return "B4";
                case "Наработка 6": return "B5";
                case "Наработка 7": return "B6";
                case "Наработка 8": return "B7";
                case "Наработка 9": return "B8";
                case "Наработка 10": return "B9";
                case "Наработка 11": return "BA";
                case "Наработка 12": return "BB";
                case "Наработка 13": return "BC";
                case "Наработка 14": return "BD";
                case "Наработка 15": return "BE";
                case "Наработка 16": return "BF";
                // Temperatures take family digit 3, between G and P, although they are listed
                // after the other families; T12 gives 3B.
                case "T1": return "30";
                case "T2": return "31";
                case "T3": return "32";
                case "T4": return "33";
                case "T5": return "34";
                case "T6": return "35";
                case "T7": return "36";
                case "T8": return "37";
                case "T9": return "38";
                case "T10": return "39";
                case "T11": return "3A";
                case "T12": return "3B";
                case "T13": return "3C";
                case "T14": return "3D";
                case "T15": return "3E";
                case "T16": return "3F";
                // These five names carry no index and take the fixed codes D1 to D5 in the listed
                // order.
                case "Tmin": return "D1";
                case "Tmax": return "D2";
                case "Tdt": return "D3";
                case "Tф": return "D4";
                case "Tэп": return "D5";
                // An unknown name is returned unchanged rather than rejected, unlike KaratDriver,
                // which throws.
                default: return paramName;
            }
        }
    }
}
