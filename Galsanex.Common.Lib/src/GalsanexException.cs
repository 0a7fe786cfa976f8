/*
 * Base exception whose subclasses must implement GetCannedResponse, returning their canned
 * response text.
 */
using System;

namespace Galsanex.Common.Lib
{
    public abstract class GalsanexException : Exception
    {
        public abstract string GetCannedResponse();

    }
}
