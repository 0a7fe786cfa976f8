/*
 * Builds a redirect script to the MagicHour site that carries a token made from the logged-in
 * person's profile and roles. Main's method collects the person's default email, student
 * enrollments, wards' enrollments and active teacher records, then passes them to
 * MagicHourActions.GetToken. It appends the token and the user's cached RedirectUrl as query
 * parameters to MagicHourConfig.RedirectUrl. MainForm renders the resulting Script value unencoded
 * through its template field.
 */
using System;
using System.Collections.Generic;

using Galsanex.Common.Admin.Views;
using Galsanex.Common.Lib;
using Galsanex.Common.Lib.MagicHour;
using Galsanex.Common.Lib.Validation;
using Galsanex.Platform.Application;
using System.Linq;
using System.Web;

namespace Galsanex.Platform.Application.Views
{
	public class MagicHourLoginView : ViewConfiguration
	{		
		[DataField, DoNotEncode]
        public string Script { get; set; }

        public StateConfiguration Main
        {
            get
            {
                var result = new StateConfiguration();
                result.Command = "Main";

                result.LayoutCommand = "MainForm";

                result.Method = MethodConfiguration.LambdaMethod(p => 
                {
                    var redirectURL = MagicHourConfig.RedirectUrl;

                    var person = Person.App.GetLoggedInPerson();
                    // If no person is logged in, a script with an empty target is returned before
                    // any lookups run.
                    if (person == null)
                        return new { Script = "<script>window.location='';</script>" };

                    var email = EmailAddress.App.GetDefaultForParent(person.PersonID);
                    var studentTitle = email == null ? "" : email.Email;
                    
                    var studentPrograms = Enrollment.App.GetCurrentEnrollmentsForPersonsStudent(person.PersonID);
                    // Each current enrollment becomes Student ("abbreviation"), and the entries
                    // are joined with ", ". Enrollments A and B give Student ("A"), Student ("B").
                    // No enrollments give an empty string.
                    string programCode = studentPrograms != null && studentPrograms.Count > 0 ? string.Join(", ", studentPrograms.Select(x => $"Student (\"{x.Abbreviation}\")")) : "";

                    var wardsPrograms = Enrollment.App.GetCurrentEnrollmentsForWardsOfPerson(person.PersonID);
                    // Built the same way with the Parent label, but null rather than empty when
                    // there are no wards' enrollments.
                    string wardsTitle = wardsPrograms != null && wardsPrograms.Count > 0 ? string.Join(", ", wardsPrograms.Select(x => $"Parent (\"{x.Abbreviation}\")")) : null;

                    var teacher = Teacher.App.GetByPersonID(person.PersonID, null);
                    // True only when teacher records exist and at least one of them is Active.
                    var faculty = teacher == null ? false : teacher.Where(x => x.Active).Count() > 0 ? true : false;

                    var user = User.App.GetLoggedIn();
                    // The user is checked after the person-based lookups, because its UserID is
                    // needed to read the cached return URL.
                    if (user == null)
                    {
                        return new { Script = "<script>window.location='';</script>" };
                    }
                    else
                    {
                        var redirURL = ContextCacheHelper.Get(user.UserID, "RedirectUrl");                        

                        var action = MagicHourActions.GetToken(person.PersonID, person.Firstname, person.Lastname, person.Gender, studentTitle, programCode, wardsTitle, faculty);

                        // The cached return URL is URL-encoded as relid, and a missing entry
                        // becomes an empty value. The token is appended as GetToken returns it.
                        var mhUrl = $"{redirectURL}/?relid={HttpUtility.UrlEncode(Convert.ToString(redirURL))}&token={action}";

                        // The full URL is escaped for the single-quoted JavaScript literal.
                        var val = string.Format("<script>window.location='{0}';</script>", HttpUtility.JavaScriptStringEncode(mhUrl));                        

                        return new { Script = val };
                    }
                });

                return result;
            }
        }
        
        public LayoutConfiguration MainForm
        {
			get
			{
				var layout = new FormConfiguration();
				layout.LayoutCommand = "MainForm";
				layout.DataFields = new List<string>() { "Script"};

				layout.Items = new List<LayoutFieldConfiguration>() { FieldConfiguration.TemplateField("{{Script}}") };

				return layout;
			}
		}
	}
} 
