/*
 * Registers a metadata-group form item whose field data is stored against the person's Volunteer
 * record. It is offered only on forms running over Person records, and GetParentID supplies the
 * Volunteer record that owns each saved value.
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
    public class VolunteerMetaDataGroupMPFView : MetaDataGroupMPFViewBase {
        public override string Title {
            get {
                return "Custom Form w/ Field Data tied to the person's Volunteer record";
            }
        }

        public override Guid MPFBaseID {
            get {
                return new Guid("D157590B-AA7D-4D0E-8D4E-EA594F54BFF2");
            }
        }

        public override List<int> CanOperateOnSystemClasses {
            get {
                return new List<int>() { new Person().GetSystemClassId() };
            }
        }

        /// <summary>
        /// Hands the Volunteer system class id, the saved data row's id and the form instance id to
        /// MPFHelper, which returns the owning record id; that id is paired with the Volunteer
        /// class.
        /// </summary>
        public override SystemClassPair GetParentID(MultiPartFormInstanceData data, Guid MultiPartFormInstanceID) {
            var ParentSysClass = new Volunteer().GetSystemClassId();
            return new SystemClassPair(MPFHelper.DeriveParentForTieToMPF(data.MultiPartFormInstanceDataID, ParentSysClass, MultiPartFormInstanceID).Value, ParentSysClass);
        }
    }
}
