using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Text.RegularExpressions;
using Newtonsoft.Json.Linq;
using Galsanex.Common.Lib.Application;

namespace Galsanex.Common.Lib.Helpers {
    public static class TextHelper {
        #region Regex Pattern Constants
        // regular expression to get rid of all tags in the string
        private const string HTML_TAG_PATTERN = @"<.*?>";

        // regular expression to test for something that looks like a token
        private const string TOKEN_TAG_PATTERN = @"{.*?}";

        #endregion

        #region Public Methods

        /// <summary>
        /// Flattens the json to HTML list.
        /// </summary>
        /// <param name="Json">The json.</param>
        /// <returns>System.String.</returns>
        public static string FlattenJsonToHtmlList(string Json) {
            var flatten = FlattenJson(Json);
            if (flatten == null)
                return null;

            string HTML = "";
            foreach (var pair in flatten) {
                // Keys and values are HTML encoded before insertion.
                HTML += string.Format("<p><strong>{0}</strong>: {1}</p>", System.Net.WebUtility.HtmlEncode(pair.Key), System.Net.WebUtility.HtmlEncode(pair.Value));
            }
            return HTML;
        }

        /// <summary>
        /// Flattens the json recursive.
        /// </summary>
        /// <param name="Json">The json.</param>
        /// <returns>Dictionary{System.StringSystem.String}.</returns>
        public static Dictionary<string, string> FlattenJson(string Json) {
            if (string.IsNullOrEmpty(Json))
                return null;

            var o = JObject.Parse(Json);
            var jprops = o
                .Descendants()
                .Where(j => j.Children().Count() == 0)
                .Aggregate(new Dictionary<string, string>(), (props, jtoken) => {
                    // Paths are unique per token, so Add does not hit duplicate keys; array items
                    // appear as "list[0]".
                    props.Add(jtoken.Path, jtoken.ToString());
                    return props;
                });
            return jprops;
        }

        /// <summary>
        /// To the string greeting.
        /// </summary>
        /// <param name="list">The list.</param>
        /// <returns>System.String.</returns>
        public static string ToStringGreeting(this List<string> list) {
            if (list.Count == 0)
                return "";
            else if (list.Count == 1)
                return list.First();
            else if (list.Count == 2)
                return string.Format("{0} and {1}", list[0], list[1]);
            else {
                string result = list[0];
                for (int i = 1; i < list.Count; i++) {
                    // Example: ["A","B","C"] gives "A, B, and C" with the serial comma.
                    if (i == list.Count - 1)
                        result = string.Format("{0}, and {1}", result, list[i]);
                    else
                        result = string.Format("{0}, {1}", result, list[i]);
                }
                return result;
            }
        }
        /// <summary>
        /// Gets the credit card system name.
        /// </summary>
        /// <param name="CreditCardNumber">The credit card number.</param>
        /// <returns>System.String.</returns>
        public static string GetCreditCardSystemName(string CreditCardNumber) {
            // get the first value
            string theFirst = CreditCardNumber.Substring(0, 1);
            if (theFirst == "4")
                // visa
                return "Visa";
            else if (theFirst == "5")
                return "MasterCard";
            else if (theFirst == "6")
                return "Discover Card";
            else {
                if (theFirst == "3") {
                    // check to see if next digit is a 7 or an 8
                    string sfirst = CreditCardNumber.Substring(1, 1);
                    if (sfirst == "7")
                        return "American Express";
                    else if (sfirst == "8") {
                        return "Diners Club";
                    }
                }
            }
            return "Unknown";
        }

        /// <summary>
        /// Rips out all HTML, returns the correct trailing of the characters.
        /// </summary>
        /// <param name="content"></param>
        /// <param name="maxchar"></param>
        /// <returns></returns>
        public static string AbbreviateContent(string content, int maxchar, string trail) {
            if (string.IsNullOrEmpty(content))
                return content;

            string content2 = GetCleanTextFromHtml(content);

            // A text exactly maxchar long falls through and is cut, even though it already fits.
            if (content2.Length < maxchar)
                return content2;

            // Let's trim it to the max allowed chars
            content2 = content2.Substring(0, maxchar);
            // Pad it where the last space is to prevent chopping a word in half
            int lastSpace = content2.LastIndexOf(' ');
            if (lastSpace == -1)
                // No space just chop it off I guess.
                return (maxchar > trail.Length) ? content2.Substring(0, maxchar - trail.Length) + trail : content2.Substring(0, maxchar);
            else
                return content2.Substring(0, lastSpace) + "...";

        }

