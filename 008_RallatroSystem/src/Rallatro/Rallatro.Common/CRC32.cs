using System;
using System.IO;

namespace Rallatro.Common
{
   /// <summary>
   /// Represents 32-bit cyclic redundancy check (CRC).
   /// </summary>
   /// <remarks>If simple CRC 32 computation needed, just use static methods <see cref="Rallatro.Common.CRC32.crc32File"/> or <see cref="Rallatro.Common.CRC32.crc32Array"/>.</remarks>
   public class CRC32
   {
      /// <summary>
      /// The register starts as all ones and Checksum inverts it on output, as standard CRC-32
      /// does.
      /// </summary>
      const uint initialValue = 0xFFFFFFFFu;
      private uint checksumInt;

      /// <summary>
      /// Gets calculated CRC.
      /// </summary>
      public uint Checksum
      {
         get
         {
            // Reading does not end the computation; more data may still be processed afterwards.
            return ~checksumInt;
         }
      }

      private uint[] crcTable = new uint[256];

      /// <summary>
      /// Initializes a new instance of the <see cref="CRC32"/> class with specified polynomial.
      /// </summary>
      /// <param name="crcPoly">Polynomial for CRC calculation.</param>
      public CRC32 (uint crcPoly)
      {
         // Builds a reflected table by shifting right, so crcPoly must be given in reflected form,
         // as the default is.
         for (uint index = 0; index < 256; index++)
         {
            uint element = index;
            for (int j = 0; j < 8; j++)
            {
               if ((element & 1) != 0)
               {
                  element = (element >> 1) ^ crcPoly;
               }
               else
               {
                  element = element >> 1;
               }
            }
            crcTable[index] = element;
         }

         Reset ();
      }

      /// <summary>
      /// Initializes a new instance of the <see cref="CRC32"/> class.
      /// </summary>
      public CRC32 ()
         : this (0xEDB88320u)
      {
      }

      /// <summary>
      /// Resets the CRC value.
      /// </summary>
      public void Reset ()
      {
         // Right after Reset, Checksum is 0, because the inverted all-ones register is zero.
         checksumInt = initialValue;
      }

      /// <summary>
      /// Updates checksum using specified data block.
      /// </summary>
      /// <param name="data">The data block for checksum calculation.</param>
      /// <param name="index">The index of first bite in block for calculation.</param>
      /// <param name="count">The count of bytes in block for calculation.</param>
      public void ProcessData (byte[] data, int index, int count)
      {
         if (data == null)
         {
            throw new ArgumentNullException ("data");
         }

         // Negative counts are rejected, and a zero count leaves the checksum unchanged. An index
         // range outside the array surfaces as IndexOutOfRangeException from data[i].
         if (count < 0)
         {
            throw new ArgumentOutOfRangeException ("count", count, "Количество байт должно быть положительным.");
         }

         for (int i = index; i < (index + count); i++)
         {
            // The low byte of register XOR input selects the table entry, which is XORed with the
            // register shifted right by 8.
            checksumInt = (uint)(crcTable[(checksumInt ^ data[i]) & 0xff] ^ (checksumInt >> 8));
         }
      }

      /// <summary>
      /// Updates checksum using specified data block.
      /// </summary>
      /// <param name="data">The data block for checksum calculation.</param>
      /// <param name="count">The count of bytes in block for calculation.</param>
      public void ProcessData (byte[] data, int count)
      {
         ProcessData (data, 0, count);
      }

      /// <summary>
      /// Updates checksum using specified data block.
      /// </summary>
      /// <param name="data">The data block for checksum calculation.</param>
      public void ProcessData (byte[] data)
      {
         ProcessData (data, 0, data.Length);
      }

      /// <summary>
      /// Calculates CRC 32 for whole file.
      /// </summary>
      /// <param name="fileName">The file name (full path).</param>
      /// <returns>CRC value.</returns>
      public static uint crc32File (string fileName)
      {
         if (fileName == null)
         {
            throw new ArgumentNullException ("fileName");
         }

         CRC32 crc = new CRC32 ();

         using (FileStream fileStream = new FileStream (fileName, FileMode.Open, FileAccess.Read, FileShare.Read))
         {
            byte[] buffer = new byte[4096];

            // Reads 4096-byte chunks until Read returns 0. Only bytesRead bytes are passed on, so
            // short reads are handled.
            for (; ; )
            {
               int bytesRead = fileStream.Read (buffer, 0, buffer.Length);

               if (bytesRead == 0)
               {
                  break;
               }

               crc.ProcessData (buffer, bytesRead);
            }
         }

         return crc.Checksum;
      }

      /// <summary>
      /// Calculates CRC 32 for specified array.
      /// </summary>
      /// <param name="buffer">The buffer of bytes with data.</param>
      /// <returns>CRC value.</returns>
      public static uint crc32Array (byte[] buffer)
      {
         if (buffer == null)
         {
            throw new ArgumentNullException ("buffer");
         }

         CRC32 crc = new CRC32 ();

         crc.ProcessData (buffer);

         return crc.Checksum;
      }
   }
}
