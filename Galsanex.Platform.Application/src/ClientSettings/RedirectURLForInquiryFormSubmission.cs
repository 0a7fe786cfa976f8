/*
 * Defines an internal string setting that holds a redirect URL for inquiry form submission. Its
 * DefaultValueForDatabase override returns an empty string.
 */
namespace Galsanex.Platform.Application.ClientSettings
{
    class RedirectURLForInquiryFormSubmission : ClientSettingBase<string, RedirectURLForInquiryFormSubmission>
    {
        public override string Title => "Redirect URL For Inquiry Form Submission";
        public override string Key => "redirect.url-for-inquiry";
        public override string CategoryTitle => "Inquiry";
        public override string DefaultValueForDatabase => "";
    }

}