        /// <summary>
        /// Lists to comma separated string.
        /// </summary>
        /// <param name="input">The input.</param>
        /// <returns>System.String.</returns>
        /// <remarks>2013-04-30 create</remarks>
        public static string ListToCommaSeparatedString(List<string> input) {
            string strRet = "";
            if (input == null)
                return strRet;

            if (input.Count == 0)
                return strRet;

            if (input.Count == 1) {
                strRet = input.First();
            } else {
                foreach (string text in input) {
                    if (strRet == "")
                        strRet = text;
                    else
                        strRet = string.Format("{0}, {1}", strRet, text);
                }
            }
            return strRet;
        }

        public static string MakeHumanName(string firstname, string lastname) {
            string result = (firstname ?? "").Trim();
            if (!string.IsNullOrEmpty(lastname))
                result = string.Format("{0} {1}", result, lastname).Trim();
            return result;
        }

        /// <summary>
        /// Makes the SEO name.
        /// </summary>
        /// <param name="Name">The name.</param>
        /// <returns>System.String.</returns>
        public static string MakeSEOName(string Name) {
            if (!string.IsNullOrEmpty(Name)) {
                string theName = "";

                // Punctuation other than space and "&" is dropped, for example "A.B & C" gives
                // "ab-and-c".
                foreach (var c in Name) {
                    if (char.IsLetterOrDigit(c))
                        theName += c.ToString();
                    else if (c == ' ')
                        theName += "-";
                    else if (c == '&')
                        theName += "and";
                }
                // Collapsing repeated dashes loops because one Replace pass turns "----" into
                // "--".
                bool done = !theName.Contains("--");
                while (!done) {
                    theName = theName.Replace("--", "-");
                    done = !theName.Contains("--");
                }

                return theName.ToLower();
            } else
                return Name;
        }


        /// <summary>
        /// Formats the phone number.
        /// </summary>
        /// <param name="PhoneNumber">The phone number.</param>
        /// <param name="Extension">The ext.</param>
        /// <returns>System.String.</returns>
        public static string MakeNicePhoneNumberForDisplay(string PhoneNumber, string Extension) {
            // make sure we have a phone number value
            if (!string.IsNullOrEmpty(PhoneNumber)) {
                // if we have an extension formate it appropriate
                if (!string.IsNullOrEmpty(Extension)) {
                    // not starting with an x or e?  If so, prepend an x automatically
                    Extension = (!(Extension.ToLower().StartsWith("x") || Extension.ToLower().StartsWith("e")) ? "x" + Extension : Extension);

                    // if extension has a value, put it on if we have one.
                    return string.Format("{0} {1}", PhoneNumber, Extension);

                } else
                    // return the main phone number.
                    return PhoneNumber;
            } else {
                // no phone number, return null.
                return null;
            }
        }

        public static string FormatDecimalToTwoPlaces(decimal? Points) {
            if (!Points.HasValue)
                return "";

            // Example: 3.5 gives "3.50" and 4 gives "4"; only an exact ".00" is trimmed, and the
            // culture decides the separator.
            string result = string.Format("{0:F2}", Points);
            if (result.EndsWith(".00"))
                result = result.Substring(0, result.Length - 3);
            return result;
        }
        public static string FormatDecimalToTwoPlacesPercentageWithMultiplyWithoutPercentageSign(decimal? Points) {
            // Null stays null through the multiply, so the result is an empty string.
            Points = Points * 100;
            return string.Format("{0}", TextHelper.FormatDecimalToTwoPlaces(Points));
        }

        /// <summary>
        /// Formats the decimal to two places with percentage.
        /// </summary>
        /// 
        /// <param name="Points">The points.</param>
        /// <returns>System.String.</returns>
        /// <remarks>
        /// WHEN GIVING A PERCENTAGE, GIVE IT AS IF ITS THE WHOLE NUMBER
        /// 
        /// - Given: 100%
        /// - Pass: 100
        /// 
        /// 
        /// - Given: 10.45%
        /// - Pass: 10.45
        /// </remarks>
        public static string FormatDecimalToTwoPlacesWithPercentage(decimal? Points) {
            return string.Format("{0}%", FormatDecimalToTwoPlaces(Points));
        }

