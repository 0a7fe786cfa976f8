/*
 * Builds the admin screens for person user codes: a grid with add, edit and remove forms, variants
 * scoped to one user or one person, and a "Send Signup Link" flow. In that flow, one of four
 * GENERATE states turns the selected grid rows (persons, leads or enrollments) into a list of IDs
 * and asks PersonUserCode.App for candidates. The candidates fill GenerateFor, AlreadyHas and
 * HasNoEmail on the shared GENERATEUSERCODESFORM. From that form, both preview commands and
 * DoGenerateAndSend read back the GenerateFor rows together with the sender, subject and intro
 * text, and call GenerateCodesAndSendFor. The preview commands run it with simulate set to true
 * and render the returned emails as HTML; the send action runs it without that flag. Each state
 * and layout is matched by its Command or LayoutCommand string, so both sides of a pair must be
 * renamed together.
 */
using System;
using System.Collections.Generic;
using Galsanex.Common.Lib;
using Galsanex.Common.Lib.Linq;
using Galsanex.Common.Lib.Validation;
using Galsanex.Common.Lib.Application;
using Galsanex.Common.Admin.Views;
using System.Linq;
using System.Web;
using Galsanex.Platform.Application.Views;

namespace Galsanex.Platform.Application.Views
{
    /// <summary>
    /// View over PersonUserCode records, keyed by Guid, built on the simple CRUD view base. The
    /// GridForm, NewForm, EditForm, New, Edit and Delete configurations it adjusts come from that
    /// base; this class overrides the grid columns, titles and field lists they are built from.
    /// </summary>
    public class PersonUserCodeView : CrudViewBaseSimple<PersonUserCode, PersonUserCode.Full, PersonUserCode.App, Data.tw_PersonUserCode, Guid>
    {
        #region For GenerateUserCodesForm
        /// <summary>
        /// Persons who will get a code and an email; filled with the candidate result and shown as
        /// "Send signup link to:". The preview and send commands read it back as an array of row
        /// dictionaries and use only each row's PersonID.
        /// </summary>
        [DataField]
        public List<Person.Full> GenerateFor { get; set; }

        /// <summary>
        /// Persons who already have a linked user; the form lists them with their UserName and does
        /// not send to them.
        /// </summary>
        [DataField]
        public List<Person.Full> AlreadyHas { get; set; }

        /// <summary>
        /// Persons with no email address; the form lists them as ones it cannot send to.
        /// </summary>
        [DataField]
        public List<Person.Full> HasNoEmail { get; set; }

        /// <summary>
        /// HTML body written in the form's HTML editor, passed to GenerateCodesAndSendFor as the
        /// intro text. The markers listed in AvailableProperties may appear in it.
        /// </summary>
        [DataField]
        [IsHtmlEditor]
        [NiceName("Intro Text")]
        public string IntroText { get; set; }

        /// <summary>
        /// Email subject, passed unchanged to GenerateCodesAndSendFor and echoed as the title of
        /// the preview window.
        /// </summary>
        [DataField]
        [NiceName("Subject")]
        public string Subject { get; set; }

        /// <summary>
        /// Optional template choice. Changing it fires the LoadTemplateText reaction defined on
        /// GenerateUserCodesForm.
        /// </summary>
        [DataField]
        [PicklistField(PicklistName = typeof(PersonUserCodesTemplatePickList), Mode = PicklistMode.LookupTable, OperatingOnType = typeof(Template))]
        [NiceName("Load from a User Signup Html Template")]
        public Guid? TemplateID { get; set; }

        /// <summary>
        /// Sender account. Every read returns the current user's default email account, and the
        /// empty setter throws away any assigned value. The preview and send commands still read
        /// "EmailAccountID" from the posted parameters and fall back to Guid.Empty when it is
        /// missing.
        /// </summary>
        [DataField]
        [NiceName("Send from Email Account")]
        [PicklistField(PicklistName = typeof(SendFromEmailAccountPickList), Mode = PicklistMode.LookupTable)]
        public Guid? EmailAccountID
        {
            get
            {
                return EmailAccount.App.GetDefaultEmailAccountForCurrentUser();
            }
            set
            {
            }
        }

        /// <summary>
        /// Recipient count for the form's template and data-aware rules. Above 50 the form shows a
        /// warning; at exactly 0 the send controls are replaced by a "no email addresses" heading.
        /// </summary>
        [DataField]
        public int HitCount { get; set; }

        /// <summary>
        /// Help text for the "Available Email Markers" fieldset. PersonUserCode.App.GenerateCodesAndSendFor
        /// fills the markers in the email; a marker added to this list also needs handling there.
        /// The empty setter keeps posted values from changing it.
        /// </summary>
        [DataField]
        public string AvailableProperties
        {
            get
            {
                return
                    "<div class='tw-markers-wrapper'>" +
                        "<div class='tw-marker-row'>" +
                            "<span class='tw-marker-title'>Firstname: </span>" +
                            "<span class='tw-marker-key'>{{Firstname}}</span>" +
                        "</div>" + 
                        "<div class='tw-marker-row'>" +
                            "<span class='tw-marker-title'>Lastname: </span>" +
                            "<span class='tw-marker-key'>{{Lastname}}</span>" +
                        "</div>" +
                        "<div class='tw-marker-row'>" +
                            "<span class='tw-marker-title'>Signup Link: </span>" +
                            "<span class='tw-marker-key'>{{SignupLink}}</span>" +
                        "</div>" + 
                        "<div class='tw-marker-row'>" +
                            "<span class='tw-marker-title'>Portal Link: </span>" +
                            "<span class='tw-marker-key'>{{PortalLink}}</span>" +
                        "</div>" +  
                        "<div class='tw-marker-row'>" +
                            "<span class='tw-marker-title'>Admin Link: </span>" +
                            "<span class='tw-marker-key'>{{AdminLink}}</span>" +
                        "</div>" + 
                        "<div class='tw-marker-row'>" +
                            "<span class='tw-marker-title'>Address: </span>" +
                            "<span class='tw-marker-key'>{{Address}}</span>" +
                        "</div>" + 
                        "<div class='tw-marker-row'>" +
                            "<span class='tw-marker-title'>Home Phone Number: </span>" +
                            "<span class='tw-marker-key'>{{HomePhoneNumber}}</span>" +
                        "</div>" + 
                        "<div class='tw-marker-row'>" +
                            "<span class='tw-marker-title'>Work Phone Number: </span>" +
                            "<span class='tw-marker-key'>{{WorkPhoneNumber}}</span>" +
                        "</div>" + 
                        "<div class='tw-marker-row'>" +
                            "<span class='tw-marker-title'>Cell Phone Number: </span>" +
                            "<span class='tw-marker-key'>{{CellPhoneNumber}}</span>" +
                        "</div>" + 
                        "<div class='tw-marker-row'>" +
                            "<span class='tw-marker-title'>Work Email Address: </span>" +
                            "<span class='tw-marker-key'>{{WorkEmailAddress}}</span>" +
                        "</div>" + 
                        "<div class='tw-marker-row'>" +
                            "<span class='tw-marker-title'>Home Email Address: </span>" +
                            "<span class='tw-marker-key'>{{HomeEmailAddress}}</span>" +
                        "</div>" +
                    "</div>";
            }
            set { }
        }

