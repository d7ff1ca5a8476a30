/*
 * Abstract base for a place that updates come from. Subclasses check that it can be reached, read
 * a named file into memory, or download one to a local path, with each file chosen by processor
 * architecture and name.
 */
using System.Threading.Tasks;

namespace Rallatro.UpdateService.Core
{
	/// <summary>
	/// Представляет источник обновлений.
	/// </summary>
	abstract class UpdateSource
	{
		public abstract Task CheckAvailability();
		public abstract Task<byte[]> ReadFile(ProcessorArchitectureType processorArchitecture, string fileName);
		public abstract Task DownloadFile(ProcessorArchitectureType processorArchitecture, string fileName, string destinationFileName, DownloadProgressCallback downloadProgressCallback);

		public delegate void DownloadProgressCallback(DownloadProgressEventArgs e);
		/// <summary>
		/// Cancel is the only writable member and is left for the callback to set. The callback
		/// itself may be null, as SelfUpdater passes null.
		/// </summary>
		public class DownloadProgressEventArgs
		{
			public long DownloadedBytes { get; private set; }
			public bool Cancel { get; set; }

			public DownloadProgressEventArgs(long downloadedBytes)
			{
				this.DownloadedBytes = downloadedBytes;
			}
		}
	}
}
