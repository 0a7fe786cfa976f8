/*
 * Builds the choices for who can check an extended-care participant in or out. When the key
 * carries an ExtendedCareParticipantID, it lists people related to that participant who can pick
 * them up, then additional pickup contacts, each labelled with its source. Without that ID it
 * lists teachers instead. Related people and teachers use a PersonID as the value, while contacts
 * use a ContactID, so a selected value may be either kind of ID.
 */
using System;
using System.Collections.Generic;
using Galsanex.Common.Admin.Views;
using Galsanex.Common.Lib;

namespace Galsanex.Platform.Application
{
    public class ExtendedCareCheckInOutPersonPicklist : PickList
    {
        public override List<PickListItem> GetItems(object key)
        {
            List<PickListItem> results = new List<PickListItem>();

            // A key that is not a ParameterDictionary, including null, is treated as an empty
            // dictionary, which leads to the teacher branch.
            ParameterDictionary param = key as ParameterDictionary ?? new ParameterDictionary();

            Guid? eepid = param.GetValueOr("ExtendedCareParticipantID", (Guid?)null);

            if (eepid != null)
            {

                ExtendedCareParticipant ee = ExtendedCareParticipant.App.Get(eepid.Value);


                // Each join row is resolved to its Person with a separate lookup, only to build
                // the display name.
                List<PersonJoin> pjs = PersonJoin.App.GetCanPickupRelated(ee.PersonID);

                foreach (PersonJoin pj in pjs)
                {
                    Person p = Person.App.Get(pj.PersonID);

                    results.Add(new PickListItem(p.Firstname + " " + p.Lastname + " (Related People)", p.PersonID.ToString()));
                }


                PagedResult<Contact.Full> contacts = Contact.App.GetCanPickUpContactsByPersonID(ee.PersonID, null);

                foreach (Contact.Full contact in contacts)
                {
                    results.Add(new PickListItem(contact.FirstName + " " + contact.LastName + " (Add'l Contact)", contact.ContactID.ToString()));
                }
            }
            else
            {
                // Teachers are searched with a null query modifier, and each teacher's PersonTitle
                // serves as the label.
                PagedResult<Teacher.Full> teacher = Teacher.App.Search(null);

                foreach (Teacher.Full teach in teacher)
                {
                    results.Add(new PickListItem(teach.PersonTitle, teach.PersonID.ToString()));
                }
            }

            return results;
        }
    }
}
