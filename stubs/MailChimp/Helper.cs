// Stand-in for the MailChimp client library (not served by NuGet): the e-mail address parameter
// that the calls of Galsanex.Common.MailChimp.Lib pass, written from those calls.
namespace MailChimp.Helper
{
    public class EmailParameter
    {
        public string Email { get; set; }
    }
}
