/*
 * Declares a metadata-group form page that can attach to persons, lead applications, lead
 * contracts and enrollments; all other behaviour is inherited from MetaDataGroupMPFViewBase.
 */
using System;
using System.Collections.Generic;

using Galsanex.Common.Lib;
using Galsanex.Common.Admin;
using Galsanex.Common.Admin.Views;

namespace Galsanex.Platform.Application.Views
{
    public class RequestForInformationMetaDataGroupMPFView : MetaDataGroupMPFViewBase
    {

#pragma warning disable 1591
        public override string Title => "Custom Form w/ Field Data tied to the Request";
        public override Guid MPFBaseID => new Guid("E18A3DFD-06DE-48C5-BA88-372A3B32985E");

        public override List<int> CanOperateOnSystemClasses => new List<int>() {
            new Person().GetSystemClassId(),
            new LeadApplication().GetSystemClassId(),
            new LeadContract().GetSystemClassId(),
            new Enrollment().GetSystemClassId()
        };

        /// <summary>
        /// Ties the page's field data to its own instance data record: the parent is derived from
        /// the instance data's id under the MultiPartFormInstanceData system class, and that same
        /// class id is returned as the pair's class.
        /// </summary>
        public override SystemClassPair GetParentID(MultiPartFormInstanceData data, Guid MultiPartFormInstanceID)
        {
            var iSystemClassID = new MultiPartFormInstanceData().GetSystemClassId();
            return new SystemClassPair(MPFHelper.DeriveParentForTieToMPF(data.MultiPartFormInstanceDataID, iSystemClassID, MultiPartFormInstanceID).Value, iSystemClassID);
        }
#pragma warning restore 1591
    }

}
