/*
 * Ties custom-form answers to a Lead record. The base class uses this subclass for the title, the
 * form-type Guid, the classes the step can be placed on and the parent lookup.
 */
using System;
using System.Collections.Generic;
using Galsanex.Common.Admin.Views;
using Galsanex.Common.Lib;
using Galsanex.Common.Lib.Validation;

namespace Galsanex.Platform.Application.Views
{
  public class LeadMetaDataGroupMPFView : MetaDataGroupMPFViewBase
  {
    public override string Title
    {
      get
      {
        return "Custom Form w/ Field Data tied to the Lead";
      }
    }

    public override Guid MPFBaseID
    {
      get
      {
        return new Guid("B647D8B4-C343-4667-83A8-E520A36B27FB");
      }
    }

    public override List<int> CanOperateOnSystemClasses
    {
      get
      {
        // The step is offered on the LeadApplication and LeadContract classes, while GetParentID
        // below stores answers under the Lead class, which is neither of these.
        return new List<int>() { new LeadApplication().GetSystemClassId(), new LeadContract().GetSystemClassId() };
      }
    }

    public override SystemClassPair GetParentID(MultiPartFormInstanceData data, Guid MultiPartFormInstanceID)
    {
      var sytemclass = new Lead().GetSystemClassId();
      var parentid = MPFHelper.DeriveParentForTieToMPF(data.MultiPartFormInstanceDataID, sytemclass, MultiPartFormInstanceID);
      return new SystemClassPair(parentid.Value, sytemclass);
    }
  }
}
