/*
 * Sets up the inquiry view's dynamic UI rules by attaching delegates, evaluated later against a
 * ParameterDictionary, to the "Close" toolbar item's visibility and to an Edit layout entry's
 * enabled state.
 */
using System;
using System.Linq;
using System.Transactions;
using System.Web;
using System.Web.Security;
using Galsanex.Platform.Application.Data;
using Galsanex.Common.Lib;
using Galsanex.Common.Admin.Views;

namespace Galsanex.Platform.Application.Views
{
    public partial class InquiryView : CrudViewBaseSimple<
        Inquiry, Inquiry.Full, Inquiry.App,
        tw_Inquiry, Guid>
    {
        private void prepare()
        {
            // SingleOrDefault throws if more than one toolbar item has PropertyName "Close", and
            // yields the default when none does.
            ToolbarItems.SingleOrDefault(_ => _.PropertyName == "Close").Do(item =>
            {
                item.BooleanProperties["IsVisible"] =
                    new Func<ParameterDictionary, Object>(p =>
                        {
                            // Missing DateOfBirth or SuperTermID keys become null and are passed
                            // to CalculateAgeAtCutoff as null.
                            var result = p.GetValueOr<DateTime?>("DateOfBirth", null);
                            var superTermId = p.GetValueOr<Guid?>("SuperTermID", null);
                            return new { AgeAtCutoff = Inquiry.App.CalculateAgeAtCutoff(result, superTermId) };
                        });
            });
            // Index 1 of the Edit layout is enabled only while InquiryID is missing or null; once
            // an ID is present, it is disabled.
            Layouts["Edit"][1].BooleanProperties["IsEnabled"] = new Func<ParameterDictionary, Object>(p => p.GetValueOr<Guid?>("InquiryID", null) == null);
            
            return;
        }
    }
}