        public static string FormatDecimalToTwoPlacesWithPercentageAndMultiply(decimal? Points) {
            Points = Points * 100;
            return string.Format("{0}%", FormatDecimalToTwoPlaces(Points));
        }

        public static string FormatDecimalToTwoPlacesRoundUp(decimal? Points) {
            if (!Points.HasValue)
                return "";

            // Away-from-zero rounding sends 2.345 to "2.35", where F2 formatting alone would
            // follow its own rounding.
            string result = string.Format("{0:F2}", decimal.Round(Points.GetValueOrDefault(), 2, MidpointRounding.AwayFromZero));
            if (result.EndsWith(".00"))
                result = result.Substring(0, result.Length - 3);
            return result;
        }
        public static string MakeKeyName(string Title) {
            string result = MakeSEOName(Title);
            if (!string.IsNullOrEmpty(result)) {
                result = result.Replace("-", "_");
            }
            return result;
        }

        public static string MakeMetaDataKey(string Name) {
            if (!string.IsNullOrEmpty(Name)) {
                string theName = "";
                int count = 0;
                foreach (var c in Name) {
                    // An uppercase letter after the first starts a new segment, so "FirstName"
                    // gives "first_name".
                    if (Char.IsUpper(c) && count != 0)
                        theName += "_";
                    if (char.IsLetterOrDigit(c))
                        theName += c.ToString();
                    else if (c == ' ')
                        theName += "_";
                    else if (c == '&')
                        theName += "and";
                    else if (c == '_')
                        theName += "_";
                    count++;
                }
                // Repeated underscores are collapsed in case a space or underscore precedes an
                // uppercase letter.
                bool done = !theName.Contains("__");
                while (!done) {
                    theName = theName.Replace("__", "_");
                    done = !theName.Contains("__");
                }

                return theName.ToLower();
            } else
                return Name;
        }

        /// <summary>
        /// Abbreviates the content without removing HTML, returns the correct trailing of the characters.
        /// </summary>
        /// <param name="content"></param>
        /// <param name="maxchar"></param>
        /// <returns></returns>
        public static string AbbreviateContentNoHTMLStrip(string content, int maxchar, string trail) {
            if (string.IsNullOrEmpty(content))
                return content;

            trail = trail ?? "...";

            if (content.Length < maxchar)
                return content;

            // Let's trim it to the max allowed chars
            content = content.Substring(0, maxchar);
            // Pad it where the last space is to prevent chopping a word in half
            int lastSpace = content.LastIndexOf(' ');
            if (lastSpace == -1)
                // No space just chop it off I guess.
                return (maxchar > trail.Length) ? content.Substring(0, maxchar - trail.Length) + trail : content.Substring(0, maxchar);
            else
                return content.Substring(0, lastSpace) + trail;
        }

        /// <summary>
        /// Gets the pure HTML from an html string.
        /// </summary>
        /// <param name="html">The HTML.</param>
        /// <returns>System.String.</returns>
        /// <remarks>
        /// Got this off StackOverflow.  
        /// http://stackoverflow.com/questions/3189886/asp-net-getting-first-100-words-of-html-content
        /// </remarks>
        public static string GetCleanTextFromHtml(string html) {
            if (!string.IsNullOrEmpty(html)) {
                // The lazy match with "\n" lets tags span lines; line breaks become spaces so
                // words stay separated.
                return Regex.Replace(html, @"<(.|\n)+?>", "").Replace("\r\n", " ").Replace("\n", " ").Replace("\r", " ");
            } else {
                return "";
            }
        }

        /// <summary>
        /// Toes the title case.
        /// </summary>
        /// <param name="words">The words.</param>
        /// <returns>System.String.</returns>
        public static string ToTitleCase(string words) {
            if (string.IsNullOrEmpty(words))
                return words;

            // make an instance
            TextInfo textInfo = new CultureInfo("en").TextInfo;
            // Lowercasing first is needed because ToTitleCase leaves all-uppercase words as they
            // are.
            return textInfo.ToTitleCase(words.ToLower());
        }

