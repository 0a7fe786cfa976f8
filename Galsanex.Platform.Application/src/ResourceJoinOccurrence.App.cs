/*
 * Manages the links between resources and occurrences. It looks links up by either side, adds or
 * removes one on request, builds the checklist for editing an occurrence's resources, and rejects
 * an update that double-books a resource. Update runs the generic save inside a read-committed
 * transaction, reloads the saved link and hands it to the first CheckForConflicts. That method
 * widens the occurrence's time by the resource's setup and teardown minutes and asks the second
 * CheckForConflicts for overlapping bookings. Conflicts come back in the client's timezone and
 * become an HTML error, and the transaction is completed only while the result stays successful.
 */
using System;
using System.Collections.Generic;
using System.Data.Linq;
using System.Linq;
using System.Linq.Expressions;
using System.Transactions;
using System.Xml.Serialization;
using Galsanex.Common.Admin.Views;
using Galsanex.Common.Lib;
using Galsanex.Common.Lib.Application;
using Galsanex.Common.Lib.Linq;
using Galsanex.Common.Lib.Validation;
using Galsanex.Platform.Application.ClientSettings;
using Galsanex.Platform.Application.Data;
using Galsanex.Platform.Application.Views;

namespace Galsanex.Platform.Application
{
    public partial class ResourceJoinOccurrence : GalsanexPlatformObject<ResourceJoinOccurrence, tw_ResourceJoinOccurrence>
    {
        public partial class App : GalsanexCrudApplicationLogic<ResourceJoinOccurrence, tw_ResourceJoinOccurrence, Full, Guid, App>
        {

            #region GetByResourceID
            /// <summary>
            /// Lists the links for one resource through the generic Search. When the caller passes
            /// a modifier, that same object gets the ResourceID column filter added, alongside any
            /// filters and paging it already holds; a null modifier starts from an empty one.
            /// </summary>
            public static PagedResult<Full> GetByResourceID(Guid ResourceID, QueryModifier modifier = null)
            {
                modifier = modifier ?? new QueryModifier();
                modifier.AddColumnFilter(new ColumnFilter("ResourceID", "System.Guid", ResourceID.ToString()));
                return Search(modifier);
            }

            /// <summary>
            /// Only builds an unsaved link with ResourceID preset through the parameter dictionary;
            /// the caller must still save it.
            /// </summary>
            public static ResourceJoinOccurrence NewWithResourceID(Guid ResourceID)
            {
                var item = New(new ParameterDictionary().AddTo("ResourceID", ResourceID));
                return item;
            }
            #endregion GetByResourceID

            #region GetByOccurrenceID
            /// <summary>
            /// Same pattern as GetByResourceID but filtering on OccurrenceID; a caller's modifier
            /// object gets the filter added to it.
            /// </summary>
            public static PagedResult<Full> GetByOccurrenceID(Guid OccurrenceID,  QueryModifier modifier = null)
            {
                modifier = modifier ?? new QueryModifier();
                modifier.AddColumnFilter(new ColumnFilter("OccurrenceID", "System.Guid", OccurrenceID.ToString()));
                return Search(modifier);
            }

            public static ResourceJoinOccurrence NewWithOccurrenceID(Guid OccurrenceID)
            {
                var item = New(new ParameterDictionary().AddTo("OccurrenceID", OccurrenceID));
                return item;
            }
            #endregion GetByOccurrenceID