        /// <summary>
        /// HTML for the preview forms. DoNotEncode lets the markup built by the preview commands be
        /// passed through.
        /// </summary>
        [DataField]
        [DoNotEncode]
        public string BodyHtml { get; set; }
        #endregion

        #region GenerateUserCodes Form/State
        /// <summary>
        /// Entry state for a person grid, or for a single person form. It gathers person IDs and
        /// returns the candidate split that GENERATEUSERCODESFORM displays.
        /// </summary>
        public StateConfiguration GenerateUserCodes
        {
            get
            {
                var sc = new StateConfiguration();
                sc.Command = "GENERATEUSERCODES";
                sc.LayoutCommand = "GENERATEUSERCODESFORM";
                sc.Method = MethodConfiguration.LambdaMethod(p => 
                {
                    // Collects person IDs in grid order; duplicates are not removed here.
                    var persons = new List<Guid>(); 
                    
                    //from Grid
                    var from_grid_persons = p.GetValueOr<object[]>("GenerateUserCodes", null);         

                    // A missing "GenerateUserCodes" parameter means the call did not come from a
                    // grid selection, so the single PersonID of the open record is used instead.
                    // If that is also missing, an empty list goes to GetCandidates.
                    if (from_grid_persons == null)
                    {
                        //from New or Edit Form
                        var personid = p.GetValueOr<Guid?>("PersonID");
                    
                        if (personid.HasValue)
                        {
                            persons.Add(personid.Value);
                        }
                    }
                    else
                    {
                        // Each selected grid row arrives as a string-keyed dictionary. Rows
                        // without a PersonID key are skipped. For example, three rows where one
                        // lacks the key give a list of two IDs.
                        foreach(var item in from_grid_persons)
                        {
                            var d = item as Dictionary<string, object>;
                      
                            Guid? personid = null;
                            if (d.ContainsKey("PersonID"))
                                personid = new Guid(Convert.ToString(d["PersonID"]));

                            if (personid.HasValue)
                            {
                                persons.Add(personid.Value);                        
                            }
                        }
                    }

                    // The candidate split (recipients, already linked, no email) is computed by
                    // PersonUserCode.App, not here.
                    return PersonUserCode.App.GetCandidates(persons);
                });

                return sc;
            }
        }

        /// <summary>
        /// Same flow started from a lead grid. The selected rows give LeadIDs, and the candidates
        /// are the guardians that GetGuardianCandidatesForLeads finds for those leads. The Command
        /// string is mixed case, unlike the other states.
        /// </summary>
        public StateConfiguration GenerateUserCodesForLeads
        {
            get
            {
                var sc = new StateConfiguration();
                sc.Command = "GenerateUserCodesForLeads";
                sc.LayoutCommand = "GENERATEUSERCODESFORM";
                sc.Method = MethodConfiguration.LambdaMethod(p =>
                {
                    var leads = new List<Guid>();

                    //from Grid
                    var from_grid_leads = p.GetValueOr<object[]>("GenerateUserCodesForLeads", null);

                    foreach (var item in from_grid_leads)
                    {
                        var d = item as Dictionary<string, object>;

                        Guid? leadid = null;
                        // Rows without a LeadID key are skipped. Any other value must parse as a
                        // Guid or the parse throws.
                        if (d.ContainsKey("LeadID"))
                            leadid = new Guid(Convert.ToString(d["LeadID"]));

                        if (leadid.HasValue)
                        {
                            leads.Add(leadid.Value);
                        }
                    }                    

                    return PersonUserCode.App.GetGuardianCandidatesForLeads(leads);
                });

                return sc;
            }
        }

        /// <summary>
        /// Starts the flow from an enrollment grid and asks for the guardians tied to the selected
        /// enrollments. It opens the same GENERATEUSERCODESFORM.
        /// </summary>
        public StateConfiguration GenerateUserCodesForEnrollments
        {
            get
            {
                var sc = new StateConfiguration();
                sc.Command = "GENERATEUSERCODESFORENROLLMENTS";
                sc.LayoutCommand = "GENERATEUSERCODESFORM";
                sc.Method = MethodConfiguration.LambdaMethod(p =>
                {
                    var enrollments = new List<Guid>();

                    //from Grid
                    var from_grid_enrollments = p.GetValueOr<object[]>("GenerateUserCodesForEnrollments", null);


                    foreach (var item in from_grid_enrollments)
                    {
                        var d = item as Dictionary<string, object>;

                        Guid? enrollmentid = null;
                        // Only rows that carry an EnrollmentID add to the list, so a selection of
                        // four rows where one lacks the key sends three IDs.
                        if (d.ContainsKey("EnrollmentID"))
                            enrollmentid = new Guid(Convert.ToString(d["EnrollmentID"]));

                        if (enrollmentid.HasValue)
                        {
                            enrollments.Add(enrollmentid.Value);
                        }
                    }

                    return PersonUserCode.App.GetGuardianCandidatesForEnrollments(enrollments);
                });

                return sc;
            }
        }

