using System;

namespace Galsanex.Platform.Application
{
    public partial class ReferenceRequest
    {
        public partial class App
        {
            /// <summary>
            /// The request as the public reference form shows it: the template's instructions,
            /// entry choices and custom-data group, the lead's student and program, and the school.
            /// Null when no such request exists.
            /// </summary>
            public static ReferenceRequest.Full GetForPublicForm(Guid ReferenceRequestID)
            {
                ReferenceRequest.Full request = GetFull(ReferenceRequestID);
                if (request == null) return null;
                ReferenceRequestTemplate template = ReferenceRequestTemplate.App.Get(request.ReferenceRequestTemplateID);
                if (template != null)
                {
                    request.Instructions = template.Instructions;
                    request.ShowTextEntry = template.ShowTextEntry;
                    request.ShowDocumentEntry = template.ShowDocumentEntry;
                    request.MetaDataGroupID = template.MetaDataGroupID;
                }
                Lead.Full lead = Lead.App.GetFull(request.LeadID);
                if (lead != null)
                {
                    request.StudentTitle = lead.StudentTitle;
                    request.ProgramTitle = lead.ProgramTitle;
                }
                request.SchoolTitle = Galsanex.Platform.Application.ClientSettings.CompanyName.GetValue();
                return request;
            }
        }
    }
}
