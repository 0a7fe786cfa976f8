/*
 * Requests a sign-in token from a remote service by posting the person's details and the
 * configured password as a URL-encoded form to the URL from MagicHourConfig. It then reads the
 * token from the XML reply. It returns null when the server answers with an HTTP error, and other
 * failures propagate to the caller.
 */
using System;
using System.Linq;
using System.Text;
using System.Web;
using Galsanex.Common.Lib.Helpers;
using System.Net;
using System.Xml;

namespace Galsanex.Common.Lib.MagicHour
{
    public static class MagicHourActions
    {
        public static string GetToken(Guid PersonID, string Firstname, string Lastname, string Gender, string DefaultEmail, string StudentPrograms, string WardPrograms, bool IsTeacher)
        {
            string get_token_url = MagicHourConfig.GetTokenUrl;
            string password = MagicHourConfig.Password;

            // Order matters here because "non" is tested before "m": "Nonbinary" gives "3", "Male"
            // "1", "Female" "2", and null or empty "0".
            string gender = string.IsNullOrEmpty(Gender) ? "0" :
                    Gender.ToLower().Contains("non") ? "3" :
                        Gender.ToLower().StartsWith("m") ? "1" : "2";

            // Placeholder {8} is the e-mail. WardPrograms fill DelimitedParentRoles and
            // StudentPrograms fill DelimitedStudentRoles. IsTeacher is sent as "True" or "False",
            // and the PersonID Guid is not encoded because its text form needs no escaping.
            string param_string = string.Format("PersonID={0}&FirstName={1}&LastName={2}&Gender={3}&Password={4}&DefaultEmail={8}&DelimitedParentRoles={5}&DelimitedStudentRoles={6}&isUserFaculty={7}&PrimaryPhone=&HouseholdID1=&HouseholdID2=",
                    PersonID, HttpUtility.UrlEncode(Firstname), HttpUtility.UrlEncode(Lastname), gender, HttpUtility.UrlEncode(password), HttpUtility.UrlEncode(WardPrograms), HttpUtility.UrlEncode(StudentPrograms), IsTeacher.ToString(), HttpUtility.UrlEncode(DefaultEmail));

            //do http post request
            byte[] sentData = Encoding.UTF8.GetBytes(param_string);
            WebRequest request = WebRequest.Create(get_token_url);
            request.Method = "POST";
            request.ContentType = "application/x-www-form-urlencoded";
            request.ContentLength = sentData.Length;
            // The body is written before the try, so failures opening or writing the request
            // stream are not caught here.
            System.IO.Stream sendStream = request.GetRequestStream();
            sendStream.Write(sentData, 0, sentData.Length);
            sendStream.Close();

            //get response
            string token = null;
            try
            {
                WebResponse response = request.GetResponse();
                string response_text = WebHelper.GetResponseText(response, Encoding.UTF8);

                //Assume XML string is returned (waaah could be prettier)
                XmlDocument doc = new XmlDocument();
                // With no resolver, the parser does not fetch external DTDs or entities named in
                // the reply.
                doc.XmlResolver = null;
                doc.LoadXml(response_text);
                // Takes the second top-level node, which is the root element when the reply starts
                // with an XML declaration; that element's text is the token.
                XmlNode node = doc.ChildNodes[1];
                token = node.InnerText;
            }
            catch (WebException ex)
            {
                WebResponse response = ex.Response;
                string response_text = WebHelper.GetResponseText(response, Encoding.UTF8);
            }

            return token;
        }
    }
}