        /// <summary>
        /// Like GenerateUserCodesForEnrollments, but the candidates are the students of the
        /// enrollments rather than their guardians. The same EnrollmentID extraction is applied to
        /// its own parameter name.
        /// </summary>
        public StateConfiguration GenerateStudentUserCodesForEnrollments
        {
            get
            {
                var sc = new StateConfiguration();
                sc.Command = "GENERATESTUDENTUSERCODESFORENROLLMENTS";
                sc.LayoutCommand = "GENERATEUSERCODESFORM";
                sc.Method = MethodConfiguration.LambdaMethod(p =>
                {
                    var enrollments = new List<Guid>();

                    //from Grid
                    var from_grid_enrollments = p.GetValueOr<object[]>("GenerateStudentUserCodesForEnrollments", null);


                    foreach (var item in from_grid_enrollments)
                    {
                        var d = item as Dictionary<string, object>;

                        Guid? enrollmentid = null;
                        if (d.ContainsKey("EnrollmentID"))
                            enrollmentid = new Guid(Convert.ToString(d["EnrollmentID"]));

                        if (enrollmentid.HasValue)
                        {
                            enrollments.Add(enrollmentid.Value);
                        }
                    }

                    // GetStudentCandidatesForEnrollments decides who is a recipient; both
                    // enrollment states hand over the same kind of ID list.
                    return PersonUserCode.App.GetStudentCandidatesForEnrollments(enrollments);
                });

                return sc;
            }
        }




        /// <summary>
        /// Opens a window with every email that would be sent. It runs the same generation as
        /// DoGenerateAndSend with simulate set to true.
        /// </summary>
        public StateConfiguration PreviewEmails
        {
            get
            {
                var sc = new StateConfiguration();
                sc.Command = "PREVIEWEMAILS";
                sc.LayoutCommand = "PREVIEWALLEMAILFORM";
                sc.Launch = LaunchConfiguration.Window;
                sc.Label = LabelConfiguration.TextAndIcon("Preview Emails", "tw-icon-creation");
                // A selection is required; the first row is selected automatically.
                sc.Selection = SelectionConfiguration.IsRequiredAndAutoSelectFirst();
                sc.Method = MethodConfiguration.LambdaMethod(p =>
               {
                   // When no account is posted, the sender becomes Guid.Empty, and
                   // GenerateCodesAndSendFor receives that value.
                   var senderid = p.GetValueOr<Guid>("EmailAccountID", Guid.Empty);
                   var subject = p.GetValueOr<string>("Subject", null);
                   var introtext = p.GetValueOr<string>("IntroText", null);

                   var persons = new List<Guid>();
                   var candidates = p.GetValueOr<object[]>("GenerateFor", null);

                   // Unlike the GENERATE states, every GenerateFor row is assumed to contain
                   // PersonID: the key is read directly, with no ContainsKey check.
                   foreach (var item in candidates)
                   {
                       var d = item as Dictionary<string, object>;

                       var personid = new Guid(Convert.ToString(d["PersonID"]));
                       persons.Add(personid);
                   }


                   // simulate: true asks GenerateCodesAndSendFor for the emails it would build.
                   // The result's Data is read below as a List of Email.Full.
                   var result = PersonUserCode.App.GenerateCodesAndSendFor(persons, senderid, subject, introtext, simulate: true);

                   // A failed result is returned as is, so its messages reach the caller instead
                   // of a preview form.
                   if (!result.WasSuccessful) return result;

                   var results = result.Data as List<Email.Full>;
                   var sb = new System.Text.StringBuilder();

                   // Each email becomes one block with To, Subject and Body, separated by a
                   // horizontal rule. Only the To addresses are HTML-encoded; the subject and body
                   // are inserted as given, so the body's own markup renders in the preview.
                   foreach (var email in results)
                   {
                       sb.AppendFormat(
                            "<div><div>To: {0}</div><div>Subject: {1}</div><p>{2}</p></div><hr/>",
                                HttpUtility.HtmlEncode(email.ToEmailAddresses),
                                email.Subject,
                                email.Body               
                       );
                   }

                   // The whole preview goes back as the preview form's Subject and BodyHtml.
                   return new { Subject = subject, BodyHtml = sb.ToString() };
               });
                return sc;
            }
        }

        /// <summary>
        /// Same as PreviewEmails, but builds only the email for the first GenerateFor row. This
        /// gives a quick check of the subject and intro text with markers filled in.
        /// </summary>
        public StateConfiguration PreviewFirstEmail
        {
            get
            {
                var sc = new StateConfiguration();
                sc.Command = "PREVIEWFIRSTEMAIL";
                sc.LayoutCommand = "PREVIEWFIRSTEMAILFORM";
                sc.Launch = LaunchConfiguration.Window;
                sc.Label = LabelConfiguration.TextAndIcon("Preview First Email", "tw-icon-creation");
                sc.Selection = SelectionConfiguration.IsRequiredAndAutoSelectFirst();

                // Text shown over the form while the preview is being built.
                sc.Mask = "Building Preview email...";

                sc.Method = MethodConfiguration.LambdaMethod(p =>
                {
                    var senderid = p.GetValueOr<Guid>("EmailAccountID", Guid.Empty);
                    var subject = p.GetValueOr<string>("Subject", null);
                    var introtext = p.GetValueOr<string>("IntroText", null);

                    var persons = new List<Guid>();
                    var candidates = p.GetValueOr<object[]>("GenerateFor", null);

                    //Just get the first email
                    foreach (var item in candidates.Take(1))
                    {
                        var d = item as Dictionary<string, object>;

                        var personid = new Guid(Convert.ToString(d["PersonID"]));
                        persons.Add(personid);
                    }

                    var result = PersonUserCode.App.GenerateCodesAndSendFor(persons, senderid, subject, introtext, simulate: true);
                    
                    if (!result.WasSuccessful) return result;
                    
                    var results = result.Data as List<Email.Full>;
                    var sb = new System.Text.StringBuilder();

                    foreach (var email in results)
                    {
                        sb.AppendFormat(
                             "<div><div>To: {0}</div><div>Subject: {1}</div><p>{2}</p></div><hr/>",
                            HttpUtility.HtmlEncode(email.ToEmailAddresses),
                            email.Subject,
                            email.Body
                        );
                    }

                    // Same shape as the PreviewEmails return: the anonymous object fills the
                    // preview form's Subject and BodyHtml data fields.
                    return new { Subject = subject, BodyHtml = sb.ToString() };
                });
                return sc;
            }
        }

