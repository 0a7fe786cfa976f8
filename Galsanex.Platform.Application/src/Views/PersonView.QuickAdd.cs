/*
 * Defines the person view's quick-add, delete-confirmation, custom-form attach and quick-view
 * actions and layouts as configuration objects that each getter builds on request. Action getters
 * set a command string, label and selection rule, and most attach a lambda that reads a
 * ParameterDictionary, checks the keys it requires, and returns either a
 * ValidationResultCollection or a prepared PersonViewQuick. Several members build on others:
 * QuickAddSaveForInquiry wraps QuickAddSave, SaveForOnDemand reuses QuickAddSaveForInquiry, and
 * QuickViewForEmbedForm trims QuickViewForm. Toolbars refer to actions by strings that match these
 * property names, and the on-demand actions switch an "AddOne" parameter between "On" and "Off"
 * through a refresh.
 */
using System;
using System.Collections.Generic;
using Galsanex.Common.Admin;
using Galsanex.Common.Admin.Views;
using Galsanex.Common.Lib;
using Galsanex.Common.Lib.Application;
using Galsanex.Platform.Application.Data;
using Galsanex.Common.Lib.Validation;

namespace Galsanex.Platform.Application.Views
{
    public partial class PersonView : CrudViewBaseSimple<Person, Person.Full, Person.App, tw_Person, Guid>
    {
        #region Field Configurations

        /// <summary>
        /// Action that moves on to the next record, built from the configuration RunAdjustment
        /// returns for the base Close action rather than from a new ActionConfiguration.
        /// </summary>
        public ActionConfiguration Next
        {
            get
            {
                var a = base.RunAdjustment(base.Close);
                a.Command = "NEXT";
                // After a successful run the framework is pointed at the "PersonID" property of
                // the data group.
                a.DataGroupPropertyNameOnSuccess = "PersonID";
                a.Label = LabelConfiguration.TextAndIcon("Next", "tw-icon-next");
                // Only the label for the dirty state changes, so when there are unsaved edits the
                // button says the edits will be dropped before moving on.
                a.Dirty.Label.Text = "Cancel and Next";
                a.Selection = SelectionConfiguration.IsRequiredAndAutoSelectFirst();

                return a;

            }
        }


        /// <summary>
        /// Assigns one custom form, identified by MetaDataGroupID, to every person listed in the
        /// AttachMetaDataGroup array, then closes and clears the dirty flag.
        /// </summary>
        public ActionConfiguration DoAttachMetaDataGroup
        {
            get
            {

                var a = new ActionConfiguration();
                a.Command = "DOATTACHMETADATAGROUP";
                a.Label = LabelConfiguration.TextAndIcon("Attach", "tw-icon-attach");
                a.Close = true;
                a.ResetDirty = true;
                a.Selection = SelectionConfiguration.IsRequiredAndAutoSelectFirst();



                // Validation happens per item inside the loop, so if a later item has no PersonID
                // the exception is thrown after Update has already run for the earlier items.
                a.Method = MethodConfiguration.LambdaMethod((ParameterDictionary p) =>
                {
                    // The form ID is checked once, before the loop, so a missing form stops the
                    // action before any person is looked up.
                    Guid? metaDataGroupID1 = p.GetValueOr<Guid?>("MetaDataGroupID", null);
                    if (!metaDataGroupID1.HasValue)
                        throw new Exception("Please indicate the Custom Form to attach!");


                    ValidationResultCollection vrc = ValidationResultCollection.Success;


                    // Each element of this array is wrapped in its own ParameterDictionary so that
                    // its PersonID can be read the same way as a top-level key.
                    object[] array = p.GetValueOr<object[]>("AttachMetaDataGroup", null);
                    foreach (var x in array)
                    {
                        ParameterDictionary p1 = new ParameterDictionary(x);


                        Guid? personID = p1.GetValueOr<Guid?>("PersonID", null);
                        if (!personID.HasValue)
                            throw new Exception("A PersonID was not provided so i cannot attach the Custom Form!");


                        // A PersonID with no matching person is skipped without adding anything to
                        // the result, so an unknown ID does not fail the action.
                        Person person = Person.App.Get(personID.Value);
                        if (person != null)
                        {
                            person.MetaDataGroupID = metaDataGroupID1.Value;
                            // Update results are added with +=, starting from Success, so the
                            // returned collection gathers the outcome of every person that was
                            // updated.
                            vrc += Person.App.Update(person);
                        }
                    }

                    return vrc;

                });


                return a;

            }
        }



