/*
 * Builds and checks a simple arithmetic captcha. Create draws "a + b =" for two random digits on a
 * 100x30 white JPEG, stores the sum as a string in the ASP.NET application cache under a key built
 * from a new GUID, and returns the base64 image with that GUID as the token. Check takes the token
 * and the user's entry, removes the cached answer and compares the two. Dump removes the answer
 * without checking it. All three methods need a current HttpContext, and CreateKey gives them the
 * same key form.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.IO;
using System.Linq;
using System.Web;
using Galsanex.Common.Lib.Validation;

namespace Galsanex.Common.Admin.Views
{
    public class Captcha
    {
        const string __key_format = "__CAPTCHA_TOKEN_{0}";

        public string ImageData { get; set; }
        public string Token { get; set; }

        public static Captcha Create()
        {
            int width = 100;
            int height = 30;

            Bitmap image = new Bitmap(width, height);
            Graphics G = Graphics.FromImage(image);
            G.SmoothingMode = SmoothingMode.AntiAlias;
            G.InterpolationMode = InterpolationMode.HighQualityBicubic;
            G.PixelOffsetMode = PixelOffsetMode.HighQuality;
            RectangleF R = new RectangleF(0, 0, width, height);
            G.FillRectangle(Brushes.White, R);

            Random ran = new Random(DateTime.UtcNow.Millisecond + DateTime.Now.Hour + DateTime.UtcNow.Second);
            // Next's upper bound is exclusive, so each operand is 0 to 9 and the answer ranges
            // from 0 to 18.
            int num1 = ran.Next(0, 10);
            int num2 = ran.Next(0, 10);
            string guid = Guid.NewGuid().ToString();
            int Result = num1 + num2;

            HttpContext context = HttpContext.Current;
            // This returns null instead of throwing, unlike Dump and Check, so callers of Create
            // must handle a null Captcha.
            if (context == null)
                return null;

            System.Web.Caching.Cache cache = context.Cache;
            if (cache == null)
                return null;

            string key = CreateKey(guid);
            // The answer is kept as its decimal string, so 7 + 8 stores "15", and Check parses it
            // back with Convert.ToInt16.
            cache[key] = Result.ToString();
            G.DrawString(string.Format("{0}  + {1}  =",num1,num2), new Font("Tahoma", 12), Brushes.Black, R);
            G.Flush();

            MemoryStream ms = new MemoryStream();
            image.Save(ms, System.Drawing.Imaging.ImageFormat.Jpeg);
            // A MemoryStream's ToArray still returns the written bytes after Close.
            ms.Close();

            byte[] bytes = ms.ToArray();
            string base64 = Convert.ToBase64String(bytes);

            // Token holds the bare GUID, not the cache key; each later lookup applies CreateKey
            // again.
            return new Captcha { ImageData = base64, Token = guid };
        }

        /// <summary>
        /// Throws if there is no current HttpContext or cache; removing a key that is not present
        /// does nothing.
        /// </summary>
        public static void Dump(string Token)
        {
            HttpContext context = HttpContext.Current;
            if (context == null)
                throw new Exception("HttpContext was null when I tried to dump captcha!");
            System.Web.Caching.Cache cache = context.Cache;
            if (cache == null)
                throw new Exception("Cache was null when I tried to dump captcha!");
            string key = CreateKey(Token);
            cache.Remove(key);
        }

        public static ValidationResultCollection Check(string Token, string ValueEntered)
        {
            ValidationResultCollection results = ValidationResultCollection.Success;
            HttpContext context = HttpContext.Current;
            if (context == null)
                throw new Exception("HttpContext was null when I tried to check captcha!");
            System.Web.Caching.Cache cache = context.Cache;
            if (cache == null)
                throw new Exception("Cache was null when I tried to check captcha!");
            string key = CreateKey(Token);
            // Remove both reads and deletes the answer, so any check, right or wrong, uses up the
            // token. A repeat check, or a token that was never issued, gets null and the expired
            // message.
            string result = cache.Remove(key) as string;
            if (result == null)
            {
                results.AddResult(new ValidationResult(){ ResultWarningLevel =  ValidationResult.ValidateResultWarningLevelEnum.Error, Message = "The captcha has expired please refresh and try again." });
                return results;
            }

            try
            {
                // A non-numeric, empty or out-of-range entry makes ToInt16 throw and falls to the
                // "Please enter a number." branch. A null entry converts to 0, and leading or
                // trailing spaces are accepted.
                short r = Convert.ToInt16(result);
                short v = Convert.ToInt16(ValueEntered);
                if (r == v)
                {
                    return results;
                }
                else
                {
                    results.AddResult(new ValidationResult() { ResultWarningLevel = ValidationResult.ValidateResultWarningLevelEnum.Error, Message = "The captcha value was incorrect, please try again" });
                }
            }
            catch
            {
                results.AddResult(new ValidationResult() { Message = "Please enter a number.", ResultWarningLevel = ValidationResult.ValidateResultWarningLevelEnum.Error });
                return results;
            }

            return results;
        }

        /// <summary>
        /// For example, the token "abc" gives the key "__CAPTCHA_TOKEN_abc".
        /// </summary>
        static string CreateKey(string token)
        {
            return string.Format(__key_format, token);
        }
    }
}