        /// <summary>
        /// Button action that actually generates the codes and sends the emails to every
        /// GenerateFor row, using the posted sender, subject and intro text.
        /// </summary>
        public ActionConfiguration DoGenerateAndSend
        {
            get
            {
                var sc = new ActionConfiguration();
                sc.Command = "DOGENERATEANDSEND";
                sc.Selection = SelectionConfiguration.IsRequiredAndAutoSelectFirst();
                sc.Label = LabelConfiguration.TextAndIcon("Generate and Send", "tw-icon-sendnewemail-square");

                // After a run, the form closes and its dirty flag is reset, so closing does not
                // prompt about unsaved edits.
                sc.Close = true;
                sc.ResetDirty = true;

                sc.Mask = "Generating Codes and Sending....";

                sc.Method = MethodConfiguration.LambdaMethod(p =>
                {
                    var senderid = p.GetValueOr<Guid>("EmailAccountID", Guid.Empty);
                    var subject = p.GetValueOr<string>("Subject", null);
                    var introtext = p.GetValueOr<string>("IntroText", null);

                    var persons = new List<Guid>();
                    var candidates = p.GetValueOr<object[]>("GenerateFor", null);

                    foreach (var item in candidates)
                    {
                        var d = item as Dictionary<string, object>;

                        var personid = new Guid(Convert.ToString(d["PersonID"]));
                        persons.Add(personid);
                    }


                    // Without the simulate argument, this call performs the real generation and
                    // sending. Its result is returned directly to the client.
                    return PersonUserCode.App.GenerateCodesAndSendFor(persons, senderid, subject, introtext);
                });

                return sc;
            }
        }
        #endregion

        #region GenerateUserCodesForm
        /// <summary>
        /// Shared "Send Signup Link" form for all four GENERATE states. Its DataFields list names
        /// every view property the form carries, so a new field must be added both here and as a
        /// DataField property.
        /// </summary>
        public LayoutConfiguration GenerateUserCodesForm
        {
            get
            {
                var toolbar = new List<ToolbarItemConfiguration>() { ToolbarItemConfiguration.Action("Close") };

                // Help is looked up under the MAINFORM feature of PersonSendEmailView. The
                // ViewHelp button is added only when a feature ID exists, so without one the
                // toolbar holds just Close.
                var featureid = Feature.App.GetFeatureIDForViewLayout(typeof(PersonSendEmailView), "MAINFORM");

                if (featureid.HasValue)
                    toolbar.Add(ToolbarItemConfiguration.Action("ViewHelp").WithParameters(new ParameterDictionary("FeatureID", featureid)));


                var layout = new FormConfiguration
                {
                    Label = LabelConfiguration.TextAndIcon("Send Signup Link", "tw-icon-sendnow"),
                    LayoutCommand = "GENERATEUSERCODESFORM",
                    DataFields = new List<string> { "GenerateFor", "AlreadyHas", "HasNoEmail", "IntroText", "Subject", "EmailAccountID", "AvailableProperties", "TemplateID", "HitCount" },
                    TopToolbar = toolbar,
                    FocusPropertyName = "Subject",
                    CssClass = "tw-person-user-code-view",

                    Items = new List<LayoutFieldConfiguration>
                    {
                        FieldConfiguration.TemplateField("{{#gt HitCount 50}}<div class=\"alert alert-danger\">Your email has <b>{{HitCount}}</b> recpients which can cause issues with some mail providers such as Google.  Try sending to fewer recipients.</div>{{/gt}}"),

                        new FieldSetConfiguration
                        {
                            Label = LabelConfiguration.TextOnly("Send signup link to:"),
                            Items = new List<LayoutFieldConfiguration>
                            {
                                FieldConfiguration.TemplateField("{{#each GenerateFor}}{{Firstname}} {{Lastname}} ({{DefaultEmailAddressTitle}}),&nbsp;{{/each}}{{#empty GenerateFor}}None.{{/empty}}"),
                            }
                        },

                        new FieldSetConfiguration
                        {
                            Label = LabelConfiguration.TextOnly("Unable to send to the following people because they are missing an email address:"),
                            Items = new List<LayoutFieldConfiguration>
                            {
                                FieldConfiguration.TemplateField("{{#each HasNoEmail}}{{Firstname}} {{Lastname}},&nbsp;{{/each}}{{#empty HasNoEmail}}None.{{/empty}}"),
                            }
                        },

                        new FieldSetConfiguration
                        {
                            Label = LabelConfiguration.TextOnly("Already tied to a user:"),
                            Items = new List<LayoutFieldConfiguration>
                            {
                                FieldConfiguration.TemplateField("{{#each AlreadyHas}}{{Firstname}} {{Lastname}} ({{UserName}}),&nbsp;{{/each}}{{#empty AlreadyHas}}None.{{/empty}}"),
                            }
                        },



                        ContainerConfiguration.SimpleContainer(SizeConfiguration.Anchor100, new List<LayoutFieldConfiguration> {
                                                                                            FieldConfiguration.Auto("EmailAccountID"),
                                                                                            FieldConfiguration.Auto("Subject"),
                                                                                            new FieldSetConfiguration
                                                                                            {
                                                                                                Collapsed = true,
                                                                                                Collapsible = true,
                                                                                                Label = LabelConfiguration.TextOnly("Available Email Markers"),
                                                                                                Items = new List<LayoutFieldConfiguration> 
                                                                                                { 
                                                                                                    FieldConfiguration.TemplateField("{{AvailableProperties}}"),
                                                                                                }
                                                                                            },
                                                                                            FieldConfiguration.Auto("TemplateID"),
                                                                                            FieldConfiguration.HtmlEditor("IntroText", "", HtmlEditorModeEnum.Creator).WithSize(SizeConfiguration.Anchor95AndHeight(400)),
                                                                                            FieldConfiguration.Button("DoGenerateAndSend"),
                                                                                            FieldConfiguration.Button("PreviewFirstEmail"), 
                                                                                            FieldConfiguration.Button("PreviewEmails")
                                                                                            }
                        )
                        .WithDataAwareness(new DataAwareChangeConfiguration { PropertyName = "HitCount", Value = 0, Type = DataAwareChangeTypeEnum.RemoveWhenMatch }),

                        FieldConfiguration.TemplateField("<h2>There were no email addresses to send to.</h2>")
                        .WithDataAwareness(new DataAwareChangeConfiguration { PropertyName = "HitCount", Value = 0, Type = DataAwareChangeTypeEnum.DisplayWhenMatch }),


                    },

                    Reactions = new List<ReactionConfiguration> {

                        new ReactionConfiguration
                        {
                            // Runs LoadTemplateText whenever TemplateID changes on the form.
                            Trigger = new ReactionTriggerConfiguration("TemplateID"),
                            ReactionMethod = MethodConfiguration.ReactionLambdaMethod("LoadTemplateText", p=>
                            {
                                // Returns the chosen template's TemplateText wrapped in a Success.
                                // The result is null when no template is selected or when
                                // Template.App.Get finds nothing for the ID.
                                var templateid = p.GetValueOr<Guid?>("TemplateID");

                                if (templateid.HasValue)
                                {
                                    var template = Template.App.Get(templateid.Value);

                                    if (template != null)
                                    {
                                        return new Success<string>(template.TemplateText);
                                    }
                                }
                                return null;
                            })                            
                            
                        }
                        
                        
                    }
                };

                return layout;
            }
        }
        #endregion

