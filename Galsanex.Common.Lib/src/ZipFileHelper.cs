/*
 * Builds a zip archive in memory from name and byte pairs, and lists the entries of an uploaded
 * zip.
 */
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Web;

namespace Galsanex.Common.Lib
{
    public class ZipFileEntry
    {
        public string Filename { get; set; }
        public byte[] FileBytes { get; set; }
    }

    public class ZipHelper
    {
        public static MemoryStream CreateFromStreams(List<ZipFileEntry> Files)
        {
            MemoryStream memstream = new MemoryStream();

            // leaveOpen is true so disposing the archive writes the central directory without
            // closing memstream; the caller owns the returned stream.
            using (ZipArchive archive = new ZipArchive(memstream, ZipArchiveMode.Create, true))
            {
                foreach (var file in Files)
                {
                    ZipArchiveEntry zipEntry = archive.CreateEntry(file.Filename);

                    using (Stream entryStream = zipEntry.Open())
                    {
                        // Copy the memory stream into the zip entry stream
                        entryStream.Write(file.FileBytes, 0, file.FileBytes.Length);
                    }
                }
            }

            // Rewound so the caller reads the finished zip from its first byte.
            memstream.Position = 0;

            return memstream;
        }


        public static List<ZipArchiveEntry> Unzip(HttpPostedFile file)
        {
            // The archive is not disposed, so the returned entries can still be opened; they read
            // from the upload's input stream.
            var archive = new ZipArchive(file.InputStream);

            return archive.Entries.ToList();
        }

    }
}
