/*
 * Comma-separated variant of ValueSeparated, plus a StringWriter that reports UTF-8. Writers that
 * read its Encoding, such as an XmlWriter's declaration, therefore say UTF-8.
 */
using System.Web;
using Galsanex.Common.Lib.Serialization.BaseClasses;
using System.IO;

namespace Galsanex.Common.Lib.Serialization
{
    public class StringWriterUtf8 : StringWriter
    {
        public override System.Text.Encoding Encoding
        {
            get
            {
                return System.Text.Encoding.UTF8;
            }
        }
    }

    public class CSV : ValueSeparated<CSV>
    {
        public override string Separator { get { return ","; } }
    }
}