        /// <summary>
        /// Extends the inherited Save action so that it also declares MetaDataValue and Picture
        /// among the types it operates on, alongside whatever the base already lists.
        /// </summary>
        public override ActionConfiguration Save
        {
            get
            {
                // The types are added to the list held by the configuration that base.Save
                // returned.
                var a = base.Save;
                a.OperatingOnTypes.Add(typeof(MetaDataValue));
                a.OperatingOnTypes.Add(typeof(Picture));
                return a;
            }
        }

        /// <summary>
        /// Prepares a blank quick-add entry tied to a parent record; it saves nothing and returns
        /// the PersonViewQuick object itself instead of a validation result.
        /// </summary>
        public ActionConfiguration QuickAddNew
        {
            get
            {
                var a = new ActionConfiguration();
                a.Command = "QUICKADDNEW";
                a.Label = LabelConfiguration.TextAndIcon("Add another person", "tw-icon-addperson");
                // Both parent values are required, and ParentID is checked first, so a call
                // missing both reports only the ParentID message.
                a.Method = MethodConfiguration.LambdaMethod((ParameterDictionary p) =>
                {

                    Guid? parentID1 = p.GetValueOr<Guid?>("ParentID", null);
                    int? parentSystemClassID1 = p.GetValueOr<int?>("ParentSystemClassID", null);
                    if (!parentID1.HasValue)
                        throw new Exception("A ParentID is required when using QuickAddNew");
                    if (!parentSystemClassID1.HasValue)
                        throw new Exception("A ParentSystemClassID was not provided when attempting to use QuickAddNew!");

                    PersonViewQuick p1 = new PersonViewQuick();
                    p1.ParentID = parentID1.Value;
                    p1.ParentSystemClassID = parentSystemClassID1.Value;
                    // Email and phone start as empty strings rather than null, and
                    // ReceiveCommunication defaults to true for a new quick-added person.
                    p1.Email = "";
                    p1.PhoneNumber = "";
                    p1.ReceiveCommunication = true;

                    return p1;


                });

                return a;


            }
        }


        /// <summary>
        /// Final step of deleting a person, triggered from DeleteConfirmForm's toolbar; it declares
        /// Person as the changed type and closes the window once it has run.
        /// </summary>
        public ActionConfiguration ConfirmDelete
        {
            get
            {

                var a = new ActionConfiguration();
                a.Command = "CONFIRMDELETE";
                a.Label = LabelConfiguration.TextAndIcon("Confirm Delete", "tw-icon-delete");
                a.Selection = SelectionConfiguration.IsRequiredAndAutoSelectFirst();
                a.ResetDirty = true;
                a.Close = true;
                a.OperatingOnTypes = new List<Type>() { typeof(Person) };
                a.CausesDataChange = true;
                // Only PersonID is read; any other selected data in the parameters is ignored.
                a.Method = MethodConfiguration.LambdaMethod((ParameterDictionary p) =>
                {
                    Guid? personID1 = p.GetValueOr<Guid?>("PersonID", null);
                    if (!personID1.HasValue)
                        throw new Exception("Please provide a PersonID to ConfirmDelete!");

                    // The result of Person.App.Delete is returned as the action's result without
                    // further checks.
                    return Person.App.Delete(personID1.Value, true);
                });


                return a;


            }
        }