        #region PreviewEmailForm
        /// <summary>
        /// Reuses the first-email preview layout and only changes its command and label. Because
        /// PreviewFirstEmailForm builds a new FormConfiguration on every read, these changes do not
        /// affect that form.
        /// </summary>
        public LayoutConfiguration PreviewAllEmailForm
        {
            get
            {
                var layout = PreviewFirstEmailForm;
                // Must equal the LayoutCommand set by PreviewEmails.
                layout.LayoutCommand = "PREVIEWALLEMAILFORM";
                layout.Label = LabelConfiguration.TextOnly("Preview All Emails");
                return layout;
            }
        }

        public LayoutConfiguration PreviewFirstEmailForm
        {
            get
            {
                // Fixed 800 by 1000 box that shows the Subject and then the BodyHtml returned by
                // the preview commands.
                var layout = new FormConfiguration()
                {
                    LayoutCommand = "PREVIEWFIRSTEMAILFORM",
                    Label = LabelConfiguration.TextOnly("Preview Signup Emails"),
                    Size = SizeConfiguration.Box(800, 1000),
                    DataFields = new List<string> { "BodyHtml", "Subject" },
                    TopToolbar = new List<ToolbarItemConfiguration> { ToolbarItemConfiguration.Action("Close") },              
                    Items = new List<LayoutFieldConfiguration>
                    {
                        FieldConfiguration.TemplateField("{{Subject}}<br/><br/>"),
                        FieldConfiguration.TemplateField("{{BodyHtml}}"),
                    }
                };

                return layout;
            }
        }
        #endregion

        #region Customization Methods
        /// <summary>
        /// Replaces the items of the given layout with read-only style templates for an edit screen
        /// opened from a person. It adds PersonTitle to DataFields so the person field can show its
        /// title.
        /// </summary>
        public LayoutConfiguration ChangeEditForPersonForm(LayoutConfiguration layout)
        {
            layout.DataFields.Add("PersonTitle");
        
            layout.Items = new List<LayoutFieldConfiguration>
            {                         
                FieldConfiguration.Auto("UserID").WithTemplate("{{#empty UserID}}No attached user yet{{/empty}}{{#notEmpty UserID}}{{UserTemplate}}{{/notEmpty}}"),
                FieldConfiguration.Auto("PersonID").WithTemplate("{{PersonTitle}}"),
                FieldConfiguration.Auto("UserCode").WithTemplate("{{UserCode}}"),
                FieldConfiguration.Auto("RedeemedOn").WithTemplate("{{RedeemedOn}}"),
                FieldConfiguration.Auto("Expiration")
            };

            return layout;
        }
        #endregion
        
        #region Public Properties

        /// <summary>
        /// Primary key. It is hidden and disabled on forms and gets a new Guid when a record is
        /// created.
        /// </summary>
        [Disabled]
        [Hidden]
        [DoNotEncode]
        [DataField]
        [Sortable()]
        [NiceName("Person User Code")]
        [IsRequired()]
        [NewValue(NewValue.SpecialValue.NewGuid)]
        [PrimaryKey()]
        public virtual Guid PersonUserCodeID { get; set; }

        /// <summary>
        /// Required link to a Person. PersonTitle below carries that person's display text for the
        /// grid, search and sort.
        /// </summary>
        [DoNotEncode]
        [DataField]
        [Sortable()]
        [NiceName("Person")]
        [IsRequired()]
        [ForeignKey(typeof(Person), null, "PersonTitle", "Person")]
        [PicklistField(PicklistName = typeof(Person.PersonPickList), Mode = PicklistMode.LookupTable)]
        public virtual Guid PersonID { get; set; }

            [Searchable()]
            [NiceName("Person")]
            [Sortable()]
            [DataField]
            public string PersonTitle { get; set; }

        /// <summary>
        /// Optional link to a User. A code can exist before any user is attached; UserTitle holds
        /// the user's display text.
        /// </summary>
        [DoNotEncode]
        [DataField]
        [Sortable()]
        [NiceName("User")]
        [ForeignKey(typeof(User), "UserName", "UserTitle", "User")]
        [PicklistField(PicklistName = typeof(User.UserPickList), Mode = PicklistMode.LookupTable)]
        public virtual Guid? UserID { get; set; }

            [Searchable()]
            [NiceName("User")]
            [Sortable()]
            [DataField]
            public string UserTitle { get; set; }

