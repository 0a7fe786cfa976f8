/*
 * Defines the person screen for a CRUD view base: bound data fields plus a set of named state and
 * action configurations. Each configuration pairs a command name with a layout command, a label, a
 * selection rule and a method that supplies the data. Every getter builds a new configuration
 * object, so the states that start from another one (QuickViewForEmbed from QuickView,
 * QuickViewForEmbedForPortal from QuickViewForEmbed) can override fields without altering the
 * state they copied. QuickViewPublicForPortal takes only the method of QuickViewForEmbedForPortal,
 * so both portal states share one lookup. The impersonate states store a user pair in the HTTP
 * cache under a fresh GUID and return that GUID as SessionID for the view to carry forward.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using System.Data;
using System.Data.Linq;
using System.Web;
using Galsanex.Common.Lib;
using Galsanex.Common.Lib.Application;
using Galsanex.Common.Admin.Views;
using Galsanex.Platform.Application.Data;

namespace Galsanex.Platform.Application.Views
{
   /// <summary>
   /// This is our first view and it displays a person with fields specific to the person. By inheriting from an "enhanced" CRUD view, the view will inherit the CREATE, 
   /// READ, UPDATE and DELETE operations.
   /// </summary>
   public partial class PersonView : CrudViewBaseSimple<Person, Person.Full, Person.App, tw_Person, Guid>
   {
      [DataField]
      public bool ShowReadOnlyMetaData { get; set; }

      [DataField]
      public List<HealthInfo.Full> HealthInfos { get; set; }

      [DataField]
      public string PictureData { get; set; }

      [DataField]
      public HttpPostedFile UploadedPicture { get; set; }

      [DataField]
      public int ParentSystemClassID
      {
         // Has no setter, so it is read-only; each read builds a throwaway Person only to ask it
         // for its system class id.
         get { return new Person().GetSystemClassId(); }
      }

      [DataField]
      public string doEditName
      {
         // Always reports "Off"; the empty setter below discards anything bound back, so posted
         // values never change it.
         get { return "Off"; }
         set { }
      }

      [DataField]
      public bool HideRoles { get; set; }

      [DataField]
      public bool HideTags { get; set; }

      [DataField]
      public bool IsPortalPersonDisplay { get; set; }

      [DataField]
      public Guid? SystemMetaDataGroupID
      {
         // Read from the client setting on every access rather than stored; the empty setter means
         // a posted value is ignored.
         get { return ClientSettingBase<Guid?, Platform.Application.ClientSettings.PersonSystemMetaDataGroupID>.GetValue(); }
         set { }
      }

      [DataField]
      [NiceName("Default Address")]
      [Sortable]
      [Searchable]
      public string DefaultAddressTitle { get; set; }

      [DataField]
      [NiceName("Default Email")]
      [Sortable]
      [Searchable]
      public string DefaultEmailAddressTitle { get; set; }

      [DataField]
      [NiceName("Default Phone")]
      [Sortable]
      [Searchable]
      public string DefaultPhoneNumberTitle { get; set; }

      [DataField]
      [NiceName("Receive Communications")]
      public bool ReceiveCommunication
      {
         // Always true, and the setter discards input, so this field cannot be switched off
         // through binding.
         get { return true; }
         set { }
      }

      [DataField]
      [Sortable]
      [Searchable]
      public string Name { get; set; }

      /// <summary>
      /// Type-ahead picklist that allows adding a new entry; the text shown for the chosen id comes
      /// from the QuickPersonTitle property named here.
      /// </summary>
      [DataField]
      [Required]
      [PicklistField(ListWidth = 600, PicklistName = typeof(Person.PersonPickList), AllowNew = true, DisableFinder = true, Mode = PicklistMode.TypeAhead, JITDisplayPropertyName = "QuickPersonTitle", EmptyText = "Type a name (then select person from list or add new)")]
      public Guid QuickPersonID { get; set; }

      [DataField]
      [Required]
      [PicklistField(ListWidth = 600, PicklistName = typeof(Address.AddressPickList), AllowNew = true, DisableFinder = true, Mode = PicklistMode.TypeAhead, JITDisplayPropertyName = "QuickAddressTitle", EmptyText = "Type an address (then select address from list or add new)")]
      public Guid QuickAddressID { get; set; }

      /// <summary>
      /// Drop-down whose list is driven by the "Gender" property named as its dynamic property;
      /// shown to users as "Relation".
      /// </summary>
      [DataField]
      [Required]
      [PicklistField(PicklistName = typeof(RelativeType.RelativeTypePickList), DynamicPropertyName = "Gender", Mode = PicklistMode.DropDown)]
      [NiceName("Relation")]
      public Guid RelativeTypeID { get; set; }

      [DataField]
      [NiceName("Default Email Address")]
      public string Email { get; set; }

      [DataField]
      [NiceName("Phone Number")]
      public string QuickPhoneNumber { get; set; }

      [DataField]
      [NiceName("Email")]
      public string QuickEmail { get; set; }

      [DataField]
      public string LastEnrollment { get; set; }

      [DataField]
      public string CurrentEnrollmentForDirectory { get; set; }

      [DataField]
      public string LeftStatus { get; set; }

      [DataField]
      public string PersonTypeTitle { get; set; }

      [DataField]
      public List<AddressJoin.Composite> Addresses { get; set; }

      [DataField]
      public List<PhoneNumberJoin.Composite> PhoneNumbers { get; set; }

      [DataField]
      public List<TagJoin.Composite> Tags { get; set; }

      [DataField]
      public List<EmailAddress.Composite> EmailAddresses { get; set; }

      [DataField]
      public List<PersonJoin.Full> RelatedPeople { get; set; }

      [DataField]
      public List<Employee.Full> Employees { get; set; }

      [DataField]
      public List<Guardian.Full> Guardianship { get; set; }

      [DataField]
      public List<DonorProfileJoin.Full> DonorProfiles { get; set; }

      [DataField]
      public List<Donation.Full> Donations { get; set; }

      [DataField]
      public List<MetaDataGroupItem.Full> MetaDataGroupItems { get; set; }

      [DataField]
      public ApplicationRoleType.App.PersonAppRoleSummary ApplicationRoleSummary { get; set; }

      [DataField]
      public string StudentIdentification { get; set; }

      [DataField]
      public Guid StudentID { get; set; }

      [Searchable]
      [DataField]
      public string SearchName { get; set; }

      /// <summary>
      /// Receives the cache key returned by LaunchImpersonate and LaunchImpersonateAutoSelect.
      /// </summary>
      [DataField]
      public Guid? SessionID { get; set; }

      public StateConfiguration QuickViewWithMetaData
      {
         get
         {
            StateConfiguration a = new StateConfiguration();
            a.Command = "QuickViewWithMetaData";
            a.LayoutCommand = "QuickViewWithMetaDataForm";
            a.Label = LabelConfiguration.TextAndIcon("Quick View", "tw-icon-quick-view");
            // Loads the person through Person.App.GetFullWithMetaData by reflection on the method
            // name, so renaming that method breaks this state at run time rather than at compile
            // time.
            a.Method = MethodConfiguration.MethodInvoke(typeof(Person.App), "GetFullWithMetaData");
            a.Launch = LaunchConfiguration.Window;
            a.Selection = SelectionConfiguration.IsRequiredAndAutoSelectFirst();
            return a;
         }
      }

      public ActionConfiguration SaveAndNext
      {
         get
         {
            // Starts from the adjusted Save action so it keeps Save's behaviour, then only
            // replaces the command and label and names PersonID as the property the framework
            // reads on success.
            ActionConfiguration a = base.RunAdjustment(this.Save);
            a.Command = "SAVEANDNEXT";
            a.DataGroupPropertyNameOnSuccess = "PersonID";

            a.Label = LabelConfiguration.TextAndIcon("Save and Next", "tw-icon-saveandnext");

            return a;
         }
      }
      
      public StateConfiguration QuickViewForEmbedForPortal
      {
         get
         {
            // Inherits QuickViewForEmbed's layout, label, selection and operating types; only the
            // command and method are replaced below.
            StateConfiguration a = QuickViewForEmbed;
            a.Command = "QUICKVIEWFOREMBEDFORPORTAL";
            a.Method = MethodConfiguration.LambdaMethod(
               (p) =>
               {
                  // A missing or null PersonID yields null instead of an error, so the state shows
                  // nothing rather than failing.
                  Guid? pid = p.GetValueOr<Guid?>("PersonID", null);
                  if (pid != null)
                  {
                     Person.Full person = Person.App.GetFullForPublic(pid.Value);
                     if (person != null)
                     {
                         // The settings say what to show, so they are negated into hide flags: a
                         // setting of true gives HideTags false.
                         person.HideTags = !ClientSettingBase<bool, Platform.Application.ClientSettings.PortalNiceViewShowTags>.GetValue();
                         person.HideRoles = !ClientSettingBase<bool, Platform.Application.ClientSettings.PortalNiceViewShowRoles>.GetValue();

                         person.IsPortalPersonDisplay = true;
                     }

                     // Returned even when GetFullForPublic gave null; the flags are only set on a
                     // person that was found.
                     return person;
                  }
                  else
                     return null;
               }
            );
            
            return a;
         }
      }

      public StateConfiguration AttachMetaDataGroup
      {
         get 
         {
            StateConfiguration a = new StateConfiguration();
            a.Command = "ATTACHMETADATAGROUP";
            a.LayoutCommand = "ATTACHMETADATAGROUPFORM";
            a.Label = LabelConfiguration.TextAndIcon("Attach Custom Form", "tw-icon-attach");
            // Allows several selected rows, unlike the single-selection quick views.
            a.Selection = SelectionConfiguration.RequiredAndEnableOnWithMulti();
            a.Method = MethodConfiguration.LambdaMethod(
               (p) =>
               {
                  // Every invocation writes a new GUID into the incoming parameters, so each
                  // attach gets a distinct MetaDataGroupID; the parameters themselves are returned
                  // as the single row.
                  p["MetaDataGroupID"] = Guid.NewGuid();
                  return new List<object>() { p };
               }
            );
            return a;
         }
      }

      public StateConfiguration QuickViewForEmbed
      {
         get
         {
            // Copies the QuickView configuration, then swaps command, layout, operating types and
            // method so the embedded form loads through Person.App.GetFull instead.
            StateConfiguration a = QuickView;
            a.Command = "QUICKVIEWFOREMBED";
            a.LayoutCommand = "QUICKVIEWFOREMBEDFORM";
            // Lists every type this embedded view touches: the person plus its address, email,
            // phone, metadata value, guardian, relation, donor profile and donation records.
            a.OperatingOnTypes = new List<Type>() { typeof(Person), typeof(AddressJoin), typeof(Address), typeof(EmailAddress), typeof(PhoneNumberJoin), typeof(PhoneNumber), typeof(MetaDataValue), typeof(Guardian), typeof(PersonJoin), typeof(DonorProfile), typeof(Donation) };
            a.Method = MethodConfiguration.LambdaMethod(
               (p) =>
               {
                  // As in the portal variant, no PersonID means a null result rather than an
                  // exception.
                  Guid? pid = p.GetValueOr<Guid?>("PersonID", null);
                  if (pid != null)
                     return Person.App.GetFull(pid.Value, false);
                  else
                     return null;
               }
            );
            
            return a;
         }
      }

      public StateConfiguration QuickView
      {
         get
         {
            StateConfiguration a = new StateConfiguration();
            a.Command = "QUICKVIEW";
            a.LayoutCommand = "QUICKVIEWFORM";
            a.Label = LabelConfiguration.TextAndIcon("Quick View", "tw-icon-quick-view");
            a.Method = MethodConfiguration.MethodInvoke(typeof(Person.App), "GetFullForAdminQuickView");
            a.Launch = LaunchConfiguration.Window;
            a.Selection = SelectionConfiguration.IsRequiredAndAutoSelectFirst();
            return a;
         }
      }

      public StateConfiguration QuickViewForGrid
      {
         get
         {
            StateConfiguration a = new StateConfiguration();
            a.Command = "QUICKVIEWFORGRID";
            a.LayoutCommand = "QUICKVIEWFORM";
            a.Method = MethodConfiguration.MethodInvoke(typeof(Person.App), "GetFullForAdminQuickView");
            // Requires a selection but does not auto-select the first row, and sets no Launch,
            // unlike QuickView.
            a.Selection = SelectionConfiguration.RequiredAndEnableOn();
            // The label is raw HTML for an image, so this state appears as an icon rather than
            // text in the grid.
            a.Label = LabelConfiguration.TextOnly("<img title=\"QuickView\" src=\"https://assets.example/Assets/Images/quickview.png\" style=\"width:16px\" />");
            return a;
         }
      }

      public StateConfiguration QuickViewPublic
      {
         get
         {
            StateConfiguration a = new StateConfiguration();
            a.Command = "QUICKVIEWPUBLIC";
            a.LayoutCommand = "QUICKVIEWFORM";
            a.Label = LabelConfiguration.TextAndIcon("Quick View", "tw-icon-quick-view");
            // Same shape as QuickView but loads through GetFullForPublic.
            a.Method = MethodConfiguration.MethodInvoke(typeof(Person.App), "GetFullForPublic");
            a.Launch = LaunchConfiguration.Window;
            a.Selection = SelectionConfiguration.IsRequiredAndAutoSelectFirst();
            return a;
         }
      }

      public StateConfiguration QuickViewPublicForPortal
      {
         get
         {
            StateConfiguration a = new StateConfiguration();
            a.Command = "QUICKVIEWPUBLICFORPORTAL";
            a.LayoutCommand = "QUICKVIEWFORM";
            a.Label = LabelConfiguration.TextAndIcon("Quick View", "tw-icon-quick-view");
            // Reading this property builds QuickViewForEmbedForPortal, which in turn builds
            // QuickViewForEmbed and QuickView, only to take its method; both portal states
            // therefore apply the same tag and role hiding.
            a.Method = QuickViewForEmbedForPortal.Method;
            a.Launch = LaunchConfiguration.Window;
            a.Selection = SelectionConfiguration.IsRequiredAndAutoSelectFirst();
            return a;
         }
      }

      public StateConfiguration QuickViewLaunch
      {
         get
         {
            StateConfiguration a = new StateConfiguration();
            a.Command = "QUICKVIEWLAUNCH";
            a.LayoutCommand = "QUICKVIEWFORM";
            
            a.Label = LabelConfiguration.TextAndIcon("Quick View", "tw-icon-quick-view");
            a.Method = MethodConfiguration.MethodInvoke(typeof(Person.App), "GetFullForAdminQuickView");
            a.Launch = LaunchConfiguration.Window;
            // Requires a selection without auto-selecting the first row, which is the difference
            // from QuickView.
            a.Selection = SelectionConfiguration.RequiredAndEnableOn();
            return a;
         }
      }

      public StateConfiguration QuickAdd
      {
         get
         {
            StateConfiguration a = new StateConfiguration();
            a.Command = "QUICKADD";
            a.LayoutCommand = "QUICKADDLIST";
            a.Label = LabelConfiguration.TextOnly("Add Related People");
            a.Method = MethodConfiguration.LambdaMethod(
                (p) => { return PersonJoin.App.GetNewMotherAndFather(); }
            );
            return a;
         }
      }

      public StateConfiguration QuickAddOnDemand
      {
         get
         {
            StateConfiguration a = new StateConfiguration();
            a.Command = "QUICKADDONDEMAND";
            a.LayoutCommand = "QUICKADDONDEMANDFORM";
            a.Method = MethodConfiguration.LambdaMethod(
                (p) => 
                {
                   // Only the exact string "On" creates a blank person; "on", an empty string or a
                   // missing key all return null.
                   string Add = p.GetValueOr<string>("AddOne", null);
                   if (Add == "On")
                   {
                      Person person = Person.App.New();
                      QuickPerson qp = new QuickPerson();
                      // Builds the QuickPerson from the freshly created Person through
                      // CopyProperties, so the form gets a QuickPerson rather than the Person
                      // itself.
                      qp.CopyProperties(person);
                      return qp;
                   }
                   else
                      return null;
                }
            );
            return a;
         }
      }

      /// <summary>
      /// Rule:
      /// - Do not 'Set' properties that are already provided through ParameterDictionary because in might cause incorrect binding
      /// </summary>
      public StateConfiguration DeleteConfirm
      {
         get
         {
            StateConfiguration a = new StateConfiguration();
            a.Command = "DELETECONFIRM";
            a.LayoutCommand = "DELETECONFIRMFORM";
            a.Label = LabelConfiguration.TextAndIcon("Delete", "tw-icon-delete");
            a.Selection = SelectionConfiguration.RequiredAndEnableOn();
            a.Launch = LaunchConfiguration.Window;
            a.Method = MethodConfiguration.LambdaMethod(
                (p) =>
                {
                    // A missing PersonID stops the confirmation with an exception instead of
                    // opening an empty form.
                    Guid? PersonID = p.GetValueOr<Guid?>("PersonID", null);
                    if (PersonID == null)
                    {
                        throw new Exception("Please provide a PersonID to DeleteConfirm!");
                    }

                    // Returns a single anonymous row holding only PersonID, which is all the
                    // confirm form binds to.
                    return new List<object>() { new { PersonID = PersonID } };
                }
            );
            return a;
         }
      }

      public StateConfiguration LaunchImpersonate
      {
         get
         {
            StateConfiguration a = new StateConfiguration();
            a.Command = "LAUNCHIMPERSONATE";
            a.LayoutCommand = "LAUNCHIMPERSONATEFORM";
            a.Label = LabelConfiguration.TextAndIcon("Impersonate", "tw-icon-impersonate");
            a.Selection = SelectionConfiguration.RequiredAndEnableOn();
            a.Method = MethodConfiguration.LambdaMethod(
               (p) =>
               {
                  // get the userID of the current user doing the impersonating
                  Guid? impersonatingBy = PermissionHelper.CurrentUserID;
                  // Impersonation needs the current user's id as the second half of the cached
                  // pair, so an anonymous caller is rejected.
                  if (impersonatingBy == null)
                     throw new Exception("You must be logged-in to use this function!");

                  // A null PersonID is passed straight to the lookup; a null result is folded into
                  // Guid.Empty, so a person without an account and an unresolved id both reach the
                  // same error.
                  Guid impersonatingUserID = Person.App.GetMostRecentUserIDByPersonID(p.GetValueOr<Guid?>("PersonID", null)) ?? Guid.Empty;
                  if (impersonatingUserID == Guid.Empty)
                     throw new Exception("Sorry, the person you selected does not have a user account so you cannot impersonate them!");

                  // stuff it in cache
                  Guid key = Guid.NewGuid();
                  // Cached value is the target user id and the acting user id joined by "||"; for
                  // target X and acting user Y the value is "X||Y".
                  string o = string.Format("{0}||{1}", impersonatingUserID, impersonatingBy);
                  // Absolute expiry one day ahead with no sliding window and no dependency; the
                  // key is a new GUID, so Cache.Add does not meet an existing entry.
                  HttpContext.Current.Cache.Add(key.ToString(), o, null, DateTime.Now.AddDays(1), TimeSpan.Zero, System.Web.Caching.CacheItemPriority.Normal, null);

                  // tell the view to fly
                  return new List<object>() { new { SessionID = key } };
                });
            return a;
         }
      }

      public StateConfiguration LaunchImpersonateAutoSelect
      {
         get
         {
            StateConfiguration a = new StateConfiguration();
            a.Command = "LAUNCHIMPERSONATEAUTOSELECT";
            a.LayoutCommand = "LAUNCHIMPERSONATEFORM";
            a.Label = LabelConfiguration.TextAndIcon("Impersonate", "tw-icon-impersonate");
            // Same lookup and caching as LaunchImpersonate; only the command and this
            // auto-select-first selection rule differ.
            a.Selection = SelectionConfiguration.IsRequiredAndAutoSelectFirst();
            a.Method = MethodConfiguration.LambdaMethod(
               (p) =>
               {
                  // get the userID of the current user doing the impersonating
                  Guid? impersonatingBy = PermissionHelper.CurrentUserID;
                  if (impersonatingBy == null)
                     throw new Exception("You must be logged-in to use this function!");

                  Guid impersonatingUserID = Person.App.GetMostRecentUserIDByPersonID(p.GetValueOr<Guid?>("PersonID", null)) ?? Guid.Empty;
                  if (impersonatingUserID == Guid.Empty)
                     throw new Exception("Sorry, the person you selected does not have a user account so you cannot impersonate them!");

                  // stuff it in cache
                  Guid key = Guid.NewGuid();
                  string o = string.Format("{0}||{1}", impersonatingUserID, impersonatingBy);
                  HttpContext.Current.Cache.Add(key.ToString(), o, null, DateTime.Now.AddDays(1), TimeSpan.Zero, System.Web.Caching.CacheItemPriority.Normal, null);

                  // tell the view to fly
                  return new List<object>() { new { SessionID = key } };
               });
            return a;
         }
      }

      public ActionConfiguration QuickPrint
      {
          get 
          {
              ActionConfiguration a = new ActionConfiguration();
              a.Command = "QUICKPRINT";
              // Has no method; the QuickPrint flag alone marks this action as a print of the
              // current view.
              a.QuickPrint = true;
              a.Label = LabelConfiguration.TextAndIcon("Print", "tw-icon-print");
              return a; 
          }
      }

      public ActionConfiguration RemovePicture
      {
          get 
          {
              ActionConfiguration a = new ActionConfiguration();
              a.Command = "REMOVEPICTURE";
              // Calls Picture.App.RemovePicturesFor by name; CausesDataChange and the Picture
              // operating type mark the picture data as changed after it runs.
              a.Method = MethodConfiguration.MethodInvoke(typeof(Picture.App), "RemovePicturesFor");
              a.Selection = SelectionConfiguration.IsRequiredAndAutoSelectFirst();
              a.Label = LabelConfiguration.TextAndIcon("Remove Picture", "tw-icon-remove");
              a.CausesDataChange = true;
              a.OperatingOnTypes = new List<Type>() { typeof(Picture) };
              return a; 
          }
      }

      public override ActionConfiguration Delete
      {
          get
          {
              // Keeps everything from the base Delete and only changes the selection rule to
              // require a selected row.
              ActionConfiguration a = base.Delete;
              a.Selection = SelectionConfiguration.RequiredAndEnableOn();
              return a;
          }
      }
   }
}