        /// <summary>
        /// Saves a quick-added person and declares InquiryJoin as the type it changes.
        /// </summary>
        public ActionConfiguration QuickAddSave
        {
            get
            {
                var a = new ActionConfiguration();
                a.Command = "QUICKADDSAVE";
                a.Label = LabelConfiguration.TextAndIcon("Save", "tw-icon-save");
                a.Selection = SelectionConfiguration.IsRequiredAndAutoSelectFirst();
                a.ResetDirty = true;
                a.CausesDataChange = true;
                a.OperatingOnTypes = new List<Type>() { typeof(InquiryJoin) };
                a.Method = MethodConfiguration.LambdaMethod((ParameterDictionary p) =>
                {
                    // A new PersonViewQuick built with the false argument is filled from the
                    // incoming parameters through ApplyTo before the two contact fields are set.
                    PersonViewQuick personViewQuick = (PersonViewQuick)p.ApplyTo(new PersonViewQuick(false));

                    // Email and phone come from the QuickEmail and QuickPhoneNumber keys, not from
                    // the names ApplyTo would match, and become null when those keys are absent,
                    // replacing anything ApplyTo set.
                    personViewQuick.Email = p.GetValueOr<string>("QuickEmail", null);
                    personViewQuick.PhoneNumber = p.GetValueOr<string>("QuickPhoneNumber", null);

                    // The validation result of PersonViewQuick.Save is returned unchanged.
                    ValidationResultCollection vrc = personViewQuick.Save();

                    return vrc;
                });
                return a;
            }
        }

        /// <summary>
        /// Same save as QuickAddSave, followed by linking the person to an inquiry when the
        /// parameters name both.
        /// </summary>
        public ActionConfiguration QuickAddSaveForInquiry
        {
            get
            {
                // QuickAddSave builds a new ActionConfiguration on every get, so changing the
                // command and method here leaves the configuration read inside the lambda
                // untouched.
                var a = this.QuickAddSave;
                a.Command = "QUICKADDSAVEFORINQUIRY";
                a.Method = MethodConfiguration.LambdaMethod((ParameterDictionary p) =>
                {

                    // The as cast gives null if the save method returns anything other than a
                    // ValidationResultCollection, and in that case null is returned with no join
                    // attempted.
                    ValidationResultCollection vrc = this.QuickAddSave.Method.Invoke(p) as ValidationResultCollection;

                    //if it was successful and the InquiryID was provided go ahead and create the InquiryJoin
                    if (vrc != null && vrc.WasSuccessful)
                    {

                        // Both IDs are read from the request parameters, not from the saved
                        // PersonViewQuick. For example, a successful save with an InquiryID but no
                        // PersonID returns only the save result, and no InquiryJoin is created.
                        Guid? inquiryID = p.GetValueOr<Guid?>("InquiryID", null);
                        Guid? personID = p.GetValueOr<Guid?>("PersonID", null);

                        // The join's update result is added to the save result, so a failure in
                        // either shows up in the one collection that is returned.
                        if (inquiryID.HasValue && personID.HasValue)
                        {
                            var ij = InquiryJoin.App.NewWithInquiryID(inquiryID.Value);
                            ij.PersonID = personID.Value;
                            ij.ReceiveCommunication = true;
                            vrc += InquiryJoin.App.Update(ij);
                        }
                    }



                    return vrc;




                });

                return a;
            }
        }



        /// <summary>
        /// Removes a person's inquiry link by reusing the Method of the Delete action on a newly
        /// created InquiryJoinView, so what the delete does is defined there.
        /// </summary>
        public ActionConfiguration DeleteInquiryJoin
        {
            get
            {
                var a = new ActionConfiguration();
                a.Command = "DELETEINQUIRYJOIN";
                a.Method = (new InquiryJoinView()).Delete.Method;
                // Needs a selection but, unlike the other actions here, does not select the first
                // row automatically.
                a.Selection = SelectionConfiguration.IsRequired();
                // The label holds {{Firstname}} and {{Lastname}} placeholders, which match data
                // field names used elsewhere in this view.
                a.Label = LabelConfiguration.TextAndIcon("Remove {{Firstname}} {{Lastname}}", "tw-icon-delete");
                a.CausesDataChange = true;
                a.OperatingOnTypes = new List<Type>() { typeof(InquiryJoin) };
                return a;
            }
        }

        /// <summary>
        /// Has no method; it only asks for a refresh and sends AddOne=On, which is the switch
        /// CancelOnDemand and SaveForOnDemand set back to Off.
        /// </summary>
        public ActionConfiguration QuickAddOnDemandNew
        {
            get
            {
                var a = new ActionConfiguration();
                a.Command = "QUICKADDONDEMANDNEW";
                a.Label = LabelConfiguration.TextAndIcon("Add Related Person", "tw-icon-addperson");
                a.Refresh = true;
                // A new ParameterDictionary is built here, so these refresh parameters are not
                // shared with any other action.
                a.SendParametersOnRefresh = new ParameterDictionary().AddTo("AddOne", "On");

                return a;
            }
        }


