/*
 * ParentFinderView attaches a MultiPartFormRequest to a parent picked by the user. OnSelect builds
 * a request from the incoming parameters. It then sets the parent key, the parent system class and
 * the request key from PrimaryKeyID, and saves the request through Update. OperatingOnTypes
 * reports MultiPartFormRequest as the affected type, and CreateByPickList targets the same type.
 */
using System;
using System.Collections.Generic;
using Galsanex.Common.Admin.Views;
using Galsanex.Common.Lib.Validation;
using Galsanex.Common.Lib.Application;
using Galsanex.Common.Lib.Linq;
using Galsanex.Common.Lib;

namespace Galsanex.Platform.Application.Views
{
    public partial class MultiPartFormRequestView
    {
        public class ParentFinderView : ParentFinderView<
                                            MultiPartFormRequest,
                                            MultiPartFormRequest
                                            >
        {


            /// <summary>
            /// The request key comes from PrimaryKeyID. If PrimaryKeyID is absent, the key becomes
            /// Guid.Empty. The return value is the validation result of
            /// MultiPartFormRequest.App.Update.
            /// </summary>
            public override ValidationResultCollection OnSelect(Guid ParentID, int ParentSystemClassID, ParameterDictionary Parameters)
            {
                //Get item of type <Join>
                MultiPartFormRequest joinObject = MultiPartFormRequest.App.New(Parameters);
                joinObject.ParentID = ParentID;
                joinObject.ParentSystemClassID = ParentSystemClassID;
                joinObject.MultiPartFormRequestID = Parameters.GetValueOr<Guid>("PrimaryKeyID", System.Guid.Empty);

                //save it
                return MultiPartFormRequest.App.Update(joinObject);
            }

            /// <summary>
            /// Builds a new one-element list on each call.
            /// </summary>
            public override List<Type> OperatingOnTypes
            {
                get 
                {
                    List<Type> ret = new List<Type>();
                    ret.Add(typeof(MultiPartFormRequest));

                    return ret;
                }
            }

            public class CreateByPickList : CreateByPickListBase
            {
                public override Type TargetType
                {
                    get { return typeof(MultiPartFormRequest); }
                }
            }
        }
    }
}
