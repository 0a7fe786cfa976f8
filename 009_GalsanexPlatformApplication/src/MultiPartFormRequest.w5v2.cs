using System;
using Galsanex.Common.Lib;
using Galsanex.Common.Lib.Application;
using Galsanex.Common.Lib.Validation;
using Galsanex.Common.Admin.Views;

namespace Galsanex.Platform.Application
{
    public partial class MultiPartFormRequest
    {
        public partial class App
        {
            /// <summary>A new request for this parent, as the other join objects' New(ParentID, ParentSystemClassID).</summary>
            public static MultiPartFormRequest New(Guid ParentID, Int32 ParentSystemClassID)
            {
                MultiPartFormRequest request = New();
                request.ParentID = ParentID;
                request.ParentSystemClassID = ParentSystemClassID;
                return request;
            }

            /// <summary>
            /// The request is its own join, so the composite holds the one new request twice;
            /// nothing is saved here. From expands through the request's ExpandsTrait when it has one.
            /// </summary>
            public static Composite NewComposite(Guid ParentID, Int32 ParentSystemClassID, string From)
            {
                MultiPartFormRequest request = New(ParentID, ParentSystemClassID);
                Composite com = new Composite(request, request);
                var identifier = TraitAttribute.CreateOn<ExpandsTrait, MultiPartFormRequest>(com.Target);
                if (identifier != null)
                {
                    com.ApplyDictionary(identifier.Expand(From));
                }
                return com;
            }

            /// <summary>Saves the request the flat composite describes.</summary>
            public static ValidationResultCollection UpdateComposite(Composite obj)
            {
                MultiPartFormRequest request = new MultiPartFormRequest();
                request.CopyProperties(obj);
                return Update(request);
            }
        }
    }
}
