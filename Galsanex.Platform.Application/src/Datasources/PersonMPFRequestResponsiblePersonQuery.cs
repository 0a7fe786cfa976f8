/*
 * Runs one query for form requests whose parent is a Person. When a selection is given, the
 * requests are narrowed to it. They are then inner-joined to the responsible person and sorted by
 * last name, then first name. The default email is read by a subquery on each row. The list is
 * built before the data context is disposed.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Galsanex.Common.Lib;
using Galsanex.Platform.Application.Data;
using Galsanex.Platform.Application.Views;

namespace Galsanex.Platform.Application.Datasources
{
    /// <summary>
    /// One row per form request made of a Person that names a responsible person, with that person's
    /// default email address. Selected holds multi-part form request IDs.
    /// </summary>
    public class PersonMPFRequestResponsiblePersonQuery : GalsanexDatasourceBase<MultiPartFormRequest, PersonMPFRequestResponsiblePersonQuery, PersonMPFRequestResponsiblePersonQuery>
    {
        public Guid MultiPartFormRequestID { get; set; }
        public Guid ParentID { get; set; }
        public Guid ResponsiblePersonID { get; set; }
        public string ResponsiblePersonFirstname { get; set; }
        public string ResponsiblePersonLastname { get; set; }
        public string ResponsiblePersonEmail { get; set; }

        public override List<PersonMPFRequestResponsiblePersonQuery> GetRawData(ParameterDictionary Parameters, QueryModifier modifier, List<Guid> Selected)
        {
            // The Person system class ID is computed once, before the query, and enters the SQL as
            // a plain value.
            int parentSystemClassID = new Person().GetSystemClassId();
            using (PlatformDataContext dc = (PlatformDataContext)(new MultiPartFormRequest()).GetDataContext())
            {
                var requests = dc.GetTable<tw_MultiPartFormRequest>().Where(r => r.ParentSystemClassID == parentSystemClassID);
                // Only a null selection skips this filter. An empty list matches no request and so
                // gives an empty result.
                if (Selected != null)
                    requests = requests.Where(r => Selected.Contains(r.MultiPartFormRequestID));
                // Because this is an inner join, requests with a null ResponsiblePersonID, or with
                // no matching person, are dropped. The Guid? cast makes the key types match the
                // nullable column.
                return (from r in requests
                        join p in dc.GetTable<tw_Person>() on r.ResponsiblePersonID equals (Guid?)p.PersonID
                        orderby p.Lastname, p.Firstname
                        select new PersonMPFRequestResponsiblePersonQuery
                        {
                            // The email subquery gives null when the person has no default
                            // address. If several rows are marked default, FirstOrDefault takes
                            // one without any set order.
                            MultiPartFormRequestID = r.MultiPartFormRequestID,
                            ParentID = r.ParentID,
                            ResponsiblePersonID = p.PersonID,
                            ResponsiblePersonFirstname = p.Firstname,
                            ResponsiblePersonLastname = p.Lastname,
                            ResponsiblePersonEmail = dc.GetTable<tw_EmailAddress>().Where(e => e.Default && e.ParentID == p.PersonID).Select(e => e.Email).FirstOrDefault()
                        }).ToList();
            }
        }

        public override Type ViewName()
        {
            return typeof(MultiPartFormRequestView);
        }

        public override Guid DatasourceID()
        {
            return new Guid("B30A617E-E372-45BF-A6B1-2167325004F0");
        }

        public override string DatasourceTitle()
        {
            return "Person Request for Information Responsible Person";
        }

        public override string MetaDataParentPropertyName()
        {
            // This must match the MultiPartFormRequestID property name above.
            return "MultiPartFormRequestID";
        }
    }
}
