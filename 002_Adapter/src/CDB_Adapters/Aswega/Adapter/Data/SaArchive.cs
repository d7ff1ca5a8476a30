/*
 * Parses a block of daily device records into Sa94_2_201Record objects. GetArchive wraps the bytes
 * in a BinaryReader, reads every record into a list and disposes the reader on return. The parsed
 * list remains, and GetDataForImport hands it out as an array. Each record has a fixed 64-byte
 * layout: a skipped byte, a three-byte BCD date and fifteen four-byte device floats, three of
 * which are skipped.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.ComponentModel;
using Rallatro.Data;
using Rallatro.Plugins;
using System.IO;

namespace Rallatro.Plugins.AswegaAdapter
{
    /// <summary>
    /// One day's values. Each Description gives the column caption with its unit.
    /// </summary>
    public class Sa94_2_201Record
    {
        [Description("дата время")]
        public DateTime DateTime;
        
        [Description("E, МВт*ч")]
        public float E;
        [Description("T1, °С")]
        public float T1;
        [Description("T2, °С")]
        public float T2;
        [Description("T3, °С")]
        public float T3;
        [Description("P, кВт")]
        public float P;
        [Description("p2, МПА")]
        public float P1;
        [Description("p2, МПа")]
        public float P2;
        [Description("V1, т")]
        public float V1;
        [Description("V2, т")]
        public float V2;
        [Description("M1, т")]
        public float M1;
        [Description("M2, т")]
        public float M2;
        [Description("Трабч, ч")]
        public float WorkTime;
    }

    class SaArchive: IDisposable
    {
        byte[] dataBlock;

        List<Sa94_2_201Record> data;

        BinaryReader reader;
        
        public string DeviceSeries { get; protected set; }

        public string FileName { get; protected set; }

        public string DeviceName { get; protected set; }

        public string DeviceSerialNumber { get; protected set; }

        public DeviceDataType Type { get; protected set; }

        public string DataPeriod { get; protected set; }

        private SaArchive(byte[] dataBlock)
        {
            this.dataBlock = dataBlock;

            MemoryStream ms = new MemoryStream(dataBlock);
            reader = new BinaryReader(ms);
        }

        private void Read()
        {
              ReadDayData();
        }

        private void ReadDayData()
        {
            data = new List<Sa94_2_201Record>();

            // Reads until the stream ends. A tail shorter than 64 bytes makes ReadBytes return a
            // short array, and the index access that follows throws IndexOutOfRangeException.
            while (this.reader.BaseStream.Position < this.reader.BaseStream.Length)
            {
                Sa94_2_201Record record = new Sa94_2_201Record();

                reader.ReadByte();
                byte[] date = reader.ReadBytes(3);
                 DeviceDateTime meterDateTime= new DeviceDateTime();
                // The date bytes run day, month, year in BCD, and the time stays at midnight.
                // Bytes 0x15, 0x03, 0x24 give 15 March 2024, with the year 24 widened by
                // GetYearLongForm.
                meterDateTime.Day = BcdConverter.ToDecimal(date[0]);
                meterDateTime.Month = BcdConverter.ToDecimal(date[1]);
                meterDateTime.Year = BcdConverter.ToDecimal(date[2]);
                
                record.DateTime = meterDateTime.ToDateTime();

                record.E = SA2Single(reader.ReadBytes(4));
                reader.ReadBytes(4);
                reader.ReadBytes(4);
                record.T1 = SA2Single(reader.ReadBytes(4));
                record.T2 = SA2Single(reader.ReadBytes(4));
                record.T3 = SA2Single(reader.ReadBytes(4));
                record.P = SA2Single(reader.ReadBytes(4));
                record.P1 = SA2Single(reader.ReadBytes(4));
                record.P2 = SA2Single(reader.ReadBytes(4));
                record.V1 = SA2Single(reader.ReadBytes(4));
                record.V2 = SA2Single(reader.ReadBytes(4));
                record.M1 = SA2Single(reader.ReadBytes(4));
                record.M2 = SA2Single(reader.ReadBytes(4));
                record.WorkTime = SA2Single(reader.ReadBytes(4));
                reader.ReadBytes(4);

                data.Add(record);
            }
        }

        /// <summary>
        /// Converts a four-byte device float to an IEEE single. Byte 0 is the exponent, biased 2
        /// higher than in IEEE, and bytes 1 to 3 hold the sign and mantissa from high to low.
        /// Example: 81 00 00 00 gives exponent 7F and the IEEE value 3F800000, which is 1.0.
        /// </summary>
        protected static float SA2Single(byte[] data)
        {
            byte bits = 0;
            bits = (byte)(data[1] & 0x80);
            // Exponents 0 and 1 become 0, giving zero or a denormal. This line also writes into
            // the caller's array.
            data[0] = ((data[0] & 0xFE) == 0x00) ? (byte)0 : (byte)(data[0] - 2);
            data = new byte[] { 
                                  data[3],
                                  data[2],
                                  (byte)(((data[0] & 0x01) * 0x80) | (data[1] & 0x7F)),
                                  (byte)((((data[0] & 0xFE) >> 1) | bits))
                              };

            return BitConverter.ToSingle(data, 0);
        }

        public void Dispose()
        {
            if (reader != null)
                reader.Dispose();
        }

        internal static SaArchive GetArchive(byte[] dataBlock)
        {
            using (SaArchive archive = new SaArchive(dataBlock))
            {
                archive.Read();
                return archive;
            }
        }

        internal Sa94_2_201Record[] GetDataForImport()
        {
            return this.data.ToArray();
        }
    }
}
