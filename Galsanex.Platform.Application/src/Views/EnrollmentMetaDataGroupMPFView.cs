/*
 * Registers a metadata-group form item whose field data is stored against the student's Enrollment
 * record. It is offered only on forms running over Enrollment records, and GetParentID supplies
 * the Enrollment record that owns each saved value.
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
    public class EnrollmentMetaDataGroupMPFView : MetaDataGroupMPFViewBase {
        
        public override string Title {
            get {
                return "Custom Form w/ Field Data tied to the Student's Enrollment record";
            }
        }

        public override Guid MPFBaseID {
            get {
                return new Guid("C68464CF-F00F-4360-B549-CE92EEB0ABA7");
            }
        }

        public override List<int> CanOperateOnSystemClasses {
            get {
                return new List<int>() { new Enrollment().GetSystemClassId() };
            }
        }

        /// <summary>
        /// Hands the Enrollment system class id, the saved data row's id and the form instance id
        /// to MPFHelper, which returns the owning record id; that id is paired with the Enrollment
        /// class.
        /// </summary>
        public override SystemClassPair GetParentID(MultiPartFormInstanceData data, Guid MultiPartFormInstanceID) {
            var ParentSysClass = new Enrollment().GetSystemClassId();
            return new SystemClassPair(MPFHelper.DeriveParentForTieToMPF(data.MultiPartFormInstanceDataID, ParentSysClass, MultiPartFormInstanceID).Value, ParentSysClass);
        }
    }
}