        /// <summary>
        /// Inserts spaces between the words of a camel cased name.  Given "BobDole" it becomes "Bob Dole"
        /// </summary>
        /// <param name="name">The name.</param>
        /// <returns></returns>
        /// <remarks>http://stackoverflow.com/questions/5796383/insert-spaces-between-words-on-a-camel-cased-token</remarks>
        public static string ToCapitalizeWords(this string name) {
            string result = "";
            name = name ?? "";
            for (int i = 0; i < name.Length; i++) {
                string c = name[i].ToString();
                // Non-letters count as uppercase here, so a digit or space also triggers the
                // next-character check.
                if (c == c.ToUpper() && i > 0) {
                    // is the next one uppercased too...if not its a multi worder, UMM.
                    if (i < name.Length - 1) {
                        string forward = name[i + 1].ToString();
                        // A space goes before an uppercase letter only when the next one is lower,
                        // so "HTMLPage" gives "HTML Page".
                        if (forward != forward.ToUpper())
                            result += " ";
                    } else {
                        // its the last character so its a multi word one for sure? YES.  yes its 100 percent true
                        if (i == name.Length - 1)
                            ; // dont do anything...they already have the space where it is needed...this is the last one...it will only have 2 max spaces needed
                        else
                            result += " ";
                    }
                }
                result += c;
            }

            return result;
        }

        /// <summary>
        /// Gets the nice property name.
        /// </summary>
        /// <param name="name">The name.</param>
        /// <returns>System.String.</returns>
        /// <remarks>http://stackoverflow.com/questions/5796383/insert-spaces-between-words-on-a-camel-cased-token</remarks>
        public static string GetNicePropertyName(this string name) {
            return GetNicePropertyName(name, false);
        }

        public static string GetNicePropertyName(this string name, bool IfIDReturnIntact) {
            string result = "";

            if (name.EndsWith("ID")) {
                if (IfIDReturnIntact)
                    return name;

                // A trailing "ID" is dropped, so "CustomerID" gives "Customer".
                name = name.Substring(0, name.Length - 2);
            }

            bool NoSpaceNext = false;
            for (int i = 0; i < name.Length; i++) {
                string c = name[i].ToString();
                if (c == c.ToUpper() && i > 0 && !NoSpaceNext) {
                    result += " ";
                    // After inserting a space the next capital gets none, so "ABCd" becomes "A
                    // BCd".
                    NoSpaceNext = true;
                } else
                    NoSpaceNext = false;
                result += c;
            }

            return result;
        }

        /// <summary>
        /// Condenses consecutive underscotes to a single underscore.
        /// </summary>
        /// <param name="Value">The value.</param>
        /// <returns></returns>
        public static string CondenseUnderscores(string Value) {
            return System.Text.RegularExpressions.Regex.Replace(Value, "[_]+", "_");
        }


        public static int? GetTrailingNumber(this string Value) {
            if (string.IsNullOrEmpty(Value))
                return null;

            int? result = null;
            for (int i = Value.Length - 1; i >= 0; i--) {
                int current = 0;
                // Each longer suffix is reparsed; the loop stops at the first one that fails, so
                // "ab12" gives 12. Signs parse too, so "a-5" gives -5.
                if (int.TryParse(Value.Substring(i), out current)) {
                    // we have something...keep on moving otwards the begenning...
                    result = current;
                } else {
                    // hit a non numeric...we are done...
                    return result;
                }
            }
            return result;
        }

