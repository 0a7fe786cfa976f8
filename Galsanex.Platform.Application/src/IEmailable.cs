/*
 * Builds a ParameterDictionary from a parent ID, a recipient address and incoming parameters.
 */
using System;
using Galsanex.Common.Lib;

namespace Galsanex.Platform.Application
{
    public interface IEmailable
    {
        ParameterDictionary GetParentAsDictionary(Guid ParentID, string ToEmailAddress, ParameterDictionary Parameters);
    }
}
