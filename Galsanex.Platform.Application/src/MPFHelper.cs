/*
 * Supplies static helpers for the multi-part form flow. They push HTML progress panels through
 * SystemMessage.App, discover form view types by reflecting over the assembly that holds Person,
 * build display titles for form instances, and resolve which record a form instance should be tied
 * to. Type discovery creates an instance of each concrete MPFViewBase subclass so that its Title,
 * MPFBaseID and IsFileUpload can be read, and GetType and GetUploadTypes build on GetAllTypes.
 * DeriveParentForTieToMPF picks a query by the system class of the form's source record and by the
 * requested target class, and shares one data context across the queries of a call.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Web.ApplicationServices;
using Galsanex.Platform.Application.Data;
using Galsanex.Common.Admin.Views;
using Galsanex.Common.Lib;
using System.IO;
using System.Data;
using Galsanex.Common.Lib.Application;
using System.Transactions;
using System.Reflection;

namespace Galsanex.Platform.Application
{
    public static class MPFHelper
    {
        /// <summary>
        /// Message is used as a composite format string with markers as its arguments, so any
        /// literal brace in it must be doubled or string.Format throws FormatException.
        /// </summary>
        public static void WriteProgressMessage(string Message, params string[] markers)
        {
            SystemMessage.App.WriteQuickProgressMessage(string.Format(Message,markers));
        }

        public static void RemoveProgressMessage()
        {
            SystemMessage.App.DumpProgressMessage();
        }

        /// <summary>
        /// Renders a six-step checklist and a bar whose width is Step/6 as a percent. For Step 3
        /// the bar is 50% wide and the first three items are checked, because item n is checked
        /// when Step &gt; n-1; Step 0 shows every box empty.
        /// </summary>
        public static void PutProgress(int Step)
        {
            var max = "6";
            // Decimal division keeps the fraction; with int division 3/6 would be 0 and the bar
            // would be empty.
            var thisStep = (decimal)Step;
            var maxStep = (decimal)Convert.ToInt32(max);

            // HTML character references for a checked and an empty ballot box.
            var hasCheck = "&#x2611;";
            var noCheck = "&#x2610;";

            var strProgress = $@"
<div style=""background-color:White; padding: 10px; border: 1px solid black; border-radius: 10px; box-shadow: 10px 10px 5px 0px rgba(0,0,0,0.25);"">
<div class=""tw-import-progress-bar"" style=""margin:auto;width:200px;border:solid 1px Black;"">
    <div style=""background-color:green;color: white;font-size: 16px;width:{(thisStep / maxStep) * 100}%"">PROGRESS</div>
</div>

<div style=""margin:auto;display:flex;text-align:center;align-items:center;justify-content:center;"">
  <div>{(Step > 0 ? hasCheck : noCheck)}</div><div>Validating Form</div>
</div>
<div style=""margin:auto;display:flex;text-align:center;align-items:center;justify-content:center;"">
   <div>{(Step > 1 ? hasCheck : noCheck)}</div><div>Saving Form Record</div>
</div>
<div style=""margin:auto;display:flex;text-align:center;align-items:center;justify-content:center;"">
   <div>{(Step > 2 ? hasCheck : noCheck)}</div><div>Generating Payment Invoice(s)</div>
</div>
<div style=""margin:auto;display:flex;text-align:center;align-items:center;justify-content:center;"">
   <div>{(Step > 3 ? hasCheck : noCheck)}</div><div>Contacting External Payment Provider</div>
</div>
<div style=""margin:auto;display:flex;text-align:center;align-items:center;justify-content:center;"">
   <div>{(Step > 4 ? hasCheck : noCheck)}</div><div>Actualizing Payment</div>
</div>
<div style=""margin:auto;display:flex;text-align:center;align-items:center;justify-content:center;"">
   <div>{(Step > 5 ? hasCheck : noCheck)}</div><div>Saving Official Copy</div>
</div>
</div>
";
            // After interpolation the HTML contains no braces, so using it as the format string
            // with no markers leaves it unchanged.
            WriteProgressMessage(strProgress);
        }

        /// <summary>
        /// Each concrete MPFViewBase subclass in the assembly holding Person is created with
        /// Activator.CreateInstance, so each needs a public parameterless constructor or the call
        /// throws. A fresh set of instances is built on every call and sorted by Title.
        /// </summary>
        public static List<MPFViewBase> GetAllTypes()
        {
            List<MPFViewBase> results = Assembly.GetAssembly(typeof(Person))
                .GetTypes()
                .Where(x => x.IsAbstract == false)
                .Where(x => x.IsSubclassOf(typeof(MPFViewBase)))
                .Select(x => Activator.CreateInstance(x) as MPFViewBase)
                .OrderBy(x => x.Title)
                .ToList();
            return results;
        }

        /// <summary>
        /// Rebuilds the full list on each call. Returns null when no view has the given MPFBaseID;
        /// if several match, the first in Title order wins.
        /// </summary>
        public static MPFViewBase GetType(Guid MPFBaseID)
        {
            List<MPFViewBase> results = GetAllTypes();
            MPFViewBase result = results.Where(x => x.MPFBaseID == MPFBaseID).FirstOrDefault();

            return result;
        }

        /// <summary>
        /// Because the query is lazy, candidates are instantiated one at a time only until one has
        /// the given MPFBaseID. The GetFullName result for that Type is returned, or null when none
        /// matches.
        /// </summary>
        public static string GetTypeFullName(Guid MPFBaseID)
        {
            string result = Assembly.GetAssembly(typeof(Person))
                .GetTypes()
                .Where(x => x.IsAbstract == false)
                .Where(x => x.IsSubclassOf(typeof(MPFViewBase)))
                .Where(x => (Activator.CreateInstance(x) as MPFViewBase).MPFBaseID == MPFBaseID)
                .Select(x => x.GetFullName()).FirstOrDefault();
            return result;
        }

        public static List<MPFViewBase> GetUploadTypes()
        {
            // Keeps only views flagged IsFileUpload, in Title order.
            List<MPFViewBase> results = GetAllTypes().Where(x => x.IsFileUpload).ToList();
            return results.OrderBy(x => x.Title).ToList();
        }

        /// <summary>
        /// Throws if the instance does not exist. When a lead application points at the instance,
        /// the title comes from that application's lead, e.g. Firstname A and Lastname B give
        /// "Application for A B"; otherwise the instance Description is used.
        /// </summary>
        public static string DeriveTitleForDirectConnectedInstance(Guid MultiPartFormInstanceID)
        {
            var instance = MultiPartFormInstance.App.Get(MultiPartFormInstanceID);
            if (instance == null) throw new Exception("The instance indicated in DeriveTitleForDirectConnectedInstance does not exist!");
            string result = "";

            var application = LeadApplication.App.GetSingleForMultiPartFormInstance(MultiPartFormInstanceID);
            if (application != null)
            {
                var lead = Lead.App.Get(application.LeadID);
                result = string.Format("Application for {0} {1}", lead.Firstname, lead.Lastname);
            }

            // The fallback applies only when no application was found, because the formatted text
            // is never empty, even with blank names.
            if (string.IsNullOrEmpty(result)) result = instance.Description;
            return result;
        }

        /// <summary>
        /// Returns the ID of the record of class TargetSystemClassID that form data should be tied
        /// to. If the target is the form data class itself, the given data ID comes back without
        /// any lookup. Otherwise the branch is chosen first by the class of the instance's source
        /// record, then by the target, and any pairing not handled falls through to the exception
        /// at the end.
        /// </summary>
        public static Guid? DeriveParentForTieToMPF(Guid? MultiPartFormInstanceDataID, int TargetSystemClassID, Guid MultiPartFormInstanceID)
        {
            //context
            using (var ctx = new PlatformDataContext(Connection.GetConnectionString()))
            {
                if (TargetSystemClassID == new MultiPartFormInstanceData().GetSystemClassId())
                {
                    return MultiPartFormInstanceDataID;
                }
                else
                {
                    var instance = MultiPartFormInstance.App.GetFull(MultiPartFormInstanceID);
                    // Value throws InvalidOperationException when the instance has no source class
                    // ID, so the instance must carry one.
                    var sourceSCID = instance.MultiPartFormSystemClassID.Value;

                    if (sourceSCID == new LeadApplication().GetSystemClassId())
                    {
                        //all direct tie queries here
                        var currAppQry = from p in ctx.tw_LeadApplications.Where(x => x.MultiPartFormInstanceID == MultiPartFormInstanceID) select p.LeadApplicationID;
                        // currAppQry is a deferred query. The branches either run it directly or
                        // embed it through Contains, so the application and its LeadID are
                        // resolved in one database statement.
                        if (TargetSystemClassID == new LeadApplication().GetSystemClassId())
                        {
                            return currAppQry.FirstOrDefault();
                        }
                        else if (TargetSystemClassID == new Lead().GetSystemClassId())
                        {
                            return (from p in ctx.tw_LeadApplications.Where(la => currAppQry.Contains(la.LeadApplicationID)) select p.LeadID).FirstOrDefault();
                        }
                    }
                    else if (sourceSCID == new LeadContract().GetSystemClassId())
                    {
                        //all direct tie queries here
                        var currLCQry = from p in ctx.tw_LeadContracts.Where(x => x.MultiPartFormInstanceID == MultiPartFormInstanceID) select p.LeadContractID;
                        if (TargetSystemClassID == new LeadContract().GetSystemClassId())
                        {
                            return currLCQry.FirstOrDefault();
                        }
                        else if (TargetSystemClassID == new Lead().GetSystemClassId())
                        {
                            return (from p in ctx.tw_LeadContracts.Where(lc => currLCQry.Contains(lc.LeadContractID)) select p.LeadID).FirstOrDefault();
                        }
                        else if (TargetSystemClassID == new Admission().GetSystemClassId() ||
                            TargetSystemClassID == new Person().GetSystemClassId() ||
                            TargetSystemClassID == new Student().GetSystemClassId())
                        {
                            // For Admission, Person or Student targets, the first contract ID and
                            // the target class are handed to
                            // LeadContract.App.GetOrCreatePersonIDForLeadContract, and its result
                            // is returned.
                            return LeadContract.App.GetOrCreatePersonIDForLeadContract(currLCQry.FirstOrDefault(), TargetSystemClassID);
                        }
                    }
                    else if (sourceSCID == new Person().GetSystemClassId())
                    {
                        //all direct tie queries here
                        var currPQry = from p in ctx.tw_MultiPartFormRequests.Where(x => x.MultiPartFormInstanceID == MultiPartFormInstanceID) select p.ParentID;
                        // For a Person source, the ParentID of this instance's form requests is
                        // taken as the person ID.
                        if (TargetSystemClassID == new Person().GetSystemClassId())
                        {
                            return currPQry.FirstOrDefault();
                        }
                        else if (TargetSystemClassID == new Volunteer().GetSystemClassId())
                        {
                            // Looks up a volunteer for that person. When the lookup yields null, a
                            // volunteer is created for the first person ID and its new VolunteerID
                            // is returned.
                            var volFind = ctx.tw_Volunteers.Where(v => currPQry.Contains(v.PersonID)).Select(v => v.VolunteerID).FirstOrDefault();
                            if (volFind == null)
                            {
                                Guid personId = currPQry.FirstOrDefault();
                                volFind = Volunteer.App.Create(personId).VolunteerID;                             
                            }
                            return volFind;
                        }
                    }
                    else if (sourceSCID == new Enrollment().GetSystemClassId())
                    {
                        //all direct tie queries here
                        var currPQry = from mftr in ctx.tw_MultiPartFormRequests.Where(x => x.MultiPartFormInstanceID == MultiPartFormInstanceID) select mftr.ParentID;
                        // For an Enrollment source, the request ParentID is the enrollment ID.
                        // Admission, Student and Person targets follow the enrollment to its
                        // admission, then the admission's student, then the student's person.
                        if (TargetSystemClassID == new Admission().GetSystemClassId())
                        {
                            return (from e in ctx.tw_Enrollments.Where(e => currPQry.Contains(e.EnrollmentID)) select e.AdmissionID).FirstOrDefault();
                        }
                        else if (TargetSystemClassID == new Enrollment().GetSystemClassId())
                        {
                            return currPQry.FirstOrDefault();
                        }
                        else if (TargetSystemClassID == new Student().GetSystemClassId())
                        {
                            return (from e in ctx.tw_Enrollments.Where(e => currPQry.Contains(e.EnrollmentID)) select e.tw_Admission.StudentID).FirstOrDefault();
                        }
                        else if (TargetSystemClassID == new Person().GetSystemClassId())
                        {
                            return (from e in ctx.tw_Enrollments.Where(e => currPQry.Contains(e.EnrollmentID)) select e.tw_Admission.tw_Student.PersonID).FirstOrDefault();
                        }

                    }
                    // Reached when the source class is none of the four handled, or when the
                    // target is not handled for that source.
                    throw new Exception(string.Format("A MultiPartFormInstanceID and TargetSystemClassID did not match a known combination in DeriveParentForTieToMPF! ({0} {1})", MultiPartFormInstanceDataID.ToString(), TargetSystemClassID.ToString()));

                }
            }
        }
    }
}
