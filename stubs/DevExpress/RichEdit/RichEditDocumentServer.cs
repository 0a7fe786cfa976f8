// A plain stand-in for the DevExpress rich-text engine (DevExpress.XtraRichEdit): a document is held
// as the RTF text it was loaded with. Saving writes that text back; exporting to PDF writes the
// document's plain text (control words left out); a mail merge fills each MERGEFIELD field with the
// value of its column in the chosen data record.
using System;
using System.Data;
using System.IO;
using System.Text;
using System.Text.RegularExpressions;
using DevExpress.XtraRichEdit.API.Native;

namespace DevExpress.XtraRichEdit
{
    public enum DocumentFormat { Rtf, Doc }

    public class RichEditDocumentServer : IDisposable
    {
        public RichEditDocumentServer() { Document = new Document(); }

        public Document Document { get; }

        /// <summary>The document as RTF.</summary>
        public string RtfText { get { return Document.RtfText; } set { Document.RtfText = value; } }

        public RichEditDocumentServerOptions Options { get; } = new RichEditDocumentServerOptions();

        public void LoadDocument(Stream stream, DocumentFormat format)
        {
            Document.RtfText = new StreamReader(stream, Encoding.UTF8).ReadToEnd();
        }

        public void SaveDocument(Stream stream, DocumentFormat format)
        {
            Write(stream, Document.RtfText);
        }

        /// <summary>Writes the document's plain text (UTF-8); no PDF layout.</summary>
        public void ExportToPdf(Stream stream)
        {
            Write(stream, Document.Text);
        }

        public MailMergeOptions CreateMailMergeOptions() { return new MailMergeOptions(); }

        /// <summary>
        /// Writes the document with each MERGEFIELD field replaced by the value of the column it
        /// names in the record at FirstRecordIndex (empty when the column or record is missing).
        /// </summary>
        public void MailMerge(MailMergeOptions options, Stream output, DocumentFormat format)
        {
            var table = options.DataSource as DataTable;
            DataRow row = table != null && options.FirstRecordIndex < table.Rows.Count ? table.Rows[options.FirstRecordIndex] : null;
            Write(output, RtfReader.ReplaceFields(Document.RtfText ?? "", name =>
                row != null && row.Table.Columns.Contains(name) && row[name] != DBNull.Value ? RtfReader.Escape(Convert.ToString(row[name])) : ""));
        }

        private static void Write(Stream stream, string text)
        {
            var bytes = Encoding.UTF8.GetBytes(text ?? "");
            stream.Write(bytes, 0, bytes.Length);
        }

        public void Dispose() { }
    }

    public class Document
    {
        /// <summary>The document as RTF.</summary>
        public string RtfText { get; set; }

        /// <summary>The document's plain text.</summary>
        public string Text { get { return RtfReader.ToPlainText(RtfText); } }

        public CharacterProperties DefaultCharacterProperties { get; } = new CharacterProperties();
    }

    public class CharacterProperties
    {
        public string FontName { get; set; }
        public float? FontSize { get; set; }
    }

    public class RichEditDocumentServerOptions
    {
        public ExportOptions Export { get; } = new ExportOptions();
    }

    public class ExportOptions
    {
        public HtmlExportOptions Html { get; } = new HtmlExportOptions();
    }

    public class HtmlExportOptions
    {
        public bool EmbedImages { get; set; }
    }

    /// <summary>Reading RTF text: its fields and its plain text.</summary>
    internal static class RtfReader
    {
        /// <summary>Replaces every {\field ...} group that holds a MERGEFIELD instruction with the value given for its name.</summary>
        public static string ReplaceFields(string rtf, Func<string, string> valueOf)
        {
            var sb = new StringBuilder();
            int i = 0;
            while (i < rtf.Length)
            {
                int start = rtf.IndexOf("{\\field", i, StringComparison.Ordinal);
                if (start < 0) { sb.Append(rtf, i, rtf.Length - i); break; }
                int end = GroupEnd(rtf, start);
                var m = Regex.Match(rtf.Substring(start, end - start), "MERGEFIELD\\s+\"?([^\\s\"\\\\}]+)");
                sb.Append(rtf, i, start - i);
                if (m.Success) sb.Append(valueOf(m.Groups[1].Value));
                else sb.Append(rtf, start, end - start);
                i = end;
            }
            return sb.ToString();
        }

        /// <summary>The index just past the group that opens at start.</summary>
        private static int GroupEnd(string rtf, int start)
        {
            int depth = 0;
            for (int i = start; i < rtf.Length; i++)
            {
                if (rtf[i] == '\\') { i++; continue; }
                if (rtf[i] == '{') depth++;
                else if (rtf[i] == '}' && --depth == 0) return i + 1;
            }
            return rtf.Length;
        }

        public static string Escape(string text)
        {
            return text.Replace("\\", "\\\\").Replace("{", "\\{").Replace("}", "\\}").Replace("\r\n", "\\par ").Replace("\n", "\\par ");
        }

        /// <summary>The text of RTF: destinations ({\*...}, font and colour tables) left out, \par as a new line, control words dropped.</summary>
        public static string ToPlainText(string rtf)
        {
            if (string.IsNullOrEmpty(rtf) || !rtf.StartsWith("{\\rtf")) return rtf ?? "";
            var sb = new StringBuilder();
            int skipDepth = -1, depth = 0;
            for (int i = 0; i < rtf.Length; i++)
            {
                char c = rtf[i];
                if (c == '{') { depth++; continue; }
                if (c == '}') { if (depth-- == skipDepth) skipDepth = -1; continue; }
                if (c == '\\')
                {
                    var m = Regex.Match(rtf.Substring(i), "^\\\\([a-z]+)(-?\\d+)? ?|^\\\\(.)");
                    string word = m.Groups[1].Value;
                    if (skipDepth < 0)
                    {
                        if (m.Groups[3].Success && "\\{}".Contains(m.Groups[3].Value)) sb.Append(m.Groups[3].Value);
                        else if (m.Groups[3].Value == "'" && i + 3 < rtf.Length && Uri.IsHexDigit(rtf[i + 2]) && Uri.IsHexDigit(rtf[i + 3])) { sb.Append((char)Convert.ToInt32(rtf.Substring(i + 2, 2), 16)); i += 2; }
                        else if (m.Groups[3].Value == "*" || word == "fonttbl" || word == "colortbl" || word == "stylesheet" || word == "info") skipDepth = depth;
                        else if (word == "par" || word == "line") sb.AppendLine();
                        else if (word == "tab") sb.Append('\t');
                    }
                    i += m.Length - 1;
                    continue;
                }
                if (skipDepth < 0 && c != '\r' && c != '\n') sb.Append(c);
            }
            return sb.ToString();
        }
    }
}

namespace DevExpress.XtraRichEdit.API.Native
{
    public class MailMergeOptions
    {
        public object DataSource { get; set; }
        public int FirstRecordIndex { get; set; }
    }
}
