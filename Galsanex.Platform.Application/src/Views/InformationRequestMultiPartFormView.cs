/*
 * Configures the admin view for information-request multi-page forms. Unlike the lead application
 * and lead contract views, it keeps SystemClassID as an ordinary get/set data field, so the user
 * chooses the form's use. It only points the grid's search at App.SearchInformationRequests and
 * relabels the grid, and everything else comes from MultiPartFormView.
 */
namespace Galsanex.Platform.Application.Views
{
    using static MultiPartForm;
    using Galsanex.Common.Admin.Views;
    using Galsanex.Common.Lib;

    public class InformationRequestMultiPartFormView : MultiPartFormView
    {

        /// <summary>
        /// Overridden only to attach attributes. The auto-property keeps whatever value is bound to
        /// it, unlike the fixed getters in the lead views. The NiceName help text is HTML and
        /// contrasts four choices: Enrollments, People, Lead Applications and Lead Contracts.
        /// </summary>
        [DataField]
        [MultiPartFormInfoRequestSystemClassesPickList]
        [NiceName("Form Used For", "<ul> <li><strong>Enrollments:</strong> Collects data about a <em>student enrolled in the school</em>. Primarily used to send to parents of students to provide information about their child. Sample information collected by this form: a student's emergency contacts, a student's health records, documents to be stored in a student's record. If you intend to collect information about a student, select 'Enrollments' as your MPF form.</li>" +
                                "<li><strong>People:</strong> Collects data about a <em>person</em> themself. Primarily used to send directly to parents, volunteers, students, donors and others to provide information about <em>themselves</em>. This form is <em>NOT</em> meant to be sent to a person to fill out information about someone else (e.g., their child). Sample information collected by this form: a person's contact information (address, email, phone, etc.), a person's health records, a person's volunteering preferences, etc. If you intend to collect information about a person themself, select 'People' as your MPF form.</li>" +
                                "<li><strong>Lead Applications:</strong> Used for online applications. It can be filled out by the parent of a student or by the student self-applicant themself during the admissions process.</li>" +
                                "<li><strong>Lead Contracts:</strong> Used for online enrollment contracts. It can be filled out by the parent of a student or by the student self-applicant themself during the enrollment process. Contract forms may contain fees and tuition costs that can be collected online .</li></ul>")]
        public override int SystemClassID { get; set; }


        public override StateConfiguration Grid
        {
            get
            {
                // Starts from the base grid state so that everything except the search method is
                // inherited; only Method is replaced, pointing to App.SearchInformationRequests.
                var config = base.Grid;
                config.Method = MethodConfiguration.MethodInvoke(typeof(App), nameof(App.SearchInformationRequests));
                return config;
            }
        }

        public override LayoutConfiguration GridForm
        {
            get
            {
                // Only the label text changes; the layout items stay as the base builds them.
                var config = base.GridForm;
                config.Label = LabelConfiguration.TextOnly("Information Request Multi-Page Forms");
                return config;
            }
        }
    }
}
