/*
 * Result of a file download request, holding only a URI string.
 */
using System;
using Rallatro.Models;

namespace Rallatro.Interop
{
    public class DownloadFileResult
    {
        public string Uri { get; set; }
    }
}
