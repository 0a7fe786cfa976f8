/*
 * Builds single sign-on links for two external services. Each method puts user and organization
 * fields into a JWT payload and signs it with HMAC-SHA256 using that service's shared key. It then
 * appends the token to the service's sign-in URL as the jwt query parameter. The two methods
 * differ only in their claims, key and target.
 */
using System;
using System.Collections.Generic;
using JWT;
using JWT.Serializers;
using JWT.Algorithms;

namespace Galsanex.Common.Lib.Security
{
    public class JWTLogin
    {
        public static string GetZendeskJWT(string person_userid, string person_name, string person_email, string person_phone_number, string organization_name, string organization_id)
        {
            // Seconds since the Unix epoch, the form the iat claim uses; the cast drops the
            // fractions.
            TimeSpan epochTicks = DateTime.UtcNow - new DateTime(1970, 1, 1);
            int unixTimestamp = (int)epochTicks.TotalSeconds;

            // The random jti gives each token a distinct ID. Null arguments are still put in the
            // payload and serialized with the rest.
            var payload3 = new Dictionary<string, object>
            {
                {"iat",  unixTimestamp},
                {"jti", Guid.NewGuid().ToString()},
                {"external_id",  person_userid},
                {"name",  person_name},
                {"email",  person_email},
                {"phone",  person_phone_number},
                {"organization",  organization_name},
                {"organization_id",  organization_id}
            };

            var algorithm = new HMACSHA256Algorithm();
            IJsonSerializer serializer = new JsonNetSerializer();
            var urlEncoder = new JwtBase64UrlEncoder();
            // JwtEncoder serializes the payload with Json.NET, base64url-encodes the header and
            // payload, and signs them with the given algorithm.
            var encoder = new JwtEncoder(algorithm, serializer, urlEncoder);

            // The receiving service must hold the same key for the signature to verify.
            string sharedKey = "HELPDESK_SHARED_SECRET_PLACEHOLDER";

            var token = encoder.Encode(payload3, sharedKey);

            // Base64url tokens contain only URL-safe characters, so no further encoding is applied
            // before appending.
            var redirect_url = "https://helpdesk-sso.example/access/jwt?jwt=" + token;
            return redirect_url;
        }

        public static string GetParentSquareJWT(string person_userid, string person_name, string person_email, string organization_id, string requested_page)
        {
            TimeSpan epochTicks = DateTime.UtcNow - new DateTime(1970, 1, 1);
            int unixTimestamp = (int)epochTicks.TotalSeconds;

            // Same claims as the first method except phone and organization name, plus return_to
            // carrying the page the user asked for.
            var payload3 = new Dictionary<string, object>
            {
                { "iat", unixTimestamp},
                { "jti", Guid.NewGuid().ToString()},
                { "external_id", person_userid},
                { "name", person_name},
                { "email", person_email},
                { "organization_id", organization_id},
                {  "return_to", requested_page}
            };

            var algorithm = new HMACSHA256Algorithm();
            IJsonSerializer serializer = new JsonNetSerializer();
            var urlEncoder = new JwtBase64UrlEncoder();
            var encoder = new JwtEncoder(algorithm, serializer, urlEncoder);

            string sharedKey = "MESSAGING_SHARED_SECRET_PLACEHOLDER";

            var token = encoder.Encode(payload3, sharedKey);

            var redirect_url = "https://school-messaging.example/portal/signin?jwt=" + token;
            return redirect_url;
        }
    }
}
