/*
 * Ties custom-form answers to a LeadContract record. The base class renders and saves the form,
 * and calls GetParentID to learn which record and system class the answers belong to.
 */
using System;
using System.Collections.Generic;
using Galsanex.Common.Admin.Views;
using Galsanex.Common.Lib;
using Galsanex.Common.Lib.Validation;

namespace Galsanex.Platform.Application.Views
{
  public class LeadContractMetaDataGroupMPFView : MetaDataGroupMPFViewBase
  {
    public override string Title
    {
      get
      {
        return "Custom Form w/ Field Data tied to the Contract";
      }
    }

    public override Guid MPFBaseID
    {
      get
      {
        return new Guid("228AE65C-3271-42F4-AA4D-D969180B284A");
      }
    }

    public override List<int> CanOperateOnSystemClasses
    {
      get
      {
        return new List<int>() { new LeadContract().GetSystemClassId() };
      }
    }

    public override SystemClassPair GetParentID(MultiPartFormInstanceData data, Guid MultiPartFormInstanceID)
    {
      var sytemclass = new LeadContract().GetSystemClassId();
      // The contract system class id goes to the helper together with this instance's MetaDatas
      // row id and the instance id, so the parent is derived for that class.
      var parentid = MPFHelper.DeriveParentForTieToMPF(data.MultiPartFormInstanceDataID, sytemclass, MultiPartFormInstanceID);
      return new SystemClassPair(parentid.Value, sytemclass);
    }
  }
}