        /// <summary>
        /// Exits on-demand adding without saving by refreshing with AddOne=Off.
        /// </summary>
        public ActionConfiguration CancelOnDemand
        {
            get
            {
                var a = new ActionConfiguration();
                a.Command = "CANCELONDEMAND";
                a.Refresh = true;
                a.SendParametersOnRefresh = new ParameterDictionary().AddTo("AddOne", "Off");
                a.Label = LabelConfiguration.TextAndIcon("Cancel", "tw-icon-cancel");


                return a;
            }
        }

        /// <summary>
        /// Runs the inquiry-aware quick-add save and then refreshes with AddOne=Off, so the add row
        /// closes after saving.
        /// </summary>
        public ActionConfiguration SaveForOnDemand
        {
            get
            {
                // The method inherited from QuickAddSaveForInquiry calls this.QuickAddSave itself,
                // so setting a different command here does not change what gets saved.
                var a = this.QuickAddSaveForInquiry;
                a.Command = "SAVEFORONDEMAND";
                a.Refresh = true;
                // A save that returns errors still sets AddOne to Off on the refresh, because the
                // parameters are fixed here and do not depend on the result.
                a.SendParametersOnRefresh = new ParameterDictionary().AddTo("AddOne", "Off");
                a.CausesDataChange = true;
                a.OperatingOnTypes = new List<Type>() { typeof(InquiryJoin) };

                return a;
            }
        }

        #endregion

        #region Layout Configurations

        /// <summary>
        /// Small form for picking a custom form by MetaDataGroupID and attaching it through the
        /// DoAttachMetaDataGroup action.
        /// </summary>
        public LayoutConfiguration AttachMetaDataGroupForm
        {
            get
            {
                var a = new FormConfiguration();
                a.LayoutCommand = "ATTACHMETADATAGROUPFORM";
                a.DataFields = new List<string>() { "MetaDataGroupID" };
                a.Label = LabelConfiguration.TextOnly("Attach Custom Form to People");
                // Toolbar entries are strings that match the DoAttachMetaDataGroup and Close
                // action property names.
                a.TopToolbar = new List<ToolbarItemConfiguration>()
                {
                    ToolbarItemConfiguration.Action("DoAttachMetaDataGroup"),
                    ToolbarItemConfiguration.Action("Close")
                };

                a.Items = new List<LayoutFieldConfiguration>() { FieldConfiguration.Auto("MetaDataGroupID") };
                return a;
            }
        }

        /// <summary>
        /// QuickViewForm with its label and top toolbar removed, for placing inside another layout
        /// such as DeleteConfirmForm.
        /// </summary>
        public LayoutConfiguration QuickViewForEmbedForm
        {
            get
            {

                // QuickViewForm returns a new FormConfiguration on each get, so setting the
                // toolbar and label to null here does not affect the standalone quick view.
                var a = this.QuickViewForm;
                a.LayoutCommand = "QUICKVIEWFOREMBEDFORM";
                a.TopToolbar = null;
                a.Label = null;
                return a;

            }
        }



