/*
 * Defines a string setting that holds a redirect URL for donation form submission. It has no
 * access modifier, so it is internal to its assembly.
 */
namespace Galsanex.Platform.Application.ClientSettings
{
    class RedirectURLForDonationFormSubmission : ClientSettingBase<string, RedirectURLForDonationFormSubmission>
    {
        public override string Title => "Redirect URL For Donation Form Submission";
        public override string Key => "redirect.url-for-donation";
        public override string CategoryTitle => "Donation";
    }

}
