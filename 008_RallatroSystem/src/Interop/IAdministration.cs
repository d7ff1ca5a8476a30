/*
 * Parameter shapes for fetching log files and for backing up the database to a named directory.
 */
using System;

namespace Rallatro.Interop
{
	[Rallatro.Serialization.RallatroSerializable]
	public class GetLogFilesRequestParameters
	{
		public string FileName;
		/// <summary>
		/// Starts as true, so a request that only sets FileName still has this flag on unless the
		/// caller clears it.
		/// </summary>
		public bool GetListOnly = true;
		/// <summary>
		/// Left unset, this is 0.
		/// </summary>
		public int LastNBytes;
	}

	[Rallatro.Serialization.RallatroSerializable]
	public class GetLogFilesResponseParameters
	{
		public LogFileInfo[] Files;
		public byte[] FileData;
	}

	[Rallatro.Serialization.RallatroSerializable]
	public class LogFileInfo
	{
		public string Name;
		public long Size;
		public DateTime Modified;
	}

	[Rallatro.Serialization.RallatroSerializable]
	public class BackupDataBaseRequestParameters
	{
		public string BackupDirectory;
	}
}
