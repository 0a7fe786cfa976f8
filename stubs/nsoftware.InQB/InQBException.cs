// Stand-in for nsoftware InQB's exceptions (see CompanyFile.cs): an error code and a message.
using System;

namespace nsoftware.InQB
{
    public class InQBException : Exception
    {
        public InQBException(int code, string message) : base(message) { Code = code; }

        public int Code { get; }
    }

    public class InQBInvoiceException : InQBException
    {
        public InQBInvoiceException(int code, string message) : base(code, message) { }
    }
}
