// A plain stand-in for the DevExpress PDF processor (DevExpress.Pdf): it joins the documents it is
// given one after another, byte for byte, with no PDF structure.
using System.IO;

namespace DevExpress.Pdf
{
    public class PdfDocumentProcessor
    {
        private readonly MemoryStream content = new MemoryStream();

        public void LoadDocument(Stream stream)
        {
            content.SetLength(0);
            AppendDocument(stream);
        }

        /// <summary>Adds the whole of the stream's document (read from its start).</summary>
        public void AppendDocument(Stream stream)
        {
            if (stream.CanSeek) stream.Position = 0;
            stream.CopyTo(content);
        }

        public void SaveDocument(Stream stream)
        {
            content.WriteTo(stream);
        }
    }
}
