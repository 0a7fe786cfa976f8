using System;
using System.Web;
using System.Net;
using System.IO;
using System.Net.Mail;
using System.Text;

namespace Galsanex.Common.Lib.Helpers
{
    /// <summary>
    /// General purpose helper functions
    /// </summary>
    public static class WebHelper
    {
        /// <summary>
        /// Converts an uploaded "HttpPostedFile" to .NET's mail "Attachment" Class
        /// </summary>
        /// <param name="File"></param>
        /// <returns></returns>
        public static Attachment ConvertToAttachment(System.Web.HttpPostedFile File)
        {
            // The attachment wraps the upload's input stream as it stands, so the stream must
            // still be open and unread when the mail is sent.
            return new Attachment(File.InputStream, File.FileName);
        }

        /// <summary>
        /// Retrieve the response as text from a WebResponse
        /// </summary>
        /// <param name="response"></param>
        /// <param name="encoding"></param>
        /// <returns></returns>
        public static string GetResponseText(WebResponse response, Encoding encoding)
        {
            // Neither the stream nor the reader is disposed here; the caller owns the response and
            // must close it.
            Stream responseStream = response.GetResponseStream();
            StreamReader streamReader = new StreamReader(responseStream, encoding);

            return streamReader.ReadToEnd();
        }

        /// <summary>
        /// Simulates FileStreamResult, but sends the file data as StringData encoded for the web
        /// as opposed to "sending as an actual file" (which gives
        /// the user a prompt to choose what to do with it...).
        /// 
        /// It also lets you have control over the filename you specify so you can also supply data extensions.
        /// </summary>
        /// <param name="context"></param>
        /// <param name="mimetype"></param>
        /// <param name="encoding"></param>
        /// <param name="stringdata"></param>
        public static void SendAsFile(HttpContext context, string mimetype, Encoding encoding, string filename, string stringdata)
        {
            HttpResponse response = context.Response;
            if (response != null)
            {
                // Clearing first drops anything already buffered, so only the file bytes and these
                // headers reach the client.
                response.Clear();
                response.BufferOutput = true;

                // The text is sent in the given encoding, or as UTF-8 when none is supplied.
                byte[] data = encoding != null ? encoding.GetBytes(stringdata) : EncodeForWeb(stringdata);

                // The filename goes in without quotes here, unlike the binary overload, so a name
                // with spaces or semicolons can be cut short by the browser.
                response.AppendHeader("Content-Disposition", "attachment; filename=" + filename);
                response.AppendHeader("Content-type", mimetype);
                response.OutputStream.Write(data, 0, data.Length);
            }
        }

        /// <summary>
        /// Allows you to send binary file data without encoding it
        /// </summary>
        /// <param name="context"></param>
        /// <param name="mimetype"></param>
        /// <param name="filename"></param>
        /// <param name="data"></param>
        public static void SendAsFile(HttpContext context, string mimetype, string filename, byte[] data)
        {
            HttpResponse response = context.Response;
            if (response != null)
            {
                response.Clear();
                response.BufferOutput = true;


                // The filename is quoted so names containing spaces stay whole.
                response.AppendHeader("Content-Disposition", "attachment; filename=\"" + filename + "\"");
                response.AppendHeader("Content-type", mimetype);
                response.OutputStream.Write(data, 0, data.Length);
            }
        }

        /// <summary>
        /// Turn a string into a Byte array.
        /// </summary>
        /// <param name="text"></param>
        /// <returns></returns>
        public static byte[] EncodeForWeb(string text)
        {
            Encoding encoding = Encoding.UTF8;
            byte[] data = encoding.GetBytes(text);
            return data;
        }

        /// <summary>
        /// Retrieve the HttpPostedFile as a byte array
        /// </summary>
        /// <param name="file"></param>
        /// <returns></returns>
        public static byte[] GetFileData(HttpPostedFile file)
        {
            int length = file.ContentLength;
            byte[] data = new Byte[length];
            // A single Read may return fewer bytes than requested; any bytes it did not fill stay
            // zero.
            file.InputStream.Read(data, 0, length);

            return data;
        }

        /// <summary>
        /// Retrieve the text from an HttpPostedFile (uses Default encoding).
        /// </summary>
        /// <param name="file"></param>
        /// <returns></returns>
        public static string GetFileText(HttpPostedFile file)
        {
            // Encoding.Default is the server's ANSI code page, so UTF-8 uploads with non-ASCII
            // characters will decode wrongly.
            Encoding encoding = Encoding.Default;
            return encoding.GetString(GetFileData(file));
        }

        /// <summary>
        /// Given a string containing carriage returns, replaces them with ""
        /// </summary>
        /// <param name="str"></param>
        /// <returns></returns>
        public static string RemoveCarriageReturns(string str)
        {
            if (str == null) return null;
            // The pair "\r\n" goes first so that each line break is removed as one unit before the
            // single characters are stripped.
            return str.Replace("\r\n", "").Replace("\r", "").Replace("\n", "");
        }
    }
}
