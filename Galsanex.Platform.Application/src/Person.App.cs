using System;
using System.Linq;
using System.Linq.Expressions;
using System.Web;
using System.Data.Linq;
using System.Data;
using System.Collections.Generic;
using Galsanex.Common.Lib.Validation;
using System.Transactions;
using Galsanex.Common.Lib;
using Galsanex.Common.Lib.Application;
using Galsanex.Common.Admin.Views;
using Galsanex.Platform.Application.Data;

namespace Galsanex.Platform.Application
{
    /// <summary>
    /// Person objects are our principal "identity" objects in our system.  In the
    /// vast majority of cases the Person object will be the largest
    /// "CodeBehind" object in the system. This means the most code revolves around it.
    /// People in our system can have roles or be a member of a certain class
    /// and have abilities relevant to the role. While we are a Student Information System
    /// the person object is a central place to branch out from for every object including
    /// course, student, faculty, section, and others.
    /// </summary>
    public partial class Person : GalsanexPlatformObject<Person, tw_Person>, IEmailable, IFilterable, IFilterQualifier, IInvoiceOwner, ITaskable, IParentFinderTitleExpression<tw_Person>
    {
        public new partial class App : GalsanexCrudApplicationLogic<Person, tw_Person, Person.Full, Guid, Person.App>
        {
            /// <summary>
            /// Gets the unknown accounting person.  This object represents anything we do not know who to categorize transactions with.  Everything
            /// gets paid to someone or comes from someone, and we track our income and expenses against people.  If we don't know who to assign it to
            /// we make note of this indefinite quantity...Unknown.
            /// </summary>
            /// <returns></returns>
            public static Person GetUnknownAccountingPerson()
            {
                // A fixed ID means every caller gets the same record; it is created on first use
                // and reused after that.
                Guid personID = new Guid(UNKNOWN_ACCOUNTING_PERSON_ID);
                Person p = Person.App.Get(personID);
                if (p == null)
                {
                    p = Person.App.New();
                    p.PersonID = personID;
                    p.Firstname = "UNKNOWN";
                    p.Lastname = "Accounting";
                    var r = Person.App.Update(p);
                    if (!r.WasSuccessful)
                    {
                        // If the record cannot be created, the failure is logged, an emergency
                        // email is sent and the method throws, so callers never get a null person.
                        SystemLog.App.LogResults("Error creating the Unknown Accounting Person", r);
                        SystemLog.App.SendEmergencyEmail("Error creating the Unknown Accounting Person for " + ClientSettings.CompanyName.GetValue(), "There was an error creating the unknown accounting person record we use to categorize unknown external charges. Exception Error Message: " + r.MakeNiceException().Message);
                        throw new Exception("Error creating unknown invoicing Account");
                    }
                }
                return p;
            }

            /// <summary>
            /// Gets the jalmevo accounting person. This object represents all of the things that we charge the client, and everything has to be categorized against people.  We invoice them against the JalmeVo person.
            /// </summary>
            /// <returns></returns>
            public static Person GetJalmeVoAccountingPerson()
            {
                // Same pattern as the unknown accounting person: one fixed record, created on
                // demand, and an exception if creation fails.
                Guid personID = new Guid(JALMEVO_ACCOUNTING_PERSON_ID);
                Person p = Person.App.Get(personID);
                if (p == null)
                {
                    p = Person.App.New();
                    p.PersonID = personID;
                    p.Firstname = "JalmeVo";
                    p.Lastname = "Accounting";
                    var r = Person.App.Update(p);
                    if (!r.WasSuccessful)
                    {
                        SystemLog.App.LogResults("Error creating the JalmeVo Accounting Person", r);
                        SystemLog.App.SendEmergencyEmail("Error creating the JalmeVo Accounting Person for " + ClientSettings.CompanyName.GetValue(), "There was an error creating the jalmevo accounting person record we use to invoice the client. Exception Error Message: " + r.MakeNiceException().Message);
                        throw new Exception("Error creating Client invoicing Account");
                    }
                }
                return p;
            }

            /// <summary>
            /// Gets all people associated with a particular student
            /// </summary>
            /// <param name="StudentID"></param>
            /// <param name="modifier"></param>
            /// <returns></returns>
            public static PagedResult<Person.Full> GetByStudentID(Guid StudentID, QueryModifier modifier = null)
            {
                using (var dc = Person.NewDataContext)
                {
                    var iq = from p in dc.tw_Persons
                             join s in dc.tw_Students on p.PersonID equals s.PersonID
                             where s.StudentID == StudentID
                             select new Person.Full(p);
                    // Paging and sorting from modifier are applied while dc is still open.
                    return iq.Apply(dc, modifier);
                }
            }
            /// <summary>
            /// Gets all people most likely by name from a specific import ID
            /// </summary>
            /// <param name="ExternalID"></param>
            /// <param name="ExternalDBName"></param>
            /// <returns></returns>
            public static List<Person.Full> GetByExternalDBID(string ExternalID, string ExternalDBName)
            {
                using (var dc = Person.NewDataContext)
                {
                    var iq = from p in dc.tw_Persons
                             join ilm in dc.tw_ImportLogMaps on p.PersonID equals ilm.OurID
                             where ilm.OutsideSystemName == ExternalDBName &&
                             ilm.OutsideSystemID == ExternalID
                             select new Person.Full(p);
                    // ToList runs the query before the context is disposed; the result can hold
                    // several people when one outside ID is mapped more than once.
                    return iq.ToList();
                }
            }

            /// <summary>
            /// Applies the person specific new values to a new object.
            /// </summary>
            /// <param name="person">The person.</param>
            /// <returns></returns>
            public static Person ApplyAdditionalNewValues(Person person)
            {
                //nothing extra needed for now
                return person;
            }


            public static string SetTaggedTitle(ParameterDictionary Parameters)
            {
                string T = "Tagged With: {0}";
                string tagName = "*Unknown Tag*";
                if (Parameters != null && Parameters.ContainsKey("TagID"))
                {
                    // TagID must be Guid text, otherwise the constructor throws a FormatException.
                    Guid TagID = new Guid(Parameters["TagID"].ToString());
                    Tag t = Tag.App.Get(TagID);
                    if (t != null)
                        tagName = t.Name;
                }
                // A missing parameter or tag gives "Tagged With: *Unknown Tag*".
                return string.Format(T, tagName);
            }

            public static Person GetByAdmissionID(Guid AdmissionID)
            {
                using (var dc = Person.NewDataContext)
                    return dc.tw_Admissions.Where(x => x.AdmissionID == AdmissionID).Select(x => new Person(x.tw_Student.tw_Person)).FirstOrDefault();
            }

            public static Dictionary<string, string> GetDocumentMetaData(ParameterDictionary p)
            {
                Dictionary<string, string> wizData = new Dictionary<string, string>();
                var ID = p.GetValueOr<Guid?>("ParentID", null);
                // Uploads need a parent; the returned dictionary holds only the PersonID key.
                if (!ID.HasValue)
                    throw new Exception("A ParentID is required to upload to a Person!");

                wizData["PersonID"] = ID.Value.ToString();

                return wizData;
            }

            /// <summary>
            /// Performs update actions.
            /// </summary>
            /// <param name="PrimaryKeyID">The primary key ID.</param>
            /// <param name="Changes">The changes.</param>
            /// <returns></returns>
            public static ValidationResultCollection Update(Guid PrimaryKeyID, ParameterDictionary Changes)
            {
                // Until scope.Complete() runs, disposing the scope rolls back everything here,
                // including the core person update, so a failure in any later step leaves no
                // partial save.
                using (var scope = TransactionHelper.NewReadCommitted())
                {/*need transaction to ruin the insert completely if something goes wrong...want to preserve if nothing wrong*/

                    var dob = Changes.GetValueOr<string>("DateOfBirth", null);
                    // An empty DateOfBirth is turned into null so the field is cleared instead of
                    // being converted from a blank string.
                    if (dob == "")/*Since it's an enumerated type...don't want blanks, this is the "nice" marker*/
                        Changes["DateOfBirth"] = null;

                    // The person is read before the update so the old first and last names can be
                    // compared afterwards to decide whether salutations need recalculating.
                    var oldP = Person.App.Get(PrimaryKeyID);
                    // This call sits outside the try, so an exception here leaves the method and
                    // the undisposed-complete scope rolls back.
                    var result = GalsanexCrudApplicationLogic<Person, tw_Person, Person.Full, Guid, Person.App>.Update(PrimaryKeyID, Changes);
                    try
                    {
                        if (result.WasSuccessful)
                        {//if it's successful we will do the rest of this fooder
                            var MDVs = Changes.GetValueOr<ParameterDictionary>("MetaDatas", null);
                            var SMDVs = Changes.GetValueOr<ParameterDictionary>("SystemMetaDatas", null);
                            if (MDVs != null)
                            {
                                // Custom field values are reconciled only when both the values and
                                // their group ID are sent; values without a group ID are ignored.
                                var mdgid = Changes.GetValueOr<Guid?>("MetaDataGroupID", null);
                                if (mdgid != null)
                                {
                                    result += MetaDataValue.App.ValidateAndReconcile(PrimaryKeyID, (new Person()).GetSystemClassId(), null, mdgid.Value, MDVs);
                                }
                            }
                            if (SMDVs != null)
                            {
                                var smdgid = Changes.GetValueOr<Guid?>("SystemMetaDataGroupID", null);
                                if (smdgid != null)
                                {
                                    result += MetaDataValue.App.ValidateAndReconcile(PrimaryKeyID, (new Person()).GetSystemClassId(), null, smdgid.Value, SMDVs);
                                }
                            }
                            // The picture is saved only when the custom fields reconciled
                            // successfully, so a bad field value also discards the upload.
                            if (result.WasSuccessful)
                            {
                                var file = Changes.GetPostedFile();
                                if (file != null)
                                {
                                    result += Picture.App.Reconcile(PrimaryKeyID, (new Person()).GetSystemClassId(), file);
                                }
                            }

                            if (result.WasSuccessful)
                            {
                                result += DonorProfile.App.CheckForRecalcs(PrimaryKeyID);

                                //re-calc salutations if needed
                                if (result.WasSuccessful)
                                {
                                    // The person is read again to see the saved names; if oldP was
                                    // null no salutation recalculation happens.
                                    var newP = Person.App.Get(PrimaryKeyID);
                                    if (oldP != null && (oldP.Firstname != newP.Firstname || oldP.Lastname != newP.Lastname))
                                    {
                                        result += Address.App.RecalcSalutationsForChangedMember(PrimaryKeyID);
                                        // The message from the salutation recalculation is cleared
                                        // so it does not reach the caller as the update's message.
                                        result.Message = null;
                                    }
                                }

                            }

                            if (result.WasSuccessful)
                                scope.Complete();
                        }
                    }
                    catch (Exception ex)
                    {
                        // Exceptions from the follow-up steps are returned in the result instead
                        // of thrown; the scope is never completed in that case, so the whole
                        // update is rolled back.
                        result.Add(ex);
                    }
                    return result;
                }
            }

            public static Person GetByDefaultEmailAddress(string EmailAddress)
            {
                // Returns the first person whose email row matches exactly, or null; with no
                // ordering, which person comes back when several share an address is not fixed.
                using (var dc = Person.NewDataContext)
                    return (from p in dc.tw_Persons
                            from ej in dc.tw_EmailAddresses
                            where p.PersonID == ej.ParentID && ej.Email == EmailAddress
                            select p).Select(x => new Person(x)).FirstOrDefault();
            }
        }
    }
}