        /// <summary>
        /// Required code string of at most 50 characters. New records start with the NewValue given
        /// here.
        /// </summary>
        [DoNotEncode]
        [DataField]
        [Sortable()]
        [Searchable()]
        [NiceName("User Code")]
        [IsRequired()]
        [StringLength(50)]
        [NewValue("")]
        public virtual string UserCode { get; set; }

        /// <summary>
        /// Null until the code is redeemed.
        /// </summary>
        [DoNotEncode]
        [DataField]
        [Sortable()]
        [NiceName("Redeemed On")]
        public virtual DateTime? RedeemedOn { get; set; }

        /// <summary>
        /// Required expiry date and time of the code.
        /// </summary>
        [DoNotEncode]
        [DataField]
        [Sortable()]
        [NiceName("Expiration")]
        [IsRequired()]
        public virtual DateTime Expiration { get; set; }

        /// <summary>
        /// Creation stamp: set to the execution date on new records, disabled on forms and
        /// required.
        /// </summary>
        [Disabled]
        [DoNotEncode]
        [DataField]
        [Sortable()]
        [NiceName("Created")]
        [NewValue(NewValue.SpecialValue.ExecutionDate)]
        [IsRequired()]
        public virtual DateTime Created { get; set; }

        [Disabled]
        [DoNotEncode]
        [DataField]
        [Sortable()]
        [NiceName("Created By")]
        public virtual Guid? CreatedBy { get; set; }

        /// <summary>
        /// Modification stamp, also seeded with the execution date and shown with both date and
        /// time.
        /// </summary>
        [Disabled]
        [DoNotEncode]
        [DataField]
        [Sortable()]
        [NiceName("Modified")]
        [NewValue(NewValue.SpecialValue.ExecutionDate)]
        [IsRequired()]
        [DatetimeDisplay(Display = DatetimeDisplayEnum.DateAndTime)]
        public virtual DateTime Modified { get; set; }

        [Disabled]
        [DoNotEncode]
        [DataField]
        [Sortable()]
        [NiceName("Modified By")]
        public virtual Guid? ModifiedBy { get; set; }
        #endregion


        #region ForUser/ForUserForm
        /// <summary>
        /// Grid of the codes for one user. It copies the base Grid state and loads rows through
        /// PersonUserCode.App.GetByUserID, matching the parent by UserID.
        /// </summary>
        public virtual StateConfiguration ForUser
        {
            get
            {
                var config = RunAdjustment(Grid);
                config.Command = "FORUSER";
                config.LayoutCommand = "FORUSERFORM";
                // The method is named by a string, so renaming GetByUserID must be matched here.
                config.Method = MethodConfiguration.MethodInvoke(typeof(PersonUserCode.App), "GetByUserID");
                config.OperatingOnTypeMatchPropertyName = "UserID";

                return config;
            }
        }

        /// <summary>
        /// Grid layout for the per-user list. The user column is dropped because every row belongs
        /// to the same user, and the generic commands are pointed at their ...ForUser versions.
        /// </summary>
        public virtual LayoutConfiguration ForUserForm
        {
            get
            {
                var layout = RunAdjustment(GridForm);
                layout.LayoutCommand = "FORUSERFORM";

                layout.Items.ChangeBy(a => a is GridConfiguration,
                    a =>
                    {
                        var grid = a as GridConfiguration;
                        grid.ColumnSetup.RemoveBy("UserTitle");
                        // Delete in the context menu is redirected to DeleteForUser and titled
                        // Remove.
                        grid.ContextMenu.ChangeBy(x => x.PropertyName == "Delete", x => { x.PropertyName = "DeleteForUser"; x.Title = "Remove"; return x; });
                        grid.DoubleClickPropertyName = "EditForUser";
                        // The extra EditForUser entry is inserted right after the existing Edit
                        // entry. The next line changes only that entry's Title, so it is still
                        // found by PropertyName "Edit".
                        grid.ContextMenu.InsertAfter(x => x.PropertyName == "Edit", new ContextMenuConfiguration { PropertyName = "EditForUser", Title = "Edit "});
                        grid.ContextMenu.ChangeBy(x => x.PropertyName == "Edit", x => { x.Title = "Edit Relationship to "; return x; });
                        return grid;
                    }
                );

                // Toolbar property names must match this view's state properties. New becomes
                // NewForUser and Delete becomes DeleteForUser.
                layout.TopToolbar.ChangePropertyName("New", "NewForUser");
                // The default grid sort is applied only when the base layout has no initial sort.
                if (layout.InitialSort == null) AdjustGridSort(layout);
                layout.TopToolbar.ChangePropertyName("Delete", "DeleteForUser");
                layout.Label = LabelConfiguration.TextOnly("Person User Codes");
                if (layout.BottomToolbar != null) layout.BottomToolbar.RemoveBy("Tree");
                layout.FocusPropertyName = FirstFocusableField(layout.Items);

                return layout;
            }
        }
        #endregion

        #region NewForUser/NewForUserForm
        /// <summary>
        /// Header template for the per-user add form; it reads UserName from the view context
        /// through "__view".
        /// </summary>
        [TemplateField]
        public string NewForUserTemplate
        {
            get
            {
                return "<div class='tw-info-header'>Add Person User Code to User <b>{{#with __view}}{{UserName}}{{/with}}</b></div>";
            }
        }

        /// <summary>
        /// Add state for the per-user screen, based on the base New state and routed to
        /// NEWFORUSERFORM.
        /// </summary>
        public virtual StateConfiguration NewForUser
        {
            get
            {
                var config = RunAdjustment(New);
                config.Command = "NEWFORUSER";
                config.LayoutCommand = "NEWFORUSERFORM";
                config.Label = LabelConfiguration.TextAndIcon(null, "tw-icon-addnew");
                return config;
            }
        }

