/*
 * An attribute that pairs a copy operation with a text, and its GetCopyValue overloads rewrite a
 * value by that rule. For example, AddToEnd with Text " copy " turns "Report" into "Report copy",
 * because Text is trimmed and one space separates the parts. NewGuid replaces the value with a
 * fresh Guid. Ignore and any other operation return the value unchanged. The Guid? overload
 * changes a value only for NewGuid.
 */
using System;

namespace Galsanex.Common.Lib.Application
{
    public class CopyValue : Attribute
    {
        public enum CopyOperation
        {
            AddToEnd,
            AddAtBeginning,
            NewGuid,
            Ignore
        }

        public CopyValue(CopyValue.CopyOperation val, string Text)
        {
            this.Text = Text;
            this.Operation = val;
        }

        public string Text { get; set;}
        public CopyValue.CopyOperation Operation { get; set; }

        public string GetCopyValue(string value)
        {
            if (Operation == CopyValue.CopyOperation.Ignore)
                return value;
            else if (Operation == CopyValue.CopyOperation.AddAtBeginning)
                return string.Format("{0} {1}", (Text ?? "").Trim(), value);
            else if (Operation == CopyValue.CopyOperation.AddToEnd)
                return string.Format("{0} {1}", value, (Text ?? "").Trim());
            else if (Operation == CopyValue.CopyOperation.NewGuid)
                return Guid.NewGuid().ToString();
            else
                return value;
        }

        /// <summary>
        /// Only NewGuid changes a Guid?, so AddToEnd and AddAtBeginning leave it unchanged.
        /// </summary>
        public Guid? GetCopyValue(Guid? value)
        {
            if (Operation == CopyValue.CopyOperation.Ignore)
                return value;
            else if (Operation == CopyValue.CopyOperation.NewGuid)
                return Guid.NewGuid();
            else
                return value;
        }
    }
}
