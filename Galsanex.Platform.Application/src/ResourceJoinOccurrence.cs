using System;
using System.Data.Linq;
using System.Linq;
using System.Linq.Expressions;
using System.Xml.Serialization;
using Galsanex.Common.Admin.Views;
using Galsanex.Common.Lib;
using Galsanex.Common.Lib.Application;
using Galsanex.Common.Lib.Linq;
using Galsanex.Common.Lib.Validation;
using Galsanex.Platform.Application.Data;
using Galsanex.Platform.Application.Views;

namespace Galsanex.Platform.Application
{
    [ResourceJoinOccurrence.CascadingDelete]
    public partial class ResourceJoinOccurrence : GalsanexPlatformObject<ResourceJoinOccurrence, tw_ResourceJoinOccurrence>
    {
        #region Constructors
        /// <summary>
        /// This is the default constructor for ResourceJoinOccurrence
        ///</summary>
        public ResourceJoinOccurrence()
            : base()
        {
        }

        /// <summary>
        /// This will construct a ResourceJoinOccurrence directly from the database L2S object
        ///</summary>
        public ResourceJoinOccurrence (tw_ResourceJoinOccurrence obj) : base(obj)
        {
        }

        #endregion

        #region GetDataContext
        /// <summary>
        /// This will return the PlatformDataContext for this object
        /// </summary>
        /// <returns>DataContext - a platform data context</returns>
        public override DataContext GetDataContext()
        {
            // 60 * 60 * 10 = 36000 seconds, so a command may run for up to ten hours before it
            // times out.
            return new PlatformDataContext(GetConnectionString()) { CommandTimeout = 60 * 60 * 10 };
        }

        /// <summary>
        /// Each read builds a new context. The caller owns it and must dispose it, as Get does with
        /// its using block.
        /// </summary>
        protected static PlatformDataContext NewDataContext
        {
            get
            {
                return new ResourceJoinOccurrence().GetDataContext() as PlatformDataContext;
            }
        }

        /// <summary>
        /// This always throws, so any code path that asks this type for its system class id fails.
        /// </summary>
        public override int GetSystemClassId()
        {
            throw new Exception("The type ResourceJoinOccurrence does not have its SystemClassId set!");
        }

        public override string SecurableName
        {
            get { return "ResourceJoinOccurrence"; }
        }
        #endregion
    }
}
