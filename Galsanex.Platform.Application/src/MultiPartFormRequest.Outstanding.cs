/*
 * Creates multi-part form requests, and lists and saves them for the signed-in person.
 * QuickRequest builds a form instance, one metadata value per extra key, and a request pointing at
 * that instance, unless the batch already holds a request for the same parent. The three
 * Outstanding queries read requests whose form instance is not completed: for the person directly,
 * for their own and their wards' enrollments, or, in the paged one, those each request batch type
 * lets the person view. SaveFull writes the responsible person and the completion date in one
 * transaction scope. GetFullForDisplay loads a request with its form's ordered pages, items, item
 * choices and this instance's answers.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Galsanex.Platform.Application.Data;
using Galsanex.Common.Lib.Validation;
using Galsanex.Common.Lib.Application;
using Galsanex.Common.Lib;


namespace Galsanex.Platform.Application
{
    public partial class MultiPartFormRequest : GalsanexPlatformObject<MultiPartFormRequest, tw_MultiPartFormRequest>, IFilterable
    {
        public partial class App : GalsanexCrudApplicationLogic<MultiPartFormRequest, tw_MultiPartFormRequest, MultiPartFormRequest.Full, Guid, App>
        {
            /// <summary>
            /// Skipped is set on both ways out, so callers can tell a skip from a created request.
            /// Each save's results are added to the returned collection with +=. No step checks
            /// WasSuccessful before the next one, so the later saves still run.
            /// </summary>
            public static ValidationResultCollection QuickRequest(Guid MultiPartFormID, Guid ParentID, int ParentSystemClassID, String Description, ParameterDictionary AdditionalData, Guid? MultiPartFormRequestBatchID, out bool Skipped)
            {
                ValidationResultCollection results = ValidationResultCollection.Success;

                if (MultiPartFormRequestBatchID.HasValue)
                {
                    // A non-null result from GetExisting for this batch and parent ends the call
                    // with Skipped true and the success collection, before anything is created.
                    var batchItem = GetExisting(MultiPartFormRequestBatchID.Value, ParentID);
                    if (batchItem != null) { Skipped = true; return results; }
                }

                var batch = MultiPartFormRequestBatchID.HasValue ? MultiPartFormRequestBatch.App.Get(MultiPartFormRequestBatchID.Value) : null;

                var instance = MultiPartFormInstance.App.NewWithMultiPartFormID(MultiPartFormID);

                instance.Description = Description;
                if (batch != null) instance.DueDate = batch.DueDate;

                // The instance is saved before the metadata rows and the request that refer to its
                // MultiPartFormInstanceID.
                results += MultiPartFormInstance.App.Update(instance);

                if (AdditionalData != null && AdditionalData.Count > 0)
                {
                    foreach (string key in AdditionalData.Keys)
                    {
                        // Each key becomes one MetaDataValue row, parented to the instance through
                        // its system class and ID. For example, {"Grade": 7} gives a row with Key
                        // "Grade" and Value "7".
                        var md = MetaDataValue.App.NewWithParentSystemClassID(instance.GetSystemClassId());
                        md.ParentID = instance.MultiPartFormInstanceID;
                        md.Value = Convert.ToString(AdditionalData[key]);
                        md.Key = key;

                        results += MetaDataValue.App.Update(md);
                    }
                }

                var request = NewWithMultiPartFormInstanceID(instance.MultiPartFormInstanceID);

                request.ParentID = ParentID;
                request.ParentSystemClassID = ParentSystemClassID;
                request.MultiPartFormRequestBatchID = MultiPartFormRequestBatchID;
                if (batch != null) request.IsRequired = batch.IsRequired;

                results += MultiPartFormRequest.App.Update(request);

                Skipped = false;
                return results;
            }

            /// <summary>
            /// Matches requests only by ParentID equal to the person's ID, whatever their
            /// ParentSystemClassID. A request counts as open only when CompletedOn is null, not
            /// when it is an empty string. Returns null when nobody is signed in.
            /// </summary>
            public static List<MultiPartFormRequest.Full> GetOutstandingForLoggedInForPerson()
            {
                var person = Person.App.GetLoggedInPerson();

                if (person == null) return null;


                using (var ctx = NewDataContext)
                {
                    // ResponsiblePersonTitle is "Lastname, Firstname" of the matching person, or
                    // null when ResponsiblePersonID matches no row.
                    return ctx.tw_MultiPartFormRequests.Where(r => r.ParentID == person.PersonID && r.tw_MultiPartFormInstance.CompletedOn == null).Select(r => new MultiPartFormRequest.Full(r) {
                        MultiPartFormRequestID = r.MultiPartFormRequestID,
                        ParentID = r.ParentID,
                        Description = r.tw_MultiPartFormInstance.Description,
                        DueDate = r.tw_MultiPartFormInstance.DueDate,
                        ResponsiblePersonTitle = ctx.tw_Persons.Where(x => (Guid?)x.PersonID == r.ResponsiblePersonID).Select(x => x.Lastname + ", " + x.Firstname).FirstOrDefault()
                    }).ToList();
                }
                
            }

            /// <summary>
            /// The open requests made on the enrollments of the signed-in person (as a student) or
            /// of their active wards. Null when nobody is signed in.
            /// </summary>
            public static List<MultiPartFormRequest.Full> GetOutstandingForLoggedInForEnrollments()
            {
                var person = Person.App.GetLoggedInPerson();
                if (person == null) return null;
                int enrollmentClass = new Enrollment().GetSystemClassId();

                using (var ctx = NewDataContext)
                {
                    // Ward IDs come only from active guardian rows. The person's own ID is added
                    // so their enrollments as a student are included too.
                    var students = ctx.tw_Guardians.Where(g => g.PersonID == person.PersonID && g.Active).Select(g => g.GuardianOfPersonID).ToList();
                    students.Add(person.PersonID);
                    var enrollments = ctx.tw_Enrollments.Where(e => students.Contains(e.tw_Admission.tw_Student.PersonID)).Select(e => e.EnrollmentID).ToList();
                    // Limiting ParentSystemClassID to the enrollment class makes ParentID be read
                    // as an enrollment ID, so a person row with the same Guid cannot match.
                    return ctx.tw_MultiPartFormRequests.Where(r => r.ParentSystemClassID == enrollmentClass && enrollments.Contains(r.ParentID) && r.tw_MultiPartFormInstance.CompletedOn == null).Select(r => new MultiPartFormRequest.Full(r) {
                        MultiPartFormRequestID = r.MultiPartFormRequestID,
                        ParentID = r.ParentID,
                        Description = r.tw_MultiPartFormInstance.Description,
                        DueDate = r.tw_MultiPartFormInstance.DueDate,
                        ResponsiblePersonTitle = ctx.tw_Persons.Where(x => (Guid?)x.PersonID == r.ResponsiblePersonID).Select(x => x.Lastname + ", " + x.Firstname).FirstOrDefault()
                    }).ToList();
                }
            }

            /// <summary>
            /// The requests the signed-in person sees in the portal: those of each request batch
            /// type whose target (the request's person, or the student of the request's
            /// enrollment) is one that type lets this person view (CanViewPersonIDsWhereClause);
            /// a request made on its own, without a batch, as one sent to the person's guardians.
            /// ShowCompleted (the grid's "By Completed" pick) gives the open ones for false, the
            /// completed ones for true, all for null. Null when nobody is signed in.
            /// </summary>
            public static PagedResult<MultiPartFormRequest.Full> GetOutstandingForLoggedIn(QueryModifier modifier, bool? ShowCompleted)
            {
                var person = Person.App.GetLoggedInPerson();
                if (person == null) return null;

                int personClass = new Person().GetSystemClassId();
                int enrollmentClass = new Enrollment().GetSystemClassId();
                // Batch types defined for person targets and for enrollment targets are checked
                // alike. Each type supplies its own view rule.
                var types = MultiPartFormRequestBatchTypeHelper.GetForSystemClassID(personClass).Concat(MultiPartFormRequestBatchTypeHelper.GetForSystemClassID(enrollmentClass));

                using (var ctx = NewDataContext)
                {
                    // The requests of these batches (null: made on their own) whose target is one
                    // of these people or one of their enrollments.
                    var visible = new List<Guid>();
                    // For each person the rule yields, collects the IDs of requests on that person
                    // and on each of their enrollments. With a type ID it keeps only requests of
                    // batches of that type; with null it keeps only requests without a batch. Each
                    // target is a separate query: a rule yielding two people with one enrollment
                    // each runs four request queries.
                    Action<Guid?, IQueryable<Guid>> about = (typeID, canView) =>
                    {
                        foreach (var personID in canView.ToList())
                        {
                            var enrollments = ctx.tw_Enrollments.Where(e => e.tw_Admission.tw_Student.PersonID == personID).Select(e => e.EnrollmentID).ToList();
                            var targets = enrollments.Select(e => new { ID = e, Class = enrollmentClass }).Concat(new[] { new { ID = personID, Class = personClass } });
                            foreach (var target in targets)
                            {
                                var requests = ctx.tw_MultiPartFormRequests.Where(r => r.ParentID == target.ID && r.ParentSystemClassID == target.Class);
                                requests = typeID.HasValue ? requests.Where(r => r.tw_MultiPartFormRequestBatch.MultiPartFormRequestBatchTypeID == typeID.Value) : requests.Where(r => r.MultiPartFormRequestBatchID == null);
                                visible.AddRange(requests.Select(r => r.MultiPartFormRequestID).ToList());
                            }
                        }
                    };

                    // Requests made without a batch are checked under the guardians rule.
                    about(null, new PersonForGuardiansOfMPFRequestBatchType().CanViewPersonIDsWhereClause(ctx, person.PersonID));
                    foreach (var type in types)
                        about(type.MPFRequestBatchTypeID, type.CanViewPersonIDsWhereClause(ctx, person.PersonID));
                    // A person reached through more than one rule would add the same request IDs
                    // again, so duplicates are dropped before the IN filter.
                    visible = visible.Distinct().ToList();

                    var query = ctx.tw_MultiPartFormRequests.Where(r => visible.Contains(r.MultiPartFormRequestID));
                    // CompletedOn is a string, and both null and "" count as open, matching what
                    // SaveFull stores. A null ShowCompleted applies no filter.
                    if (ShowCompleted == true) query = query.Where(r => r.tw_MultiPartFormInstance.CompletedOn != null && r.tw_MultiPartFormInstance.CompletedOn != "");
                    else if (ShowCompleted == false) query = query.Where(r => r.tw_MultiPartFormInstance.CompletedOn == null || r.tw_MultiPartFormInstance.CompletedOn == "");

                    // The projection is passed to Apply with the modifier, together with a
                    // callback that sets the display fields on each row it yields.
                    return query.Select(r => new MultiPartFormRequest.Full
                    {
                        MultiPartFormRequestID = r.MultiPartFormRequestID,
                        MultiPartFormInstanceID = r.MultiPartFormInstanceID,
                        MultiPartFormRequestBatchID = r.MultiPartFormRequestBatchID,
                        ParentID = r.ParentID,
                        ParentSystemClassID = r.ParentSystemClassID,
                        ResponsiblePersonID = r.ResponsiblePersonID,
                        IsRequired = r.IsRequired,
                        PublicDisplayTitle = r.tw_MultiPartFormRequestBatch.PublicDisplayTitle,
                        Description = r.tw_MultiPartFormInstance.Description,
                        DueDate = r.tw_MultiPartFormInstance.DueDate,
                        CompletedOn = r.tw_MultiPartFormInstance.CompletedOn,
                        ResponsiblePersonTitle = ctx.tw_Persons.Where(x => (Guid?)x.PersonID == r.ResponsiblePersonID).Select(x => x.Lastname + ", " + x.Firstname).FirstOrDefault()
                    }).Apply(ctx, modifier, r =>
                    {
                        // Open and unclaimed, or claimed by this person: it can be filled out;
                        // completed: it can be printed, and downloaded once its copy is pressed.
                        bool completed = !string.IsNullOrEmpty(r.CompletedOn);
                        // Example: an open request claimed by another person gives CanEdit false.
                        // An open one with no responsible person gives true.
                        r.CanEdit = !completed && (r.ResponsiblePersonID == null || r.ResponsiblePersonID == person.PersonID);
                        r.CanPrint = completed;
                        r.ViewStatusDisplay = completed ? "View Completed" : "View";
                        // The document lookup runs only for completed rows. "Download" is shown
                        // only when a non-empty document ID comes back.
                        var document = completed ? Document.App.GetDocumentIDForPressedWithoutFileCheckByMPFInstanceID(r.MultiPartFormInstanceID) : null;
                        r.LabelForDownload = document != null && document != Guid.Empty ? "Download" : "";
                        return r;
                    });
                }
            }

            /// <summary>
            /// Saves the request's edit form: its responsible person, and the completion date of its
            /// form instance (cleared when empty).
            /// </summary>
            public static ValidationResultCollection SaveFull(Guid MultiPartFormRequestID, Guid? ResponsiblePersonID, string CompletedOn)
            {
                var request = Get(MultiPartFormRequestID);
                // A missing request returns an exception result before any transaction is opened.
                if (request == null) return ValidationResultCollection.CreateException("The request does not exist!");
                // Both updates run inside one scope, and it is completed only when every result
                // succeeded.
                using (var scope = TransactionHelper.NewReadCommitted())
                {
                    request.ResponsiblePersonID = ResponsiblePersonID;
                    var results = Update(request);
                    var instance = MultiPartFormInstance.App.Get(request.MultiPartFormInstanceID);
                    // When the form instance is missing, only the responsible person is saved and
                    // the completion date is ignored.
                    if (results.WasSuccessful && instance != null)
                    {
                        // An empty string is stored as null, so clearing the field reopens the
                        // request for the open-only queries.
                        instance.CompletedOn = string.IsNullOrEmpty(CompletedOn) ? null : CompletedOn;
                        results += MultiPartFormInstance.App.Update(instance);
                    }
                    if (results.WasSuccessful) scope.Complete();
                    return results;
                }
            }

            public static MultiPartFormRequest.Full GetFullForDisplay(Guid MultiPartFormRequestID)
            {
                var ret = MultiPartFormRequest.App.GetFull(MultiPartFormRequestID);
                var instance = MultiPartFormInstance.App.Get(ret.MultiPartFormInstanceID);

                using (var ctx = NewDataContext)
                {
                    // All answers of this instance are loaded once and matched to items in memory
                    // below.
                    var answers = ctx.tw_MultiPartFormInstanceDatas.Where(x => x.MultiPartFormInstanceID == instance.MultiPartFormInstanceID).ToList();

                    // The first Select runs in the database, ordering pages and their items by
                    // Order. After ToList, the Full objects are built in memory. Each item gets
                    // its own choice rows and the answers whose MultiPartFormPageItemID matches
                    // it.
                    ret.Pages = ctx.tw_MultiPartFormPages.Where(p => p.MultiPartFormID == instance.MultiPartFormID).OrderBy(p => p.Order).Select(p => new { Page = p, Items = p.tw_MultiPartFormPageItems.OrderBy(i => i.Order).Select(i => new { Item = i, Datas = i.tw_MultiPartFormPageItemDatas.Select(id => new MultiPartFormPageItemData(id)).ToList() }).ToList() }).ToList()
                        .Select(x => new MultiPartFormPage.Full(x.Page) { PageItems = x.Items.Select(i => new MultiPartFormPageItem.Full(i.Item) { PageItemDatas = i.Datas, Datas = answers.Where(d => d.MultiPartFormPageItemID == i.Item.MultiPartFormPageItemID).Select(d => new MultiPartFormInstanceData(d)).ToList() }).ToList() }).ToList();
                }

                return ret;
                
            }
        }
    }
}
