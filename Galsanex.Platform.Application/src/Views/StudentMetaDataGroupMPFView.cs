/*
 * Registers a metadata-group form item whose field data is stored against the Student record. It
 * is offered only on forms running over Enrollment or LeadContract records, and GetParentID
 * supplies the Student record that owns each saved value.
 */
using System;
using System.Collections.Generic;
using Galsanex.Common.Admin.Views;
using Galsanex.Common.Lib.Application;
using Galsanex.Common.Lib.Validation;
using Galsanex.Common.Lib;
using Galsanex.Common.Lib.Linq;
using Galsanex.Platform.Application.Data;

namespace Galsanex.Platform.Application.Views {
    public class StudentMetaDataGroupMPFView : MetaDataGroupMPFViewBase {
        public override string Title {
            get {
                return "Custom Form w/ Field Data tied to the Student";
            }
        }

        public override Guid MPFBaseID {
            get {
                return new Guid("C099E80B-5A75-4D9C-88C7-0F52E72C5707");
            }
        }

        public override List<int> CanOperateOnSystemClasses {
            get {
                return new List<int>() { new Enrollment().GetSystemClassId(), new LeadContract().GetSystemClassId() };
            }
        }

        /// <summary>
        /// Hands the Student system class id, the saved data row's id and the form instance id to
        /// MPFHelper, which returns the owning record id; that id is paired with the Student class.
        /// </summary>
        public override SystemClassPair GetParentID(MultiPartFormInstanceData data, Guid MultiPartFormInstanceID) {
            var ParentSysClass = new Student().GetSystemClassId();
            return new SystemClassPair(MPFHelper.DeriveParentForTieToMPF(data.MultiPartFormInstanceDataID, ParentSysClass, MultiPartFormInstanceID).Value, ParentSysClass);
        }
    }
}