            /// <summary>
            /// Extra projected columns pulled from the related occurrence and resource rows; the
            /// keys match the Full properties of the same names. The setup and teardown minutes are
            /// cast to double because Full declares SetupTime and TeardownTime as Double.
            /// </summary>
            public override Dictionary<string, Expression<Func<tw_ResourceJoinOccurrence, object>>> AdditionalSelections(DataContext Context)
            {
                var dict = new Dictionary<string, Expression<Func<tw_ResourceJoinOccurrence,object>>>();
                dict.Add("BeginDateTime", x => x.tw_Occurrence.BeginDateTime);
                dict.Add("EndDateTime", x => x.tw_Occurrence.EndDateTime);
                dict.Add("SetupTime", x => (double)x.tw_Resource.DefaultSetupTime);
                dict.Add("TeardownTime", x => (double)x.tw_Resource.DefaultTeardownTime);
                return dict;
            }
            /// <summary>
            /// Finds the link for an exact resource and occurrence pair, or null if none exists.
            /// FirstOrDefault runs inside the using block, so the row is read before the data
            /// context is disposed.
            /// </summary>
            public static ResourceJoinOccurrence Get(Guid ResourceID, Guid OccurrenceID)
            {
                using (var ctx = ResourceJoinOccurrence.NewDataContext)
                {
                    return ctx.tw_ResourceJoinOccurrences.Where(x => x.ResourceID == ResourceID).Where(x => x.OccurrenceID == OccurrenceID).Select(x => new ResourceJoinOccurrence(x)).FirstOrDefault();
                }

            }
            /// <summary>
            /// Brings the stored link in line with the requested state. With DoUnIncludeInstead
            /// true and a link present, it deletes it, passing true to Delete. With
            /// DoUnIncludeInstead false and no link, it creates one. The other two combinations
            /// change nothing and return success.
            /// </summary>
            public static ValidationResultCollection Reconcile(Guid ResourceID, Guid OccurrenceID, Boolean DoUnIncludeInstead)
            {
                var result = ValidationResultCollection.Success;
                var join = ResourceJoinOccurrence.App.Get(ResourceID, OccurrenceID);
                if (DoUnIncludeInstead && join != null)
                    return ResourceJoinOccurrence.App.Delete(join.ResourceJoinOccurrenceID, true);
                else
                {
                    if (!DoUnIncludeInstead && join == null)
                    {
                        var resource = Resource.App.Get(ResourceID);
                        // This throw sits outside the try below, so a missing resource reaches the
                        // caller as an exception rather than as a validation result.
                        if (resource == null) throw new Exception("The resource does not exist!! " + ResourceID.ToString());
                        var newItem = ResourceJoinOccurrence.App.New();
                        newItem.OccurrenceID = OccurrenceID;
                        newItem.ResourceID = ResourceID;
                        try
                        {
                            return ResourceJoinOccurrence.App.Update(newItem);
                        }
                        catch (Exception ex)
                        {
                            // A failure while saving the new link is returned as a validation
                            // result instead of propagating.
                            result.Add(ex);
                        }
                    }
                }
                return result;

            }
            /// <summary>
            /// Saves the changes and then checks the saved link against the resource's other
            /// bookings, all inside one read-committed transaction. Conflicts are added to the
            /// result as an error. When the result is unsuccessful, the scope is disposed without
            /// Complete, so the base update is not committed.
            /// </summary>
            public static ValidationResultCollection Update(Guid PrimaryKeyID, ParameterDictionary Changes)
            {
                

                using (var t = TransactionHelper.NewReadCommitted())
                {
                    var result = GalsanexCrudApplicationLogic<ResourceJoinOccurrence, tw_ResourceJoinOccurrence, Full, Guid, App>.Update(PrimaryKeyID, Changes);
                    if (result.WasSuccessful)
                    {
                        //check for conflicts
                        var join = Get(PrimaryKeyID);
                        var conflicts = CheckForConflicts(join);
                        if (conflicts != null && conflicts.Count > 0)
                        {
                            var message = "";
                            foreach (var item in conflicts)
                            {
                                // Each conflict becomes one line. The title is HTML-encoded before
                                // it goes into the markup, and the times shown are the widened
                                // ones, already converted to the client's timezone by
                                // CheckForConflicts.
                                message += String.Format("<div style='color:#DD5A43!important'>{0}: {1}-{2}</div>", System.Net.WebUtility.HtmlEncode(item.Title), item.StartDateWithSetup, item.EndDateWithTeardown);
                            }                        
                            result.Add(new Exception("<div style='color: #DD5A43!important'>The resource could not be added because it conflicts with other dates:</div>" + message));
                        }
                        
                    }
                    if (result.WasSuccessful) t.Complete();
                    return result;
                }
            }

            /// <summary>
            /// Builds the edit form for one occurrence: one checklist entry per resource requested
            /// on its parent event, sorted by resource title. An entry is ticked when that resource
            /// is already linked to this occurrence. The occurrence must exist, because its
            /// ParentID is read without a null check. The returned object gets a fresh ID and is
            /// not saved.
            /// </summary>
            public static ResourceJoinOccurrence.Full GetEditShape(Guid OccurrenceID)
            {
                var occurrence = Occurrence.App.Get(OccurrenceID);
                var requests = ResourceJoinEvent.App.GetByEventID(occurrence.ParentID, null).PagedData ?? new List<ResourceJoinEvent.Full>();
                var selected = (ResourceJoinOccurrence.App.GetByOccurrenceID(OccurrenceID, null).PagedData ?? new List<Full>()).Select(x => x.ResourceID).ToList();
                var join = new ResourceJoinOccurrence.Full { IncludeResources = new List<Resource.Full>(), ResourceJoinOccurrenceID = Guid.NewGuid() };
                foreach (var request in requests.OrderBy(x => x.ResourceTitle))
                {
                    join.IncludeResources.Add(new Resource.Full() { Title = request.ResourceTitle, ResourceID = request.ResourceID, Include = selected.Contains(request.ResourceID) });
                }
                return join;
            }

