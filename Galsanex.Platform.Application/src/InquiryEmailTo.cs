/*
 * Holds an inquiry email recipient's address, name, parent ID and a list of parameter
 * dictionaries, and takes its parent class ID from Inquiry.
 */
using System;
using System.Collections.Generic;
using Galsanex.Common.Lib;

namespace Galsanex.Platform.Application
{
    public class InquiryEmailTo
    {
        public string EmailAddress { get; set; }
        public Guid ParentID { get; set; }
        public string Name { get; set; }
        public int ParentSystemClassID
        {
            // Each read builds a new Inquiry just to ask it for its class ID.
            get => new Inquiry().GetSystemClassId();
        }
        public List<ParameterDictionary> Informational { get; set; }
    }
}
