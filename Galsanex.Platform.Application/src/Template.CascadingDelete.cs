/*
 * Blocks deletion of a Template while other records still use it. OnBeforeDelete counts, by
 * TemplateID, the emails, events, inquiry templates (as success template), invoices (as statement
 * template and as invoice template, checked separately), occurrences and resources that reference
 * the template. It adds one exception result, with the count, for each kind found. Any object that
 * is not a Template passes with success.
 */
using System;
using Galsanex.Common.Lib.Validation;
using Galsanex.Platform.Application.Data;

namespace Galsanex.Platform.Application
{
    public partial class Template
    {
        /// <summary>
        /// Attached to Template through the [Template.CascadingDelete] attribute on the class.
        /// </summary>
        public class CascadingDelete : Common.Lib.Application.CascadingDelete
        {
            public override ValidationResultCollection OnBeforeDelete(object to_delete, bool Confirmed, System.Data.Linq.DataContext ctx)
            {
                ValidationResultCollection rtn = ValidationResultCollection.Success;

                Template tpl = to_delete as Template;

                if (tpl == null)
                    return rtn;

                // The lookups run inside one read-committed transaction scope. It is completed
                // only when no reference was found; otherwise it is disposed without completing.
                using (var ts = Common.Lib.TransactionHelper.NewReadCommitted())
                {
                    string overrideDeleteMessage = "";

                    // Null is passed as the query modifier and only TotalRecords is read, so each
                    // check relies on the total count rather than on a returned page.
                    var emails = Email.App.GetByTemplateID(tpl.TemplateID, null);

                    // Each check adds its own result, so a template used by 3 emails and 1 event
                    // yields two exception results reported together, rather than stopping at the
                    // first.
                    if (emails != null && emails.TotalRecords > 0)
                        rtn += ValidationResult.Exception($"Cannot delete because <b>{emails.TotalRecords}</b> Emails are using this Templates");

                    var evts = Event.App.GetByTemplateID(tpl.TemplateID, null);

                    if (evts != null && evts.TotalRecords > 0)
                        rtn += ValidationResult.Exception($"Cannot delete because <b>{evts.TotalRecords}</b> Events are using this Templates");

                    var invTemplates = InquiryTemplate.App.GetBySuccessTemplateID(tpl.TemplateID, null);

                    if (invTemplates != null && invTemplates.TotalRecords > 0)
                        rtn += ValidationResult.Exception($"Cannot delete because <b>{invTemplates.TotalRecords}</b> Inquiry Templates are using this Templates");


                    // An invoice that uses the template as both its statement template and its
                    // invoice template is counted in both invoice messages.
                    var invoicesStatement = Invoice.App.GetByStatementTemplateID(tpl.TemplateID, null);

                    if (invoicesStatement != null && invoicesStatement.TotalRecords > 0)
                        rtn += ValidationResult.Exception($"Cannot delete because <b>{invoicesStatement.TotalRecords}</b> Invoices are using this Templates");

                    var invoices = Invoice.App.GetByInvoiceTemplateID(tpl.TemplateID, null);

                    if (invoices != null && invoices.TotalRecords > 0)
                        rtn += ValidationResult.Exception($"Cannot delete because <b>{invoices.TotalRecords}</b> Invoices are using this Templates");

                    var occs = Occurrence.App.GetByTemplateID(tpl.TemplateID, null);

                    if (occs != null && occs.TotalRecords > 0)
                        rtn += ValidationResult.Exception($"Cannot delete because <b>{occs.TotalRecords}</b> Occurrences are using this Templates");

                    var reses = Resource.App.GetByTemplateID(tpl.TemplateID, null);

                    if (reses != null && reses.TotalRecords > 0)
                        rtn += ValidationResult.Exception($"Cannot delete because <b>{reses.TotalRecords}</b> Resources are using this Templates");

                    if (!string.IsNullOrEmpty(overrideDeleteMessage) && rtn.WasSuccessful)
                        rtn.AddResult(new ValidationResult()
                        {
                            ResultWarningLevel = ValidationResult.ValidateResultWarningLevelEnum.Warning,
                            Message = "Are you sure you want to delete this record?<br/><br/>" + overrideDeleteMessage
                        });

                    if (rtn.WasSuccessful)
                        ts.Complete();

                    return rtn;
                }
            }
        }
    }
}
