/*
 * Parses a .k20 archive file into parameter names, a record-by-parameter table of doubles and
 * device details, then hands them out either as a DataTable for preview or as ArchiveData records
 * for import. Read must run first: it loads the whole file into the stream field, and every
 * private reader then addresses fixed or computed byte offsets in it. paramCount, recordCount and
 * Type have to be set before the later offsets can be computed. Each one-byte parameter code
 * becomes a system name through one of three mappings, chosen by the device-type byte (Karat or
 * Elf) and, for Elf, by the syst byte (new or old). For old Elf archives the H-prefixed names are
 * renamed to numbered worktime names only on copies, when names or data are handed out, so the
 * fields keep the decoded names.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Data;
using Rallatro.Data;
using System.IO;

namespace Rallatro.Plugins.ValtaVo
{
    /// <summary>
    /// Предоставляет методы для работы с .k20 архивами.
    /// </summary>
    public class K20Archive : Archive
    {
        /// <summary>
        /// Number of bytes skipped between the end of the archive parameters block and the device
        /// name; ReadDeviceName, ReadDeviceSerialNumber and both size helpers add it to their
        /// offsets.
        /// </summary>
        private const int WIDTH_COLUMN_SIZE = 124;
        /// <summary>
        /// Absolute offset of the first length-prefixed parameter name; the value block and
        /// everything after it are located by adding block sizes to this offset.
        /// </summary>
        private const int PARAM_NAMES_POSITION = 57;
        /// <summary>
        /// Value of the syst byte at offset 9 that marks a new Elf archive; GetParamSystemNames
        /// also uses it to pick the new Elf code mapping.
        /// </summary>
        private const int NEW_ELF_CODE = 133;
        /// <summary>
        /// The only other syst value that GetIsNewElf accepts for an Elf device; any third value
        /// makes Read throw.
        /// </summary>
        private const int OLD_ELF_CODE = 5;

        /// <summary>
        /// Indexed [record, parameter], although the file stores the values parameter by parameter;
        /// ReadParamValues transposes them.
        /// </summary>
        private double[,] ParamValues; //значения параметров

        /// <summary>
        /// Parallel to ParamNames and to the second index of ParamValues; an entry equal to "Date"
        /// marks the timestamp column.
        /// </summary>
        private string[] ParamSystemNames; //системные имена параметров

        private string[] ParamNames; //местные имена параметров

        public DeviceType Device; //тип устройства

        /// <summary>
        /// Set only when Device is Elf; for Karat it keeps its default false, so GetData and
        /// GetSystemParamNames test Device as well.
        /// </summary>
        public bool isNewElf;  // Определяет, какого типа архив 

        private int paramCount;

        private int recordCount;

        /// <summary>
        /// Holds the whole file after Read; each reader below passes an absolute offset into it.
        /// </summary>
        private MemoryStream stream;

        /// <summary>
        /// Конструктор класса.
        /// </summary>
        /// <param name="fileName">Полное имя архива.</param>
        public K20Archive(string fileName)
        {
            // Only stores the path; nothing is read until Read is called.
            FileName = fileName;
        }

        #region публичные методы

        /// <summary>
        /// Содержит значения архивных параметров.
        /// </summary>
        internal override DataTable GetDataForPreview()
        {
            // Columns come from the raw system names, not the worktime-renamed ones, and are
            // filled by position below, so column j holds parameter j.
            DataTable table = CreateSchema(ParamSystemNames);
            for (int i = 0; i < recordCount; i++)
            {
                DataRow row = table.NewRow();
                for (int j = 0; j < paramCount; j++)
                {
                    if (ParamSystemNames[j] == "Date")
                    {
                        // Date is stored as an OLE Automation date in a double, so it is
                        // converted; every other value goes into a float column.
                        row[j] = DateTime.FromOADate(ParamValues[i, j]);
                    }
                    else
                    {
                        row[j] = ParamValues[i, j];
                    }
                }

                table.Rows.Add(row);
            }

            return table;
        }

        /// <summary>
        /// Содержит значения архивных параметров для импорта.
        /// </summary>
        internal override ArchiveData GetData()
        {
            string[] paramSystemNames;
            double[,] paramValues;

            // For an old Elf archive the names and values are cloned before renaming and clamping,
            // so ParamSystemNames and ParamValues stay as decoded and each call starts from the
            // same input.
            if (Device == DeviceType.Elf && isNewElf == false)
            {
                paramSystemNames = ParamSystemNames.Clone() as string[];
                paramValues = ParamValues.Clone() as double[,];
                PrepareWorkTimesForOldElf(ref paramSystemNames, ref paramValues);
            }
            else
            {
                // Other archives use the fields directly; the loop below only reads them.
                paramSystemNames = ParamSystemNames;
                paramValues = ParamValues;
            }

            ArchiveData data = new ArchiveData();
            List<ArchiveDataRecord> list = new List<ArchiveDataRecord>(recordCount);

            for (int i = 0; i < recordCount; i++)
            {
                ArchiveDataRecord record = new ArchiveDataRecord();
                List<double?> parms = new List<double?>(paramCount);

                for (int j = 0; j < paramCount; j++)
                {
                    double value = paramValues[i, j];

                    // The Date value becomes the record timestamp and is left out of Params, which
                    // keeps Params aligned with paramNames, filtered the same way below.
                    if (paramSystemNames[j] == "Date")
                    {
                        record.DateTime = DateTime.FromOADate(value);
                        // Dates outside 1900-01-01 to 2079-06-06 inclusive are rejected; for
                        // example, a stored 0.0 converts to 1899-12-30 and throws.
                        if (record.DateTime < new DateTime(1900, 1, 1) || record.DateTime > new DateTime(2079, 6, 6))
                        {
                            throw new UserException("Формат архива .k20 некорректен. Недопустимое значение параметра Date " + record.DateTime);
                        }
                        continue;
                    }
                    
                    parms.Add(value);
                }

                record.Params = parms;
                list.Add(record);
            }

            data.Data = list.ToArray();
            // Filtering on the same name gives paramNames the same order and count as each
            // record's Params.
            data.paramNames = paramSystemNames.Where<string>(name => name != "Date").ToArray();
            return data;
        }
        #endregion

        #region метод, устанавливающий уникальные имена объемных расходов и t (для архивов старого ЭЛЬФа)

        /// <summary>
        /// Renames, on the passed copies, the first H-prefixed name for each second character to
        /// worktime1, worktime2 and so on in order of appearance; a later name with an already used
        /// character keeps its H name. For characters '1' and '2' it also caps each row of the
        /// renamed column at the value of the next column whose name contains the same prefix.
        /// Example: Date, H1/, H1\ become Date, worktime1, H1\, and column 1 is lowered to column 2
        /// wherever it is larger.
        /// </summary>
        private void PrepareWorkTimesForOldElf(ref string[] names, ref double[,] values)
        {
            int i = 0;
            List<char> used = new List<char>();

            for (int j = 0; j < names.Length; j++)
            {
                if (names[j].Length > 1 && names[j][0] == 'H')
                {
                    char index = names[j][1];

                    if (!used.Contains(index))
                    {
                        i++;
                        names[j] = string.Format("worktime{0}", i);
                        used.Add(index);

                        if (index == '1' || index == '2')   //проверка и при необходимости корректировка Наработки
                        {
                            // The search starts after j in ParamSystemNames and returns 0 when
                            // nothing matches, which the check below excludes.
                            int foundParamIndex = FindParamBySubstringInSystemNames("H" + index, j);

                            if (foundParamIndex > 1)
                            {
                                for (int k = 0; k < values.GetLength(0); k++)
                                {
                                    if (values[k, j] > values[k, foundParamIndex])
                                        values[k, j] = values[k, foundParamIndex];
                                }
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Names-only counterpart used by GetSystemParamNames: the first H name for each second
        /// character becomes worktime1, worktime2 and so on, and every later name with that
        /// character receives the same worktime name, so Date, H1/, H1\ become Date, worktime1,
        /// worktime1.
        /// </summary>
        private void PrepareWorkTimesForOldElf(ref string[] names)
        {
            int i = 0;
            Dictionary<char, string> used = new Dictionary<char, string>();

            for (int j = 0; j < names.Length; j++)
            {
                if (names[j].Length > 1 && names[j][0] == 'H')
                {
                    char index = names[j][1];

                    if (!used.ContainsKey(index))
                    {
                        i++;
                        names[j] = string.Format("worktime{0}", i);
                        used.Add(index, names[j]);
                    }
                    else
                    {
                        names[j] = used[index];
                    }
                }
            }
        }

        /// <summary>
        /// Returns the index of the first name after startIndex that contains param as a substring,
        /// or 0 when none does; the search starts at startIndex + 1 with startIndex never negative,
        /// so 0 cannot be a real match.
        /// </summary>
        private int FindParamBySubstringInSystemNames(string param, int startIndex)
        {
            string[] _names = ParamSystemNames;
            for (int i = startIndex + 1; i < _names.Length; i++)
            {
                if (_names[i].Contains(param))
                {
                    return i;
                }
            }

            return 0;
        }

        #endregion

        #region создание схемы таблицы

        /// <summary>
        /// Builds one column per parameter: a DateTime column for a name equal to DATE ignoring
        /// case, otherwise a float column. A repeated name gets the first free numeric suffix from
        /// 2 to 8, so three V1/ parameters give columns V1/, V1/ 2 and V1/ 3.
        /// </summary>
        private DataTable CreateSchema(string[] names)
        {
            DataTable table = new DataTable("table");

            for (int i = 0; i < paramCount; i++)
            {
                if (names[i].ToUpper() == "DATE")
                {
                    table.Columns.Add(names[i], typeof(DateTime));
                    continue;
                }

                if (table.Columns.Contains(names[i]))
                {
                    for (int j = 2; j < 9; j++)
                    {
                        if (!table.Columns.Contains(names[i] + " " + j))
                        {
                            table.Columns.Add(names[i] + " " + j, typeof(float));
                            break;
                        }
                    }
                }
                else
                {
                    table.Columns.Add(names[i], typeof(float));
                }
            }

            return table;
        }

        #endregion

        /// <summary>
        /// Old Elf names are cloned and renamed by the names-only PrepareWorkTimesForOldElf; other
        /// archives get a new list copied from ParamSystemNames, so changing the list leaves the
        /// field untouched.
        /// </summary>
        internal override List<string> GetSystemParamNames()
        {
            string[] paramsSystemNames;
            if (Device == DeviceType.Elf && isNewElf == false)
            {
                paramsSystemNames = ParamSystemNames.Clone() as string[];
                PrepareWorkTimesForOldElf(ref paramsSystemNames);
            }
            else
            {
                paramsSystemNames = ParamSystemNames;
            }

            return new List<string>(paramsSystemNames);
        }

        /// <summary>
        /// Entry i lines up with parameter i: Date is shown as Дата, and any other as its local
        /// name followed by the system name in parentheses, so a local name T with system name t1/
        /// shows as T (t1/).
        /// </summary>
        internal override List<string> GetParamNamesForPreview()
        {
            List<string> res = GetSystemParamNames();

            List<string> namesForShow = new List<string>();
            for (int i = 0; i < paramCount; i++)
            {
                if (res[i] == "Date")
                {
                    namesForShow.Add("Дата");
                    continue;
                }

                namesForShow.Add(ParamNames[i] + " (" + res[i] + ")");
            }

            return namesForShow;
        }

        /// <summary>
        /// Loads the whole file into one buffer sized from the stream length.
        /// </summary>
        private byte[] GetDataFromFile(string file)
        {
            byte[] data;

            using (FileStream stream = System.IO.File.OpenRead(file))
            {
                data = new byte[stream.Length];
                stream.Read(data, 0, (int)stream.Length);
            }

            return data;
        }

        /// <summary>
        /// Order matters: the counts come first because every offset after the parameter codes
        /// depends on them, and Type must be set before the device name, serial number and date
        /// period are read, since the size of the archive parameters block in front of them depends
        /// on Type.
        /// </summary>
        internal override void Read()
        {
            byte[] source = GetDataFromFile(FileName);

            stream = new MemoryStream(source);

            paramCount = ReadParamCount();
            recordCount = ReadRecordCount();

            Type = GetArchiveType();

            // Interval archives (type byte 0x09) decode in GetArchiveType but are refused here.
            if (Type == DeviceDataType.Hour || Type == DeviceDataType.Day || Type == DeviceDataType.Month || Type == DeviceDataType.Totals)
            {
                Device = GetDeviceType();

                if (Device == DeviceType.Elf)
                {
                    // For an Elf device a syst byte other than NEW_ELF_CODE or OLD_ELF_CODE stops
                    // the read here with an exception.
                    isNewElf = GetIsNewElf();
                }

                ParamNames = ReadParamNames();
                ParamValues = ReadParamValues();

                DeviceName = ReadDeviceName();
                DeviceSerialNumber = ReadDeviceSerialNumber();
                // For Karat, decoding a worktime code reads the device name again through
                // ReadDeviceName, which needs Type to be set.
                ParamSystemNames = GetParamSystemNames();

                // GetDatePeriod throws when no parameter decodes to Date, so after a successful
                // Read every archive has a Date column, which GetData relies on for record
                // timestamps.
                DataPeriod = GetDatePeriod();
            }
            else
            {
                throw new Exception("Реализована работа только с часовыми, суточными, месячными архивами и интеграторами.");
            }
        }

        /// <summary>
        /// Decodes the names and values again from the stream instead of using the fields, then
        /// scans the first Date column for its earliest and latest timestamps and joins them as
        /// short dates with a dash.
        /// </summary>
        private string GetDatePeriod()
        {
            string[] names = GetParamSystemNames();
            double[,] values = ReadParamValues();

            // Runs before the scan, so a missing Date parameter fails with a clear message instead
            // of yielding the MaxValue and MinValue starting values.
            CheckDateParam();

            DateTime minDateTime = DateTime.MaxValue;
            DateTime maxDateTime = DateTime.MinValue;

            for (int i = 0; i < names.Length; i++)
            {
                if (names[i] == "Date")
                {
                    for (int j = 0; j < values.GetLength(0); j++)
                    {
                        DateTime timeValue = DateTime.FromOADate(values[j, i]);

                        if (timeValue < minDateTime)
                        {
                            minDateTime = timeValue;
                        }

                        if (timeValue > maxDateTime)
                        {
                            maxDateTime = timeValue;
                        }
                    }
                    break;
                }
            }

            return minDateTime.ToShortDateString() + " - " + maxDateTime.ToShortDateString();
        }

        private void CheckDateParam()
        {
            string[] names = GetParamSystemNames();
            foreach (string name in names)
            {
                if (name == "Date")
                {
                    return;
                }
            }

            throw new UserException("Формат архива .k20 некорректен. Отсутствует параметр Date");
        }

        /// <summary>
        /// Picks one of three code mappings: Karat by device type, otherwise Elf split by the syst
        /// byte, where only NEW_ELF_CODE selects the new mapping and any other value falls to the
        /// old one.
        /// </summary>
        private string[] GetParamSystemNames()
        {
            int[] paramCodes = ReadParamCodes();
            string[] systemNames = new string[paramCodes.Length];

            if (GetDeviceType() == DeviceType.Karat)
            {
                for (int i = 0; i < paramCodes.Length; i++)
                {
                    systemNames[i] = ConvertParamCodesForKarat(paramCodes[i]);
                }
                return systemNames;
            }

            if (ReadSyst() == NEW_ELF_CODE)
            {
                for (int i = 0; i < paramCodes.Length; i++)
                {
                    systemNames[i] = ConvertParamCodesForNewElf(paramCodes[i]);
                }

                // New Elf codes with low nibble 13 all decode to plain worktime, so they are
                // numbered here to make them distinct.
                NumberWorkTimeForNewElf(ref systemNames);
            }
            else
            {
                for (int i = 0; i < paramCodes.Length; i++)
                {
                    // Old Elf temperature codes need the full code list to find their related
                    // volume flow.
                    systemNames[i] = ConvertParamCodesForOldElf(paramCodes[i], paramCodes);
                }
            }

            return systemNames;
        }

        /// <summary>
        /// Renames each worktime name, ignoring case, to worktime1, worktime2 and so on in order of
        /// position.
        /// </summary>
        private void NumberWorkTimeForNewElf(ref string[] systemNames)
        {
            int i = 1;
            for (int j = 0; j < systemNames.Length; j++)
            {
                if (systemNames[j].ToLower() == "worktime")
                {
                    systemNames[j] = string.Format("worktime{0}", i);
                    i++;
                }
            }
        }

        /// <summary>
        /// The low nibble picks the quantity letter and the high nibble the channel, shown
        /// one-based: code 0x23 gives T and channel 2, so T3. Low nibbles 14 and 13 ignore the
        /// channel and yield Date or a worktime name; 8 to 12 and 15 throw.
        /// </summary>
        private string ConvertParamCodesForKarat(int code)
        {
            int numberParam = code & 0x0F;
            int numberChannel = code & 0xF0;
            numberChannel = numberChannel >> 4;

            string res = string.Empty;

            switch (numberParam)
            {
                case 0:
                    res += "E";
                    break;
                case 1:
                    res += "G";
                    break;
                case 2:
                    res += "P";
                    break;
                case 3:
                    res += "T";
                    break;
                case 4:
                    res += "F";
                    break;
                case 5:
                    res += "U";
                    break;
                case 6:
                    res += "D";
                    break;
                case 7:
                    res += "C";
                    break;
                case 14:
                    return "Date";
                case 13:
                    return GetWorkTimeParamSystemName();
                default:
                    throw new UserException(string.Format("Формат архива .k20 некорректен. Недопустимый код параметра 0x{0:X}", code));
            }

            return res + (numberChannel + 1);
        }

        /// <summary>
        /// Low nibbles 11, 14 and 13 are matched first, whatever the high nibble. Other codes must
        /// match exactly: the low nibble gives the quantity (0 Q, 1 G, 2 P, 3 t, 4 V) and the high
        /// nibble the pipe, 0 to 3 as 1/, 1\, 2/, 2\ and 8 to B as o, b, c, d, plus C as n for P, t
        /// and V; C uses four codes of its own. Example: 0x23 gives t2/.
        /// </summary>
        private string ConvertParamCodesForNewElf(int code)
        {
            switch (code & 0x0F)
            {
                case 11:
                    return "Нештатная ситуация";
                case 14:
                    return "Date";
                case 13:
                    return "worktime";
            }

            switch (code)
            {
                case 0x00:
                    return "Q1/";
                case 0x10:
                    return "Q1\\";
                case 0x20:
                    return "Q2/";
                case 0x30:
                    return "Q2\\";
                case 0x80:
                    return "Qo";
                case 0x90:
                    return "Qb";
                case 0xA0:
                    return "Qc";
                case 0xB0:
                    return "Qd";
                case 0x01:
                    return "G1/";
                case 0x11:
                    return "G1\\";
                case 0x21:
                    return "G2/";
                case 0x31:
                    return "G2\\";
                case 0x81:
                    return "Go";
                case 0x91:
                    return "Gb";
                case 0xA1:
                    return "Gc";
                case 0xB1:
                    return "Gd";
                case 0x02:
                    return "P1/";
                case 0x12:
                    return "P1\\";
                case 0x22:
                    return "P2/";
                case 0x32:
                    return "P2\\";
                case 0x82:
                    return "Po";
                case 0x92:
                    return "Pb";
                case 0xA2:
                    return "Pc";
                case 0xB2:
                    return "Pd";
                case 0xC2:
                    return "Pn";
                case 0x03:
                    return "t1/";
                case 0x13:
                    return "t1\\";
                case 0x23:
                    return "t2/";
                case 0x33:
                    return "t2\\";
                case 0x83:
                    return "to";
                case 0x93:
                    return "tb";
                case 0xA3:
                    return "tc";
                case 0xB3:
                    return "td";
                case 0xC3:
                    return "tn";
                case 0x04:
                    return "V1/";
                case 0x14:
                    return "V1\\";
                case 0x24:
                    return "V2/";
                case 0x34:
                    return "V2\\";
                case 0x84:
                    return "Vo";
                case 0x94:
                    return "Vb";
                case 0xA4:
                    return "Vc";
                case 0xB4:
                    return "Vd";
                case 0xC4:
                    return "Vn";
                case 0x16:
                    return "C1";
                case 0x56:
                    return "C2";
                case 0x96:
                    return "C3";
                case 0xD6:
                    return "C-";
                default:
                    throw new UserException(string.Format("Формат архива .k20 некорректен. Недопустимый код параметра 0x{0:X}", code));
            }
        }

        /// <summary>
        /// Builds the volume-flow code that shares bits 4 and 5 with the temperature and compares
        /// it with the low six bits of each code, returning the first full code that matches.
        /// Example: temperature 0x53 gives (0x53 &amp; 0x30) | 0x04 = 0x14, so 0x14, 0x54, 0x94 or
        /// 0xD4 match, whichever comes first in the list.
        /// </summary>
        private int GetRelateConsumptionParamByTemperature(int tempCode, int[] paramCode)
        {
            int consumptionCode = (tempCode & 0x30) | 0x04;

            foreach (int code in paramCode)
            {
                if ((code & 0x3F) == consumptionCode)
                {
                    return code;
                }
            }

            // Without a matching volume flow the pipe of the temperature cannot be decided, so the
            // archive is rejected.
            throw new UserException(string.Format("Формат архива .k20 некорректен. Не найден связанный Объемный расход для параметра температуры. Код температуры: 0x{0:X}", tempCode));
        }

        private string ConvertTemperatureCodeForOldElf(int code, int[] paramCode)
        {
            // хотя бы два честных температурных датчика говорят нам номер трубопровода 
            switch (code)
            {
                case 0x13:
                    return "t1/";
                case 0x43:
                    return "t1\\";
                case 0xB3:
                    return "t2/";
                case 0xE3:
                    return "t2\\";
            }

            // ищем связанный объемный расход (в одном канале которого живет температурный датчик)
            int paramNumber = GetRelateConsumptionParamByTemperature(code, paramCode);

            // The temperature takes the pipe suffix of its related volume flow, grouped the same
            // way as the V codes in ConvertParamCodesForOldElf; continuing the example, a related
            // 0x94 gives t1\.
            switch (paramNumber)
            {
                case 0x04:
                case 0x44:
                case 0x84:
                    return "t1/";
                case 0x14:
                case 0x54:
                case 0x94:
                    return "t1\\";
                case 0x24:
                case 0x64:
                case 0xA4:
                    return "t2/";
                case 0x34:
                case 0x74:
                case 0xB4:
                    return "t2\\";
                case 0xC4:
                    return "to";
                case 0xD4:
                    return "tb";
                case 0xE4:
                    return "tc";
                case 0xF4:
                    return "td";
                default:
                    throw new UserException(string.Format("Формат архива .k20 некорректен. Недопустимый код параметра 0x{0:X}", paramNumber));
            }
        }

        /// <summary>
        /// Low nibbles 3, 12 and 14 are handled first for any high nibble. For other codes the low
        /// nibble gives the quantity (0 Q, 4 V, 0xA Наработка, 0xF C, 0xD H) and the high nibble
        /// the pipe: 0, 4, 8 give 1/; 1, 5, 9 give 1\; 2, 6, A give 2/; 3, 7, B give 2\; C to F
        /// give o, b, c, d. Наработка and C use only high nibbles 3, 7, B and F. Example: 0x5D
        /// gives H1\, which PrepareWorkTimesForOldElf renames later.
        /// </summary>
        private string ConvertParamCodesForOldElf(int code, int[] paramCode)
        {
            switch (code & 0x0F)
            {
                case 3:
                    return ConvertTemperatureCodeForOldElf(code, paramCode);
                case 12:
                    return "Пустой идентификатор";
                case 14:
                    return "Date";
            }

            switch (code)
            {
                case 0x00:
                case 0x40:
                case 0x80:
                    return "Q1/";
                case 0x10:
                case 0x50:
                case 0x90:
                    return "Q1\\";
                case 0x20:
                case 0x60:
                case 0xA0:
                    return "Q2/";
                case 0x30:
                case 0x70:
                case 0xB0:
                    return "Q2\\";
                case 0xC0:
                    return "Qo";
                case 0xD0:
                    return "Qb";
                case 0xE0:
                    return "Qc";
                case 0xF0:
                    return "Qd";
                case 0x04:
                case 0x44:
                case 0x84:
                    return "V1/";
                case 0x14:
                case 0x54:
                case 0x94:
                    return "V1\\";
                case 0x24:
                case 0x64:
                case 0xA4:
                    return "V2/";
                case 0x34:
                case 0x74:
                case 0xB4:
                    return "V2\\";
                case 0xC4:
                    return "Vo";
                case 0xD4:
                    return "Vb";
                case 0xE4:
                    return "Vc";
                case 0xF4:
                    return "Vd";
                case 0x3A:
                    return "Наработка C1";
                case 0x7A:
                    return "Наработка C2";
                case 0xBA:
                    return "Наработка C3";
                case 0xFA:
                    return "Наработка C-";
                case 0x3F:
                    return "C1";
                case 0x7F:
                    return "C2";
                case 0xBF:
                    return "C3";
                case 0xFF:
                    return "C-";
                case 0x0D:
                case 0x4D:
                case 0x8D:
                    return "H1/";
                case 0x1D:
                case 0x5D:
                case 0x9D:
                    return "H1\\";
                case 0x2D:
                case 0x6D:
                case 0xAD:
                    return "H2/";
                case 0x3D:
                case 0x7D:
                case 0xBD:
                    return "H2\\";
                case 0xCD:
                    return "Ho";
                case 0xDD:
                    return "Hb";
                case 0xED:
                    return "Hc";
                case 0xFD:
                    return "Hd";
                default:
                    throw new UserException(string.Format("Формат архива .k20 некорректен. Недопустимый код параметра 0x{0:X}", code));
            }
        }

        /// <summary>
        /// Models are matched by substring and the order matters: КАРАТ-011 and КАРАТ-М also
        /// contain КАРАТ, so they are tested first to get a numbered name such as worktime2; any
        /// other name containing КАРАТ gets plain worktime.
        /// </summary>
        private string GetWorkTimeParamSystemName()
        {
            string deviceModel = ReadDeviceName();
            if (deviceModel.Contains("КАРАТ-011") || deviceModel.Contains("КАРАТ-М"))
            {
                return "worktime" + GetSubsystemNumberForKarat();
            }

            if (deviceModel.Contains("КАРАТ МОД.2001") || deviceModel.Contains("КАРАТ-2001") || deviceModel.Contains("КАРАТ"))
            {
                return "worktime";
            }

            throw new UserException("Формат архива .k20 некорректен. Неподдерживаемая модель устройства " + deviceModel);
        }

        /// <summary>
        /// Maps the syst byte to subsystem 1 to 4; the accepted values rise in steps of 16, so 216
        /// gives 2.
        /// </summary>
        private int GetSubsystemNumberForKarat()
        {
            int sub = ReadSyst();
            switch (sub)
            {
                case 200:
                    return 1;
                case 216:
                    return 2;
                case 232:
                    return 3;
                case 248:
                    return 4;
                default:
                    throw new UserException(string.Format("Формат архива .k20 некорректен. Недопустимый номер подсистемы для КАРАТа 0x{0:X}", sub));
            }
        }

        /// <summary>
        /// Определяет, является ли архив архивом нового ЭЛЬФа.
        /// NEW_ELF_CODE - архив нового ЭЛЬФа, OLD_ELF_CODE - архив старого ЭЛЬФа.
        /// </summary>
        private bool GetIsNewElf()
        {
            int code = ReadSyst();

            if (code == NEW_ELF_CODE)
            {
                return true;
            }
            else if (code == OLD_ELF_CODE)
            {
                return false;
            }
            else
            {
                throw new Exception(string.Format("Недопустимая версия ЭЛЬФа (параметр syst={0})", code));
            }
        }

        /// <summary>
        /// ReadDeviceType already rejects any byte other than 0x00 and 0x01.
        /// </summary>
        private DeviceType GetDeviceType()
        {
            int deviceCode = ReadDeviceType();

            switch (deviceCode)
            {
                case 0x00:
                    return DeviceType.Elf;
                case 0x01:
                    return DeviceType.Karat;
                default:
                    throw new UserException("Формат архива .k20 некорректен. Недопустимый тип устройства deviceType: " + deviceCode);
            }
        }

        /// <summary>
        /// Only the five listed type bytes decode; Read then accepts only Hour, Day, Month and
        /// Totals.
        /// </summary>
        private DeviceDataType GetArchiveType()
        {
            int dataType = ReadArchiveType();

            switch (dataType)
            {
                case 0x09:
                    return DeviceDataType.Interval;
                case 0x19:
                    return DeviceDataType.Totals;
                case 0x1A:
                    return DeviceDataType.Month;
                case 0x1B:
                    return DeviceDataType.Day;
                case 0x1C:
                    return DeviceDataType.Hour;
                default:
                    throw new UserException("Формат архива .k20 некорректен. Недопустимый тип архива archiveType: " + dataType);
            }
        }

        /// <summary>
        /// The stored count is offset by 100: only 101 to 131 are accepted, so an archive has 1 to
        /// 31 parameters, and a stored 105 gives 5.
        /// </summary>
        private int ReadParamCount()
        {
            ushort paramCount = stream.ReadUInt16(0);

            if (paramCount <= 100 || paramCount > (100 + 31))
            {
                throw new UserException(string.Format("Формат архива .k20 некорректен. Значение параметра CCount ({0}) должно быть > 100 и < 132", paramCount));
            }
            else
            {
                return paramCount - 100;
            }
        }

        /// <summary>
        /// A zero record count is rejected, which also keeps GetDatePeriod from returning its
        /// starting sentinel dates.
        /// </summary>
        private int ReadRecordCount()
        {
            ushort recordCount = stream.ReadUInt16(2);

            if (recordCount == 0)
            {
                throw new UserException(string.Format("Формат архива .k20 некорректен. Значение параметра ICount ({0}) должно быть > 0", recordCount));
            }

            return recordCount;
        }

        private int ReadArchiveType()
        {
            return stream.ReadByte(7);
        }

        /// <summary>
        /// Byte at offset 9, read as the Elf version by GetIsNewElf and GetParamSystemNames and as
        /// the subsystem code by GetSubsystemNumberForKarat.
        /// </summary>
        private int ReadSyst()
        {
            return stream.ReadByte(9);
        }

        /// <summary>
        /// 0x00 - прибор Эльф
        /// 0x01 - прибор Карат
        /// </summary>
        private int ReadDeviceType()
        {
            int type = stream.ReadByte(12);
            if (type != 0x00 && type != 0x01)
            {
                throw new UserException("Формат архива .k20 некорректен. Недопустимый тип прибора TypePb=" + type);
            }

            return type;
        }

        /// <summary>
        /// One code byte per parameter from offset 14, so with 31 parameters the last code sits at
        /// offset 44.
        /// </summary>
        private int[] ReadParamCodes()
        {
            int[] codes = new int[paramCount];

            for (int i = 0, j = 14; i < paramCount; i++, j++)
            {
                codes[i] = stream.ReadByte(j);
            }

            return codes;
        }

        /// <summary>
        /// Each name is a length byte followed by that many bytes; names of lengths 4 and 2 occupy
        /// offsets 57 to 61 and 62 to 64.
        /// </summary>
        private string[] ReadParamNames()
        {
            string[] names = new string[paramCount];

            for (int i = 0, k = PARAM_NAMES_POSITION; i < paramCount; i++)
            {
                //читаем длину строки
                int size = stream.ReadByte(k);
                k = k + 1;

                //читаем строку
                names[i] = stream.ReadString(k, size);
                k = k + size;
            }

            return names;
        }

        /// <summary>
        /// Values start right after the names and are stored parameter by parameter, 8 bytes each:
        /// with 3 records, parameter 0 fills the first 24 bytes and parameter 1 starts at start +
        /// 24.
        /// </summary>
        private double[,] ReadParamValues()
        {
            double[,] param = new double[recordCount, paramCount];

            int startPosition = PARAM_NAMES_POSITION + GetParamNamesSize();
            for (int i = 0; i < paramCount; i++)
            {
                for (int j = 0; j < recordCount; j++)
                {
                    param[j, i] = stream.ReadDouble(startPosition);
                    startPosition = startPosition + 8;
                }
            }

            return param;
        }

        private string ReadDeviceName()
        {
            // Layout after the names: the value block, the archive parameters block, 124 skipped
            // bytes, then the length-prefixed device name.
            int position = PARAM_NAMES_POSITION + GetParamNamesSize() + GetParamValueSize() + GetArchiveParamsBlockSize() + WIDTH_COLUMN_SIZE;
            int size = stream.ReadByte(position);

            position += 1;
            return stream.ReadString(position, size);
        }

        private string ReadDeviceSerialNumber()
        {
            // The serial number follows the device name and a second length-prefixed field, each
            // skipped as its length byte plus its text; an empty serial number throws.
            int position = PARAM_NAMES_POSITION + GetParamNamesSize() + GetParamValueSize() + GetArchiveParamsBlockSize() + WIDTH_COLUMN_SIZE + GetDeviceNameSize() + GetDeviceLabelSize();
            int size = stream.ReadByte(position);

            position += 1;

            if (size == 0)
            {
                throw new UserException("Формат архива .k20 некорректен. Отсутствует серийный номер устройства (SpeedSerNum)");
            }

            return stream.ReadString(position, size);
        }

        private int GetDeviceNameSize()
        {
            int position = PARAM_NAMES_POSITION + GetParamNamesSize() + GetParamValueSize() + GetArchiveParamsBlockSize() + WIDTH_COLUMN_SIZE;
            int size = stream.ReadByte(position);

            return 1 + size;
        }

        private int GetDeviceLabelSize()
        {
            int position = PARAM_NAMES_POSITION + GetParamNamesSize() + GetParamValueSize() + GetArchiveParamsBlockSize() + WIDTH_COLUMN_SIZE + GetDeviceNameSize();
            int size = stream.ReadByte(position);

            return 1 + size;
        }

        /// <summary>
        /// For Day and Month archives the block has two sections, each led by a 16-bit count: the
        /// first holds paramCount × count doubles plus paramCount × count bytes, the second
        /// paramCount × count doubles. Example: 3 parameters with counts 2 and 1 give 2 + 48 + 6 =
        /// 56, then 56 + 2 + 24 = 82 bytes. Other archive types take one byte per parameter per
        /// record.
        /// </summary>
        private int GetArchiveParamsBlockSize()
        {
            if (Type == DeviceDataType.Day || Type == DeviceDataType.Month)
            {
                int position = PARAM_NAMES_POSITION + GetParamNamesSize() + GetParamValueSize();
                int size = stream.ReadUInt16(position);

                int bufSize = (2 + paramCount * size * 8) + (paramCount * size);

                int sizeResolutions = stream.ReadUInt16(position + bufSize);
                bufSize += 2 + paramCount * sizeResolutions * 8;

                return bufSize;
            }
            
            return paramCount * recordCount;
        }

        /// <summary>
        /// Walks the length-prefixed names, counting each length byte plus its text; names of
        /// lengths 4 and 2 give 8.
        /// </summary>
        private int GetParamNamesSize()
        {
            int i = PARAM_NAMES_POSITION;

            for (int j = 0; j < paramCount; j++)
            {
                int size = stream.ReadByte(i);

                i = i + 1 + size;
            }

            return i - PARAM_NAMES_POSITION;
        }

        /// <summary>
        /// Each value is an 8-byte double, matching the stride used in ReadParamValues.
        /// </summary>
        private int GetParamValueSize()
        {
            return paramCount * recordCount * 8;
        }
    }
}
