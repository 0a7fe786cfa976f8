/*
 * Converts objects to JSON text with DataContractJsonSerializer and parses JSON text into untyped
 * objects with JavaScriptSerializer. Serialize returns "{}" when given null. Deserialize returns
 * null for null or empty input. An ObjectDisposedException raised while writing is replaced by an
 * exception with an explanatory message, and any other exception is rethrown.
 */
using System;
using System.Linq;
using System.Runtime.Serialization.Json;
using System.Text;
using System.Web.Script.Serialization;
using Galsanex.Common.Lib.Security;
using Galsanex.Common.Lib.Serialization;

namespace Galsanex.Common.Lib.Ajax
{
    public class JsonSerializer
    {
        public static string Serialize(object obj)
        {
            try
            {
                if (obj != null)
                {
                    // The serializer is built for the runtime type, not the declared type, so the
                    // members written follow the data contract of the object actually passed in.
                    DataContractJsonSerializer ser = new DataContractJsonSerializer(obj.GetType());
                    System.IO.MemoryStream ms = new System.IO.MemoryStream();
                    ser.WriteObject(ms, obj);
                    // The serializer writes UTF-8, so the bytes are decoded as UTF-8 and non-ASCII
                    // text does not depend on the server's encoding setting.
                    string output = System.Text.Encoding.UTF8.GetString(ms.ToArray());
                    return output;
                }
            }
            catch (Exception ex)
            {
                if (ex is System.ObjectDisposedException)
                {
                    throw new Exception("An object could not be JSON serialized.  " +
                        "\r\n\t\t\t\t\t\t\tIf you are serializing LINQ objects with Foreign Key relationships then most " +
                        "\r\n\t\t\t\t\t\t\tlikely the problem is due to the JSON serializer trying to serialize a property " +
                        "\r\n\t\t\t\t\t\t\tthat represents the children of the Foreign Key.  Serializing these properties" +
                        "\r\n\t\t\t\t\t\t\tcauses the object to attempt to query its children and fail because they are out of" +
                        "\r\n\t\t\t\t\t\t\tdata context.  To solve the issue, go to the Foreign Key relationship in your .dbml" +
                        "\r\n\t\t\t\t\t\t\tand change the Child Properties.Access property to INTERNAL from PUBLIC.");
                }
                else
                    throw ex;
            }
            // This line is reached only when obj is null, because the non-null path either returns
            // or throws.
            return "{}";
        }

        public static object Deserialize(string json)
        {
            if (string.IsNullOrEmpty(json))
                return null;

            // JavaScriptSerializer returns JSON objects as dictionaries keyed by name and JSON
            // arrays as object arrays, so callers must cast the result.
            return new JavaScriptSerializer().DeserializeObject(json);
        }
    }
}
