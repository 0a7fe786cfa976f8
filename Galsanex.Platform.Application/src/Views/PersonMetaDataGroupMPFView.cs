/*
 * Ties custom-form answers to a Person record. The base class renders, reads and saves the form
 * and calls GetParentID here for the owning record and its system class.
 */
using System;
using System.Collections.Generic;

namespace Galsanex.Platform.Application.Views
{
  public class PersonMetaDataGroupMPFView : MetaDataGroupMPFViewBase
  {
    public override string Title
    {
      get
      {
        return "Custom Form w/ Field Data tied to the Person";
      }
    }

    public override Guid MPFBaseID
    {
      get
      {
        return new Guid("5F6F7B78-8719-406E-BE05-AD60990D9016");
      }
    }

    public override List<int> CanOperateOnSystemClasses
    {
      get
      {
        // The step may be placed on the Person or LeadContract class, but GetParentID stores
        // answers under the Person class.
        return new List<int>() { new Person().GetSystemClassId(), new LeadContract().GetSystemClassId() };
      }
    }

    public override SystemClassPair GetParentID(MultiPartFormInstanceData data, Guid MultiPartFormInstanceID)
    {
      var sytemclass = new Person().GetSystemClassId();
      var parentid = MPFHelper.DeriveParentForTieToMPF(data.MultiPartFormInstanceDataID, sytemclass, MultiPartFormInstanceID);
      return new SystemClassPair(parentid.Value, sytemclass);
    }
  }
}
