/*
 * Chooses which record classes a page of a multi-part form can be tied to. GetItems reads
 * MultiPartFormPageID from the key, loads the form that owns that page, and branches on the form's
 * SystemClassID. Each item carries a label and the system class ID, as a string, of a related
 * class. It returns null when the page ID is missing, no form is found, or the form's class is not
 * Person, Enrollment, LeadContract or LeadApplication.
 */
using System;
using System.Collections.Generic;
using Galsanex.Common.Lib;
using Galsanex.Common.Admin.Views;

namespace Galsanex.Platform.Application
{
    public class MetaDataGroupMPFViewTieToPickList : PickList
    {
        public override List<PickListItem> GetItems(object key)
        {
            var param = key as ParameterDictionary ?? new ParameterDictionary();
            if (param == null)
            {
                return null;
            }

            var id = param.GetValueOr<Guid?>("MultiPartFormPageID", null);

            if (!id.HasValue)
            {
                return null;
            }

            var mpf = MultiPartForm.App.GetForPage(id.Value);

            if (mpf == null)
            {
                return null;
            }

            var systemClassId = mpf.SystemClassID;

            // A throwaway instance is created only to read its system class ID for the comparison.
            if (systemClassId == new Person().GetSystemClassId())
            {
                // A Person form offers the request itself, the person and that person's volunteer
                // record.
                return new List<PickListItem>()
                {
                    new PickListItem("Request", new MultiPartFormInstanceData().GetSystemClassId().ToString()),
                    new PickListItem("Person", new Person().GetSystemClassId().ToString()),
                    new PickListItem("Person's Volunteer", new Volunteer().GetSystemClassId().ToString())
                };
            }
            else if (systemClassId == new Enrollment().GetSystemClassId())
            {
                // An Enrollment form reaches the student's person through Person's class ID, under
                // the label "Student's Person".
                return new List<PickListItem>()
                {
                    new PickListItem("Request", new MultiPartFormInstanceData().GetSystemClassId().ToString()),
                    new PickListItem("Enrollment", new Enrollment().GetSystemClassId().ToString()),
                    new PickListItem("Admission", new Admission().GetSystemClassId().ToString()),
                    new PickListItem("Student", new Student().GetSystemClassId().ToString()),
                    new PickListItem("Student's Person", new Person().GetSystemClassId().ToString())
                };
            }
            else if (systemClassId == new LeadContract().GetSystemClassId())
            {
                return new List<PickListItem>()
                {
                    new PickListItem("Contract", new LeadContract().GetSystemClassId().ToString()),
                    new PickListItem("Lead", new Lead().GetSystemClassId().ToString())
                };
            }
            else if (systemClassId == new LeadApplication().GetSystemClassId())
            {
                return new List<PickListItem>()
                {
                    new PickListItem("Application", new LeadApplication().GetSystemClassId().ToString()),
                    new PickListItem("Lead", new Lead().GetSystemClassId().ToString())
                };
            }
            // Any other form class has no tie targets.
            return null;
        }
    }
}
