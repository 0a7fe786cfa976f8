/*
 * Supplies picklist items for participants, labelled with PersonTitle, valued with the participant
 * ID as a string, marked "(Inactive)" when inactive and sorted by label. The general picklist
 * picks its source from the key: the session's registrations when a ParameterDictionary carries
 * ExtendedCareSessionID, a search with the key's query modifiers when it does not, and an
 * unfiltered search when the key is not a ParameterDictionary. The admin picklist lists only
 * active participants.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.Linq;
using System.Xml.Serialization;

using Galsanex.Common.Admin.Views;
using Galsanex.Common.Lib;
using Galsanex.Common.Lib.Application;
using Galsanex.Common.Lib.Linq;
using Galsanex.Common.Lib.Validation;
using Galsanex.Platform.Application.Data;
using Galsanex.Platform.Application.Views;

using System.Data.Linq;
using System.Linq.Expressions;
using System.Transactions;

using Galsanex.Common.Admin;
using DevExpress.XtraReports.Parameters;
using System.Web.UI;

namespace Galsanex.Platform.Application
{
    #region Picklist
    partial class ExtendedCareParticipant 
    {
        public class ExtendedCareParticipantPickList : PickList
        {
            public override List<PickListItem> GetItems(object key)
            {
                var ret = new List<PickListItem>();

                var parameters = key as ParameterDictionary;

                if (parameters != null)
                {
                    // The query modifiers from the key apply only to the search branch; the
                    // session branch reads every registration for the session.
                    var qm = parameters.GetQueryModifiers() ?? new QueryModifier();
                    var ExtendedCareSessionID = parameters.GetValueOr<Guid?>("ExtendedCareSessionID", null);

                    if (ExtendedCareSessionID != null)
                    {
                        var results = ExtendedCareParticipantJoinExtendedCareSession.App.GetByExtendedCareSessionID(ExtendedCareSessionID.Value, null);
                        if (results == null || results.TotalRecords == 0)
                        {
                            // A lone item with a null value stands in for the empty case, so the
                            // list shown is never empty.
                            return new List<PickListItem>() { new PickListItem("No Registered Participants for this Session",null) };
                        }
                        foreach (var r in results)
                        {
                            // One GetFull call per registration; a participant registered twice
                            // for the session appears twice.
                            var model = ExtendedCareParticipant.App.GetFull(r.ExtendedCareParticipantID);
                            if(model.Active)
                            ret.Add(new PickListItem(string.Format("{0}", model.PersonTitle), model.ExtendedCareParticipantID.ToString()));
                            else
                            ret.Add(new PickListItem(string.Format("{0} (Inactive)", model.PersonTitle), model.ExtendedCareParticipantID.ToString()));

                        }
                    }
                    else
                    {
                        var results = ExtendedCareParticipant.App.Search(qm);
                        if (results == null || results.TotalRecords == 0)
                        {
                            return new List<PickListItem>() { new PickListItem("None to display",null) };
                        }

                        foreach (var row in results)
                        {
                            if (!row.Active)
                                ret.Add(new PickListItem(string.Format("{0} (Inactive)", row.PersonTitle), row.ExtendedCareParticipantID.ToString()));
                            else
                                ret.Add(new PickListItem(string.Format("{0}", row.PersonTitle), row.ExtendedCareParticipantID.ToString()));
                        }
                    }
                    return ret.OrderBy(x => x.Text).ToList();
                }


                var q = new QueryModifier();
                var list = ExtendedCareParticipant.App.Search(q).ToList();

                if (list == null || list.Count() == 0) return new List<PickListItem>() { new PickListItem("None to display",null) };

                // Duplicate participant rows from the search are dropped by ID in this branch
                // only; the result is still sorted by Text at the end, as in the other branches.
                list = list.DistinctBy(x => x.ExtendedCareParticipantID).OrderBy(x => x.PersonTitle).ToList();

                foreach(var p in list)
                {
                    if (!p.Active)
                        ret.Add(new PickListItem(string.Format("{0} (Inactive)", p.PersonTitle), p.ExtendedCareParticipantID.ToString()));
                    else
                        ret.Add(new PickListItem(string.Format("{0}", p.PersonTitle), p.ExtendedCareParticipantID.ToString()));
                }

                return ret.OrderBy(x => x.Text).ToList();
            }
            /// <summary>
            /// The setter ignores assigned values, so the operating type is always
            /// ExtendedCareParticipant.
            /// </summary>
            public override Type OperatingOnType { get { return typeof(ExtendedCareParticipant); } set { } }
            public override Type FinderType { get { return typeof(ExtendedCareParticipantView); } }
        }
        public class ExtendedCareParticipantNewForAdminPickList : PickList
        {
            public override List<PickListItem> GetItems(object key)
            {
                var ret = new List<PickListItem>();

                //GET ALL ACTIVE PARTICIPANTS
                var result = ExtendedCareParticipant.App.Search(null);
                // The placeholder appears only when the search returns no rows at all; if every
                // row is inactive the result is an empty list.
                if (result == null || result.TotalRecords == 0) return new List<PickListItem>() { new PickListItem("None to display", null) };

                foreach (var row in result)
                {
                    if (row.Active == true)
                        ret.Add(new PickListItem(string.Format("{0}", row.PersonTitle), row.ExtendedCareParticipantID.ToString()));
                }

                return ret.OrderBy(x => x.Text).ToList();
            }
        }

        #endregion
    }
}