        /// <summary>
        /// Add form for the per-user screen. The UserID field is removed, the header is inserted at
        /// the top, and the key field is wrapped in a "find or create" fieldset.
        /// </summary>
        public virtual LayoutConfiguration NewForUserForm
        {
            get
            {
                var layout = RunAdjustment(NewForm);
                var map = new ParameterMap("PersonUserCodeTitle", "PersonUserCodeTitle");

                layout.LayoutCommand = "NEWFORUSERFORM";

                layout.Items.RemoveBy("UserID");
                layout.Label.Text = "Add Person User Code to User";
                layout.Items.InsertAt(0, FieldConfiguration.TemplateField("NewForUserTemplate"));
                layout.Items.ReplaceBy(x => x.PropertyName == "PersonUserCodeID", new FieldSetConfiguration
                        {
                            Label = LabelConfiguration.TextOnly("Find an existing Person User Code or create a new one..."),
                            Layout = FieldSetLayout.VBox,
                            Items = new List<LayoutFieldConfiguration> 
                            {
                                FieldConfiguration.Auto("PersonUserCodeID").WithSize(SizeConfiguration.Anchor95)
                            }
                        });

                // Save-and-new replaces save-and-continue, and Enter triggers it, so several codes
                // can be added in a row.
                layout.TopToolbar.ChangePropertyName("SaveNewAndContinue", "SaveNewAndNew");
                layout.TopToolbar.SetEnter("SaveNewAndNew");
                layout.FocusPropertyName = FirstFocusableField(layout.Items);

                return layout;
            }
        }
        #endregion
        #region EditForUser/EditForUserForm
        /// <summary>
        /// Edit state for the per-user screen, based on the base Edit state.
        /// </summary>
        public virtual StateConfiguration EditForUser
        {
            get
            {
                var config = RunAdjustment(Edit);
                config.Command = "EDITFORUSER";
                config.LayoutCommand = "EDITFORUSERFORM";
                config.Label = LabelConfiguration.TextAndIcon(null, "tw-icon-edit");
                return config;
            }
        }

        /// <summary>
        /// Per-user edit form with the UserID field removed.
        /// </summary>
        public virtual LayoutConfiguration EditForUserForm
        {
            get
            {
                var layout = RunAdjustment(EditForm);
                layout.LayoutCommand = "EDITFORUSERFORM";
                layout.Items.RemoveBy("UserID");
                MarkFirstFocusField(layout.Items);
                return layout;
            }
        }
        #endregion
        #region DeleteForUser
        /// <summary>
        /// Delete action for the per-user screen, relabelled Remove.
        /// </summary>
        public virtual ActionConfiguration DeleteForUser
        {
            get
            {
                var config = RunAdjustment(Delete);
                config.Command = "DELETEFORUSER";
                config.Label.Text = "Remove";
                return config;
            }
        }
        #endregion


        #region ForPerson/ForPersonForm
        /// <summary>
        /// Grid of the codes for one person, loaded through PersonUserCode.App.GetByPersonID and
        /// matched on PersonID.
        /// </summary>
        public virtual StateConfiguration ForPerson
        {
            get
            {
                var config = RunAdjustment(Grid);
                config.Command = "FORPERSON";
                config.LayoutCommand = "FORPERSONFORM";
                config.Method = MethodConfiguration.MethodInvoke(typeof(PersonUserCode.App), "GetByPersonID");
                config.OperatingOnTypeMatchPropertyName = "PersonID";

                return config;
            }
        }

        /// <summary>
        /// Per-person grid layout; it works the same way as ForUserForm, with the person column
        /// dropped and the commands redirected to the ...ForPerson versions.
        /// </summary>
        public virtual LayoutConfiguration ForPersonForm
        {
            get
            {
                var layout = RunAdjustment(GridForm);
                layout.LayoutCommand = "FORPERSONFORM";

                layout.Items.ChangeBy(a => a is GridConfiguration,
                    a =>
                    {
                        var grid = a as GridConfiguration;
                        grid.ColumnSetup.RemoveBy("PersonTitle");
                        // Context-menu Delete is redirected to DeleteForPerson and titled Remove.
                        grid.ContextMenu.ChangeBy(x => x.PropertyName == "Delete", x => { x.PropertyName = "DeleteForPerson"; x.Title = "Remove"; return x; });
                        grid.DoubleClickPropertyName = "EditForPerson";
                        grid.ContextMenu.InsertAfter(x => x.PropertyName == "Edit", new ContextMenuConfiguration { PropertyName = "EditForPerson", Title = "Edit "});
                        grid.ContextMenu.ChangeBy(x => x.PropertyName == "Edit", x => { x.Title = "Edit Relationship to "; return x; });
                        return grid;
                    }
                );

                // New and Delete are renamed to this view's ...ForPerson properties.
                layout.TopToolbar.ChangePropertyName("New", "NewForPerson");
                if (layout.InitialSort == null) AdjustGridSort(layout);
                layout.TopToolbar.ChangePropertyName("Delete", "DeleteForPerson");
                layout.Label = LabelConfiguration.TextOnly("Person User Codes");
                if (layout.BottomToolbar != null) layout.BottomToolbar.RemoveBy("Tree");
                layout.FocusPropertyName = FirstFocusableField(layout.Items);

                return layout;
            }
        }
        #endregion
        #region NewForPerson/NewForPersonForm
        /// <summary>
        /// Header template for the per-person add form.
        /// </summary>
        [TemplateField]
        public string NewForPersonTemplate
        {
            get
            {
                return "<div class='tw-info-header'>Add Person User Code to Person <b>{{#with __view}}{{null}}{{/with}}</b></div>";
            }
        }

        /// <summary>
        /// Add state for the per-person screen.
        /// </summary>
        public virtual StateConfiguration NewForPerson
        {
            get
            {
                var config = RunAdjustment(New);
                config.Command = "NEWFORPERSON";
                config.LayoutCommand = "NEWFORPERSONFORM";
                config.Label = LabelConfiguration.TextAndIcon(null, "tw-icon-addnew");
                return config;
            }
        }

