/*
 * Supplies the custom-form step whose field answers are stored against a LeadApplication record;
 * the shared base class renders, reads and saves the form, and only needs this subclass's title,
 * fixed form-type Guid, allowed system class and parent lookup.
 */
using System;
using System.Collections.Generic;

namespace Galsanex.Platform.Application.Views
{
  public class LeadApplicationMetaDataGroupMPFView : MetaDataGroupMPFViewBase
  {
    public override string Title
    {
      get
      {
        return "Custom Form w/ Field Data tied to the Application";
      }
    }

    public override Guid MPFBaseID
    {
      get
      {
        return new Guid("23630BB9-6794-485B-9C7C-2DF8E6125CD7");
      }
    }

    public override List<int> CanOperateOnSystemClasses
    {
      get
      {
        return new List<int>() { new LeadApplication().GetSystemClassId() };
      }
    }

    public override SystemClassPair GetParentID(MultiPartFormInstanceData data, Guid MultiPartFormInstanceID)
    {
      var sytemclass = new LeadApplication().GetSystemClassId();
      var  parentid = MPFHelper.DeriveParentForTieToMPF(data.MultiPartFormInstanceDataID, sytemclass, MultiPartFormInstanceID);
      // The derived parent id is nullable, and Value throws when no parent is derived for this
      // instance.
      return new SystemClassPair(parentid.Value, sytemclass);
    }
  }
}