        /// <summary>
        /// Same as QuickViewForm except for its layout command and the HealthInfoView subview name,
        /// "ForPortalNoSecureWith" instead of "ForPortal".
        /// </summary>
        public LayoutConfiguration QuickViewWithMetaDataForm
        {
            get
            {
                var a = new FormConfiguration();
                a.LayoutCommand = "QuickViewWithMetaDataForm";
                a.Label = LabelConfiguration.TextOnly("Person Quick View");
                a.CssClass = "tw-person-view-quickviewform-wrapper";
                a.DataFields = new List<string>()
                        {
                            "PersonID",
                            "Firstname",
                            "Lastname",
                            "EmailAddress",
                            "DateOfBirth",
                            "Addresses",
                            "PhoneNumbers",
                            "Tags",
                            "EmailAddresses",
                            "RelatedPeople",
                            "DonorProfiles",
                            "Donations",
                            "Guardianship",
                            "Employees",
                            "MetaDataGroupItems",
                            "MetaDataGroupTitle",
                            "ApplicationRoleSummary",
                            "LastEnrollment",
                            "CurrentEnrollmentForDirectory",
                            "LeftStatus",
                            "StudentID",
                            "HideTags",
                            "HideRoles",
                            "PictureData",
                            "IsPortalPersonDisplay",
                            "DoNotSolicit",
                            "HasDeceasedRelative",
                            "HealthInfos",
                            "ShowReadOnlyMetaData"
                        };
                a.ListenForDataChanges = true;
                a.TopToolbar = new List<ToolbarItemConfiguration>()
                {
                    ToolbarItemConfiguration.Action ("Close").WithESC (),
                    ToolbarItemConfiguration.Action ("QuickPrint")
                };
                // The first fieldset renders QuickViewTemplate. The second holds the health info
                // subview and, through its DataAwareness rule, depends on HealthInfos containing
                // at least one item.
                a.Items = new List<LayoutFieldConfiguration>()
                {
                    new FieldSetConfiguration()
                    {
                        Collapsed = false,
                        Collapsible = false,
                        Label = LabelConfiguration.EmptyLabel (),
                        Items = new List <LayoutFieldConfiguration>()
                        {
                            FieldConfiguration.TemplateField("QuickViewTemplate")

                        }
                    },


                     new FieldSetConfiguration()
                         {
                             Collapsed = false,
                             Collapsible = false,
                             CssClass = "tw-quickview-health-infos",
                             Label = LabelConfiguration.EmptyLabel (),
                             DataAwareness = new DataAwareChangeConfiguration()
                             {
                                 Type = DataAwareChangeTypeEnum.HasAnItem,
                                 Value = null,
                                 PropertyName = "HealthInfos"
                             },
                             Items = new List<LayoutFieldConfiguration>()
                             {
                                    SubviewConfiguration.Simple(
                                        "",
                                        typeof(HealthInfoView),
                                        "ForPortalNoSecureWith")
                             }
                         }
                };


                return a;

            }
        }


        /// <summary>
        /// Read-only person summary with a Close button bound to ESC and a QuickPrint button;
        /// because ListenForDataChanges is set, it reacts when data changes.
        /// </summary>
        public LayoutConfiguration QuickViewForm
        {
            get
            {
                var a = new FormConfiguration();
                a.LayoutCommand = "QUICKVIEWFORM";
                a.Label = LabelConfiguration.TextOnly("Person Quick View");
                a.CssClass = "tw-person-view-quickviewform-wrapper";
                a.DataFields = new List<string>()
                        {
                            "PersonID",
                            "Firstname",
                            "Lastname",
                            "EmailAddress",
                            "DateOfBirth",
                            "Addresses",
                            "PhoneNumbers",
                            "Tags",
                            "EmailAddresses",
                            "RelatedPeople",
                            "DonorProfiles",
                            "Donations",
                            "Guardianship",
                            "Employees",
                            "MetaDataGroupItems",
                            "MetaDataGroupTitle",
                            "ApplicationRoleSummary",
                            "LastEnrollment",
                            "CurrentEnrollmentForDirectory",
                            "LeftStatus",
                            "StudentID",
                            "HideTags",
                            "HideRoles",
                            "PictureData",
                            "IsPortalPersonDisplay",
                            "DoNotSolicit",
                            "HasDeceasedRelative",
                            "HealthInfos",
                            "ShowReadOnlyMetaData"
                        };
                a.ListenForDataChanges = true;
                a.TopToolbar = new List<ToolbarItemConfiguration>()
                {
                    ToolbarItemConfiguration.Action ("Close").WithESC (),
                    ToolbarItemConfiguration.Action ("QuickPrint")
                };
                a.Items = new List<LayoutFieldConfiguration>()
                {
                    new FieldSetConfiguration()
                    {
                        Collapsed = false,
                        Collapsible = false,
                        Label = LabelConfiguration.EmptyLabel (),
                        Items = new List <LayoutFieldConfiguration>()
                        {
                            FieldConfiguration.TemplateField("QuickViewTemplate")

                        }
                    },


                     new FieldSetConfiguration()
                         {
                             Collapsed = false,
                             Collapsible = false,
                             CssClass = "tw-quickview-health-infos",
                             Label = LabelConfiguration.EmptyLabel (),
                             DataAwareness = new DataAwareChangeConfiguration()
                             {
                                 Type = DataAwareChangeTypeEnum.HasAnItem,
                                 Value = null,
                                 PropertyName = "HealthInfos"
                             },
                             Items = new List<LayoutFieldConfiguration>()
                             {
                                    SubviewConfiguration.Simple(
                                        "",
                                        typeof(HealthInfoView),
                                        "ForPortal")
                             }
                         }
                };


                return a;

            }
        }