        public static string MakeComparison(out int ChangeCount, object Original, object Current, string LineSeparator, Func<string, string> WrapDifferences, params string[] PropertyNames) {
            ChangeCount = 0;

            if (Original == null && Current == null)
                return null;

            StringBuilder theDescription = new StringBuilder();

            // get Types
            Type OriginalType = Original == null ? null : Original.GetType();
            Type CurrentType = Current == null ? null : Current.GetType();

            // set the format of the message to output if its a add or edit.
            string formatter = Current != null && Original != null ? "was {0}, changed to {1}" : "{0}";

            foreach (var PropertyName in PropertyNames) {
                PropertyInfo propertyInfoOld = OriginalType == null ? null : OriginalType.GetProperty(PropertyName);
                PropertyInfo propertyInfoCurrent = CurrentType == null ? null : CurrentType.GetProperty(PropertyName);

                // if both are null its pretty useless
                if (propertyInfoOld == null && propertyInfoCurrent == null)
                    continue;

                // get the values
                string originalValue = Convert.ToString((propertyInfoOld == null ? null : propertyInfoOld.GetValue(Original, null)));
                string currentValue = Convert.ToString((propertyInfoCurrent == null ? null : propertyInfoCurrent.GetValue(Current, null)));

                string niceName = GetNicePropertyName(PropertyName);
                theDescription.AppendFormat("{0}: ", niceName);

                // Values are compared as strings, so types differing only in formatting count as
                // equal.
                if (originalValue == currentValue) {
                    theDescription.AppendFormat("{0}", originalValue);
                } else {
                    ChangeCount++;
                    // only wrap if the formater thing says wrap them.
                    if (Current == null || Original == null)
                        theDescription.AppendFormat(formatter, Current == null ? WrapDifferences(originalValue) : WrapDifferences(currentValue));
                    else
                        theDescription.AppendFormat(formatter, WrapDifferences(originalValue), WrapDifferences(currentValue));
                }

                // The separator is appended after every line, including the last.
                theDescription.Append(LineSeparator);
            }
            return theDescription.ToString();
        }

        /// <summary>
        /// from http://stackoverflow.com/questions/9071361/how-to-strip-out-all-html-tags-in-c-sharp
        /// </summary>
        /// <param name="inputString"></param>
        /// <returns></returns>
        public static string StripHTML(string inputString) {
            if (string.IsNullOrEmpty(inputString))
                return inputString;

            return Regex.Replace(inputString, HTML_TAG_PATTERN, string.Empty);
        }

        /// <summary>
        /// Strips the tokens.
        /// </summary>
        /// <param name="inputString">The input string.</param>
        /// <returns></returns>
        public static string StripTokens(string inputString) {
            if (string.IsNullOrEmpty(inputString))
                return inputString;

            return Regex.Replace(inputString, TOKEN_TAG_PATTERN, string.Empty);

        }

        /// <summary>
        /// Performs the simple templating.
        /// </summary>
        /// <param name="template">The template.</param>
        /// <param name="data">The data.</param>
        /// <returns></returns>
        public static string PerformSimpleTemplating(this string template, ParameterDictionary data) {
            if (!string.IsNullOrEmpty(template)) {
                Regex reTokens = new Regex("{{(.*?)}}");
                MatchCollection matches = reTokens.Matches(template);
                foreach (Match m in matches) {
                    string format = null;
                    // The key is the text between the braces and may be a dotted path for
                    // GetDeepValue.
                    string key = m.Value.Replace("{{", "").Replace("}}", "");

                    if (!string.IsNullOrEmpty(key)) {
                        object objValue = ReflectionHelper.GetDeepValue<object>(key, data) ?? "";

                        string result = "";
                        // No format is ever set in this loop, so values are always written with
                        // ToString.
                        if (!string.IsNullOrEmpty(format))
                            result = String.Format(format, objValue);
                        else
                            result = objValue.ToString();
                        // Replace covers every copy of the same token at once; later matches for
                        // it then find nothing left.
                        template = template.Replace(m.Value, result);
                    }
                }
            }
            return template;
        }
        /// <summary>
        /// Cleanups for database.
        /// </summary>
        /// <param name="value">The value.</param>
        /// <returns>System.String.</returns>
        public static string CleanupForDatabase(this string value) {
            return value;
        }

        private static readonly char[] _numerics = new char[] { '0', '1', '2', '3', '4', '5', '6', '7', '8', '9' };
        public static string GetNumericOnly(string text) {
            if (string.IsNullOrEmpty(text))
                return text;

            // remove whitespace
            text = text.Trim();

            // start digit building
            string buildResult = "";
            foreach (var c in text) {
                // Only ASCII digits are kept, unlike char.IsDigit which accepts other scripts.
                if (_numerics.Contains(c))
                    buildResult += c.ToString();
            }
            return buildResult;
        }
        #endregion
    }
}
