using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using System.Web;
using System.Web.Script.Serialization;
using Galsanex.Common.Admin.Handlers;
using Galsanex.Common.Admin.Views;
using Galsanex.Common.Lib;
using Galsanex.Common.Lib.Helpers;
using Galsanex.Common.Lib.Linq;
using Galsanex.Common.Lib.Security;
using Galsanex.Common.Lib.Validation;
using Galsanex.Common.Lib.Serialization;
using Galsanex.Common.Admin;

namespace Galsanex.Common.Admin
{
    #region Result Config
    /// <summary>
    /// This object respresents the ideal model response from a view controller command.
    /// </summary>

    public class ResultConfiguration
    {
        #region Constructors
        public ResultConfiguration() : this(null) { }
        public ResultConfiguration(object result)
        {
            if (result == null)
            {
                List = new List<Object>();
            }
            else
            {
                var t = result.GetType();
                if (t.IsPrimitive)
                    throw new Exception("ResultConfiguration cannot take a result which is a Primitive data type.  Your view methods MUST return objects, sorry!");
                if (result is IPagedResult)
                {
                    // Get the values generically through our interface
                    Total = (result as IPagedResult).GetTotal();
                    Count = (result as IPagedResult).GetCount();
                    List = (result as IPagedResult).GetData();
                }
                else if (result is ValidationResultCollection)
                {
                    Validations = result as ValidationResultCollection;
                }
                else if (result is ValidationResult)
                {
                    ValidationResultCollection c = new ValidationResultCollection();
                    c.AddResult(result as ValidationResult);
                    Validations = c;
                }
                else if (result is IList)
                {
                    IEnumerable r = result as IEnumerable;
                    List = r;
                    Count = r.GetCount();
                    Total = Count;
                }
                else
                {
                    // Wrap it in a generic IList
                    Type listType = typeof(List<>);
                    Type constructedListType = listType.MakeGenericType(result.GetType());
                    IList l = Activator.CreateInstance(constructedListType) as IList;
                    l.Add(result);
                    List = l;
                    Total = 1;
                    Count = 1;
                }
            }
        }
        #endregion
        #region Properties
        public IEnumerable List { get; set; }
        public int Count { get; set; }
        public int Total { get; set; }
        public ValidationResultCollection Validations { get; set; }
        /// <summary>What an action's method hands to its download (GetDownloadData), not sent to the browser.</summary>
        [ScriptIgnore]
        public object Data { get; set; }
        [ScriptIgnore]
        public ParameterMap ResultMap { get; set; }


        private bool _failure = false;
        public bool Failure
        {
            get
            {
                return _failure;
            }
            set
            {
                _failure = value;
                if (value == true)
                    _success = false;
            }
        }

        private bool _success = true;
        public bool Success
        {
            get
            {
                return _success;
            }
            set
            {
                _success = value;
                if (_success == true)
                    _failure = false;
            }
        }

        // 6.2 - the application browser has to have a lowecase ".success" or something like that. This is to handle both cases.
        public bool success
        {
            get
            {
                return Success;
            }
            set
            {
                // do nothing;
            }
        }

        public String FailureMessage { get; set; }
        public String StackTrace { get; set; }
        [ScriptIgnore]
        public Exception Exception { get; set; }

        public ParameterDictionary Parameters { get; set; }
        /// <summary>
        /// Specifically for the response, ignored by serializer. Honestly, I don't know why I ever thought this was a good idea to send back. Maybe because the view didn't have access. Now it does, so I just don't send it...
        /// </summary>
        [ScriptIgnore]
        public ParameterDictionary UsedParameters { get; set; }



        /// <summary>
        /// This holds post-processing meta-information for explicit or implicit view/widget definitions. For example, a view may set up the grid to sort by a 
        /// certain column in ascending or descending order. The meta dictionary will return back to the browser information such as { "CurrentSortedColumn" : { "Column" : "RepOrderAmount", "Direction": "ASC" }}, thus letting it know how it was sorted // underlying data may have changed if relative sort
        /// </summary>
        public ParameterDictionary MetaInfo { get; set; }
        public TimeSpan? UtcOffset { get; set; }

