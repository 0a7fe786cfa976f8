/*
 * Maps file extensions to MIME type strings through a static Hashtable filled on first access to
 * MimeTypeHash. Lookups drop one leading dot and match the extension exactly, so only lower-case
 * forms are found: "JPG" yields "application/unknown", as does any unlisted extension, while a
 * null or empty extension yields null.
 */
using System.Linq;
using System.Collections;
using System.Collections.Generic;

namespace Galsanex.Common.Lib.Net
{
    public static class MimeTypes
    {
        private static Hashtable _mimetypehash = null;

        private static Hashtable MimeTypeHash
        {
            get
            {
                if (_mimetypehash == null)
                {
                    _mimetypehash = new Hashtable();
                    PopulateMimeTypes();
                }

                return _mimetypehash;
            }
        }

        public static string DeriveFromFilename(string filename)
        {
            // Path.GetExtension keeps the dot, e.g. "photo.jpeg" gives ".jpeg" and then
            // "image/jpeg"; a name without extension gives an empty string and so null.
            var extension = System.IO.Path.GetExtension(filename);
            return GetMimeTypeByFileExtension(extension);
        }

        public static string GetMimeTypeByFileExtension(string @extension)
        {
            if (string.IsNullOrEmpty(@extension)) return null;

            if (@extension.StartsWith(".")) @extension = @extension.Remove(0, 1);

            var type = "application/unknown";
            var found_type = (string)MimeTypeHash[@extension];

            if (!string.IsNullOrEmpty(found_type)) type = found_type;

            return type;
        }

        /// <summary>
        /// Only values present in the table qualify, and of those the ones containing "text":
        /// "text/csv" does, "application/x-javascript" does not.
        /// </summary>
        public static bool IsTextType(string mimetype)
        {
            if (MimeTypeHash.ContainsValue(mimetype))
            {
                return mimetype.Contains("text");
            }

            return false;
        }

        /// <summary>
        /// Writes through MimeTypeHash without recursing, because the getter assigns the field
        /// before calling this.
        /// </summary>
        private static void PopulateMimeTypes()
        {
            MimeTypeHash["jpg"] = "image/jpeg";
            MimeTypeHash["jpeg"] = "image/jpeg";
            MimeTypeHash["jpe"] = "image/jpeg";
            MimeTypeHash["gif"] = "image/gif";
            MimeTypeHash["png"] = "image/png";
            MimeTypeHash["bmp"] = "image/bmp";

            MimeTypeHash["htm"] = "text/html";
            MimeTypeHash["html"] = "text/html";
            MimeTypeHash["txt"] = "text/plain";
            MimeTypeHash["css"] = "text/css";
            MimeTypeHash["js"] = "application/x-javascript";
            MimeTypeHash["ics"] = "text/calendar";
            MimeTypeHash["csv"] = "text/csv";
            MimeTypeHash["tsv"] = "text/tab-separated-values";

            MimeTypeHash["xml"] = "application/xml";
            MimeTypeHash["zip"] = "application/zip";

            MimeTypeHash["xls"] = "application/x-excel";
            MimeTypeHash["doc"] = "application/msword";
            MimeTypeHash["ppt"] = "application/x-mspowerpoint";
            MimeTypeHash["pdf"] = "application/pdf";
        }
    }
}