        /// <summary>
        /// Bare variant of the quick view: no label, no toolbar and no health info subview, showing
        /// only the QuickViewTemplate.
        /// </summary>
        public LayoutConfiguration QuickViewNoButtonsForm
        {
            get
            {
                var a = new FormConfiguration();
                a.LayoutCommand = "QUICKVIEWNOBUTTONSFORM";
                a.CssClass = "tw-person-view-quickviewform-wrapper";
                // This list drops MetaDataGroupTitle, IsPortalPersonDisplay, DoNotSolicit,
                // HasDeceasedRelative, HealthInfos and ShowReadOnlyMetaData compared with
                // QuickViewForm, so the template here cannot use those fields.
                a.DataFields = new List<string>()
                        {
                            "PersonID",
                            "Firstname",
                            "Lastname",
                            "EmailAddress",
                            "DateOfBirth",
                            "Addresses",
                            "PhoneNumbers",
                            "Tags",
                            "EmailAddresses",
                            "RelatedPeople",
                            "DonorProfiles",
                            "Donations",
                            "Guardianship",
                            "Employees",
                            "MetaDataGroupItems",

                            "ApplicationRoleSummary",
                            "LastEnrollment",
                            "CurrentEnrollmentForDirectory",
                            "LeftStatus",
                            "StudentID",
                            "HideTags",
                            "HideRoles",
                            "PictureData"
                        };
                a.ListenForDataChanges = true;

                a.Items = new List<LayoutFieldConfiguration>()
                {
                    FieldConfiguration.TemplateField("QuickViewTemplate")

                };


                return a;

            }
        }


        /// <summary>
        /// Confirmation step for deleting a person: it shows a summary of that person and offers
        /// Close or ConfirmDelete, and only PersonID is carried as data for the delete.
        /// </summary>
        public LayoutConfiguration DeleteConfirmForm
        {
            get
            {
                var a = new FormConfiguration();
                a.LayoutCommand = "DELETECONFIRMFORM";
                a.DataFields = new List<string>()
                        {
                            "PersonID"

                        };
                a.CssClass = "tw-person-view-delete-confirm-wrapper";
                a.Label = LabelConfiguration.TextOnly("Confirm Person Delete");
                a.TopToolbar = new List<ToolbarItemConfiguration>()
                {
                    ToolbarItemConfiguration.Action ("Close"),
                    ToolbarItemConfiguration.Action ("ConfirmDelete")
                };

                // The summary is a PersonView subview requested under the name
                // "QUICKVIEWFOREMBED".
                a.Items = new List<LayoutFieldConfiguration>()
                {
                    SubviewConfiguration.Simple(
                        "",
                        typeof(PersonView),
                        "QUICKVIEWFOREMBED")
                };


                return a;

            }

        }


        /// <summary>
        /// Single-entry quick add in a 600 by 400 box, built from QuickAddList with its toolbar
        /// replaced.
        /// </summary>
        public LayoutConfiguration SingleQuickAdd
        {
            get
            {
                // The toolbar is replaced completely rather than added to, leaving only
                // QuickAddSaveForInquiry, bound to ENTER, and Close.
                var a = this.QuickAddList;
                a.Size = SizeConfiguration.Box(600, 400);
                a.TopToolbar = new List<ToolbarItemConfiguration>()
                {
                    ToolbarItemConfiguration.Action("QuickAddSaveForInquiry").WithENTER(),
                    ToolbarItemConfiguration.Action ("Close")
                };
                return a;
            }

        }
        #endregion
    }
}