        #endregion
        #region Methods

        public void WriteSecureJson(TextWriter writer, ViewConfiguration view, LayoutConfiguration layout, bool IncludeNull)
        {
            if (this.Failure)
                this.List = null;

            var serializer = JavascriptHelper.GetFrameworkJavascriptSerializer(UtcOffset);

            try
            {
                string c = serializer.SecureSerialize(this, ResultMap, view, layout, IncludeNull) ?? "";
                writer.Write(c);
            }
            catch (Exception ex)
            {
                writer.Write(GetFailureResponse(ex));
            }
        }

        public void WriteSecureJsonPURE(TextWriter writer, ViewConfiguration view, LayoutConfiguration layout)
        {
            if (this.Failure)
                this.List = null;

            var serializer = JavascriptHelper.GetFrameworkJavascriptSerializer(UtcOffset);

            try
            {
                string c = serializer.SecureSerialize(this, ResultMap, view, layout, false) ?? "";
                // We now need to replace all the datetime formats with strings of the format
                Regex r = new Regex(@"new Date\((.*?)\)");
                foreach (Match m in r.Matches(c))
                {
                    var val = m.Value;
                    var sub = m.Groups[1];
                    c = c.Replace(val, string.Format(@"""\/Date({0})\/""", sub));
                }
                writer.Write(c);
            }
            catch (Exception ex)
            {
                writer.Write(GetFailureResponse(ex));
            }
        }


        // This appears to be better suited to the serializer.
        public static string GetFailureResponse(Exception ex)
        {
            ex = ex.GetActualException();
            var message = WebHelper.RemoveCarriageReturns(ex.Message);
            var st = ex.StackTrace ?? "";
            st = st.Replace(@"\", @"\\");
            return SimpleJSON.Serialize(new
            {
                Success = false,
                Failure = true,
                success = false,
                FailureMessage = message,
                StackTrace = st
            });
        }

        public void WriteJson(TextWriter writer)
        {
            if (this.Failure)
                this.List = null;

            try
            {
                // Use default serializer so as to not mess with all the formatting.
                var c = SimpleJSON.Serialize(this);
                writer.Write(c);
            }
            catch (Exception e2)
            {
                writer.Write(String.Format(@"{{ ""Success"": false, ""Failure"": true, ""success"": false, ""FailureMessage"": ""A serialization issue occurred: {0}"" }}", HttpUtility.HtmlEncode(e2.Message)));
            }
        }

        /// <summary>
        /// Writes the response to the output stream with all null values included in the response. This is useful for objects that will be loaded
        /// into a form so that null fields can be cleared when appropriate. Contains full protocol formatting like "Success" and that other stuff.
        /// </summary>
        /// <param name="writer"></param>
        public void WriteJsonWithNulls(TextWriter writer)
        {

            if (this.Failure)
                this.List = null;
            try
            {
                // Use default serializer so as to not mess with all the formatting.
                var c = SimpleJSON.SerializeWithNullIntact(this);
                writer.Write(c);
            }
            catch (Exception e2)
            {
                writer.Write(String.Format(@"{{ ""Success"": false, ""Failure"": true, ""success"": false, ""FailureMessage"": ""A serialization issue occurred: {0}"" }}", HttpUtility.HtmlEncode(e2.Message)));
            }
        }

        #endregion


        /// <summary>
        /// Attempts to loop through the list and see what kind of data the list should contain
        /// </summary>
        /// <returns></returns>
        public Type GetListsTargetType()
        {
            if (List != null)
            {

                Type t = List.GetType();
                return t.GetGenericArguments()[0];
            }
            else
                return null;

        }

        public void SetParentAndAdditionalForValidations(string ParentID, string AdditionalData)
        {
            if (Validations != null && Validations.WasSuccessful == false)
            {
                List<ValidationResult> l = Validations.GetItems();
                List<ValidationResult> r = new List<ValidationResult>();
                foreach (var v in l)
                {
                    r.Add(v);
                    v.ParentID = ParentID;
                    v.AdditionalData = AdditionalData;
                }
                Validations.SetItems(r);
            }
        }
    }
    #endregion
}