        /// <summary>
        /// Per-person add form: PersonID is removed, a header is added, and the key field is
        /// wrapped the same way as in NewForUserForm.
        /// </summary>
        public virtual LayoutConfiguration NewForPersonForm
        {
            get
            {
                var layout = RunAdjustment(NewForm);
                var map = new ParameterMap("PersonUserCodeTitle", "PersonUserCodeTitle");

                layout.LayoutCommand = "NEWFORPERSONFORM";

                layout.Items.RemoveBy("PersonID");
                layout.Label.Text = "Add Person User Code to Person";
                layout.Items.InsertAt(0, FieldConfiguration.TemplateField("NewForPersonTemplate"));
                layout.Items.ReplaceBy(x => x.PropertyName == "PersonUserCodeID", new FieldSetConfiguration
                        {
                            Label = LabelConfiguration.TextOnly("Find an existing Person User Code or create a new one..."),
                            Layout = FieldSetLayout.VBox,
                            Items = new List<LayoutFieldConfiguration> 
                            {
                                FieldConfiguration.Auto("PersonUserCodeID").WithSize(SizeConfiguration.Anchor95)
                            }
                        });

                layout.TopToolbar.ChangePropertyName("SaveNewAndContinue", "SaveNewAndNew");
                layout.TopToolbar.SetEnter("SaveNewAndNew");
                layout.FocusPropertyName = FirstFocusableField(layout.Items);

                return layout;
            }
        }
        #endregion
        #region EditForPerson/EditForPersonForm
        /// <summary>
        /// Edit state for the per-person screen.
        /// </summary>
        public virtual StateConfiguration EditForPerson
        {
            get
            {
                var config = RunAdjustment(Edit);
                config.Command = "EDITFORPERSON";
                config.LayoutCommand = "EDITFORPERSONFORM";
                config.Label = LabelConfiguration.TextAndIcon(null, "tw-icon-edit");
                return config;
            }
        }

        /// <summary>
        /// Per-person edit form with the PersonID field removed.
        /// </summary>
        public virtual LayoutConfiguration EditForPersonForm
        {
            get
            {
                var layout = RunAdjustment(EditForm);
                layout.LayoutCommand = "EDITFORPERSONFORM";
                layout.Items.RemoveBy("PersonID");
                MarkFirstFocusField(layout.Items);
                return layout;
            }
        }
        #endregion
        #region DeleteForPerson
        /// <summary>
        /// Delete action for the per-person screen, labelled Remove.
        /// </summary>
        public virtual ActionConfiguration DeleteForPerson
        {
            get
            {
                var config = RunAdjustment(Delete);
                config.Command = "DELETEFORPERSON";
                config.Label.Text = "Remove";
                return config;
            }
        }
        #endregion
        #region Overried GridColumns, GridLabelText, GridInitialSort,  EditFormTitle, EditFormFields, EditFormAdditionalDataFields, NewFormTitle, NewFormFields
        /// <summary>
        /// Grid columns by name and width. Each key column is listed with width 0 next to its title
        /// column at width 120.
        /// </summary>
        public override List<GridColumnConfiguration> GridColumns
        {
            get
            {
                var cols = new FastColumnList();
                cols.Add("PersonUserCodeID", 0);
                cols.Add("PersonTitle", 120);
                cols.Add("PersonID", 0);
                cols.Add("UserTitle", 120);
                cols.Add("UserID", 0);
                cols.Add("UserCode", 120);
                cols.Add("RedeemedOn", 120);
                cols.Add("Expiration", 120);
                return cols;
            }
        }

        public override string GridLabelText
        {
            get
            {
                return "Person User Codes";
            }
        }

        /// <summary>
        /// Rows are sorted by person title, ascending, unless a layout already has its own initial
        /// sort.
        /// </summary>
        public override SortBy GridInitialSort
        {
            get
            {
                return new SortBy { PropertyName = "PersonTitle", Direction = SortDirection.ASC };
            }
        }

        public override string EditFormTitle
        {
            get
            {
                return "Edit Person User Code";
            }
        }

        /// <summary>
        /// The edit form starts from the new-form items, or from OverrideNewFormItems when that is
        /// set. It then adds the modifiable fieldset built for PersonUserCodeID.
        /// </summary>
        public override List<LayoutFieldConfiguration> EditFormFields
        {
            get
            {
                var fields = (this.OverrideNewFormItems ?? this.AdjustNewFormItems(this.NewFormFields));
                fields.Add(GetModifiableFieldset("PersonUserCodeID"));
                return fields;
            }
        }

        /// <summary>
        /// Data fields for the edit form: the new-form extras plus the audit and title fields. Each
        /// name is added only if not already present, so a NewFormAdditionalDataFields override
        /// that lists some of them causes no duplicates. With the shown override, the result is
        /// PersonUserCodeID, Created, CreatedBy, Modified, ModifiedBy, PersonTitle and UserTitle,
        /// seven entries.
        /// </summary>
        public override string[] EditFormAdditionalDataFields
        {
            get
            {
                var fields = NewFormAdditionalDataFields;
                var fieldlist = fields.ToList();
                if (!fieldlist.Contains("Created")) 
                    fieldlist.Add("Created");
                if (!fieldlist.Contains("CreatedBy"))
                    fieldlist.Add("CreatedBy");
                if (!fieldlist.Contains("Modified"))
                    fieldlist.Add("Modified");
                if (!fieldlist.Contains("ModifiedBy"))
                    fieldlist.Add("ModifiedBy");
                if (!fieldlist.Contains("PersonTitle"))
                    fieldlist.Add("PersonTitle");
                if (!fieldlist.Contains("UserTitle"))
                    fieldlist.Add("UserTitle");
                fields = fieldlist.ToArray();
                return fields;
            }
        }

        public override string NewFormTitle
        {
            get
            {
                return "Add Person User Code";
            }
        }

        /// <summary>
        /// Fields of the add form, in display order. EditFormFields builds on this list, so a field
        /// added here also appears on the edit form.
        /// </summary>
        public override List<LayoutFieldConfiguration> NewFormFields
        {
            get
            {
                return new List<LayoutFieldConfiguration> 
                { 
                    FieldConfiguration.Auto("PersonID"), 
                    FieldConfiguration.Auto("UserID"), 
                    FieldConfiguration.Auto("UserCode"), 
                    FieldConfiguration.Auto("RedeemedOn"), 
                    FieldConfiguration.Auto("Expiration"), 
                };
            }
        }

        /// <summary>
        /// The key is carried as extra data on the add form, and the edit form's data field list
        /// starts from it.
        /// </summary>
        public override string[] NewFormAdditionalDataFields
        {
            get
            {
                return new string[] 
                { 
                    "PersonUserCodeID", 
                };
            }
        }
        #endregion
    }
}