            /// <summary>
            /// Returns null when the link's occurrence no longer exists. Otherwise it widens the
            /// occurrence by the link's setup and teardown minutes, which GetFull supplies through
            /// AdditionalSelections. For example, 10:00–11:00 with 30 minutes setup and 15 minutes
            /// teardown becomes 9:30–11:15.
            /// </summary>
            static List<ResourceConflict> CheckForConflicts(ResourceJoinOccurrence join)
            {
                var thisOccurrence = Occurrence.App.Get(join.OccurrenceID);
                if (thisOccurrence == null) return null;
                var thisJoin = App.GetFull(join.ResourceJoinOccurrenceID);
                var thisOccurrenceStart = thisOccurrence.BeginDateTime;
                var thisOccurrenceEnd = thisOccurrence.EndDateTime;

                //check for conflicts
                var adjustedStart = thisOccurrenceStart.AddMinutes(-thisJoin.SetupTime);
                var adjustedEnd = thisOccurrenceEnd.AddMinutes(thisJoin.TeardownTime);

                var conflicts = CheckForConflicts(adjustedStart, adjustedEnd, thisJoin.OccurrenceID, thisJoin.ResourceID);
                if (conflicts != null)
                {
                    // The conflict times are converted to the client's timezone here, after the
                    // overlap test has run on the stored values.
                    conflicts.ForEach(rc =>
                    {
                        rc.StartDate = rc.StartDate.NormalizeToClientTimezone();
                        rc.StartDateWithSetup = rc.StartDateWithSetup.NormalizeToClientTimezone();
                        rc.EndDate = rc.EndDate.NormalizeToClientTimezone();
                        rc.EndDateWithTeardown = rc.EndDateWithTeardown.NormalizeToClientTimezone();
                    });
                }
                return conflicts;
            }

            /// <summary>
            /// The resource's bookings on other occurrences whose window, widened by the
            /// resource's setup and teardown minutes, overlaps the given window.
            /// </summary>
            static List<ResourceConflict> CheckForConflicts(DateTime Start, DateTime End, Guid OccurrenceID, Guid ResourceID)
            {
                // Loads every other booking of this resource, excluding the given occurrence, and
                // then applies the overlap test in memory on the loaded rows. Each other booking
                // is widened by its own resource defaults. The test uses strict comparisons, so
                // windows that only touch do not conflict: a booking starting at 11:15 with no
                // setup does not clash with a window ending at 11:15.
                using (var ctx = ResourceJoinOccurrence.NewDataContext)
                {
                    var joins = ctx.tw_ResourceJoinOccurrences
                        .Where(x => x.ResourceID == ResourceID && x.OccurrenceID != OccurrenceID)
                        .Select(x => new { o = x.tw_Occurrence, r = x.tw_Resource })
                        .ToList();
                    return joins
                        .Where(j => j.o.BeginDateTime.AddMinutes(-j.r.DefaultSetupTime) < End && j.o.EndDateTime.AddMinutes(j.r.DefaultTeardownTime) > Start)
                        .Select(j => new ResourceConflict
                        {
                            StartDate = j.o.BeginDateTime,
                            EndDate = j.o.EndDateTime,
                            Title = j.o.Title,
                            StartDateWithSetup = j.o.BeginDateTime.AddMinutes(-j.r.DefaultSetupTime),
                            EndDateWithTeardown = j.o.EndDateTime.AddMinutes(j.r.DefaultTeardownTime),
                            ResourceTitle = j.r.Title,
                            SetupTimeInMinutes = j.r.DefaultSetupTime,
                            TeardownTimeInMinutes = j.r.DefaultTeardownTime,
                        }).ToList();
                }
            }

            /// <summary>
            /// Describes one clashing booking, holding both its raw times and its times widened by
            /// setup and teardown, plus the minutes used for the widening.
            /// </summary>
            public class ResourceConflict
            {
                public DateTime StartDate { get; set; }
                public DateTime EndDate { get; set; }

                public String Title { get; set; }
                public DateTime StartDateWithSetup { get; set; }
                public DateTime EndDateWithTeardown { get; set; }
                public String ResourceTitle { get; set; }

                public int? SetupTimeInMinutes { get; set; }
                public int? TeardownTimeInMinutes { get; set; }
            }
        }
    }
}
