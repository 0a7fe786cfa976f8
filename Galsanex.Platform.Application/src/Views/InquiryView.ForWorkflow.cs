/*
 * Configures the admin screens for inquiries. A nested data class computes email-related fields
 * from the "CommunicationPersons" and "InquiryID" values of its transform object. The outer
 * partial class derives workflow and super-term variants of the standard grid, new, edit and
 * delete configurations. Each variant passes its base configuration through RunAdjustment and then
 * changes a copy through Derive: it sets command and layout names, drops the parent field, and
 * renames toolbar and context-menu entries. The grid columns, form fields and data-field lists
 * near the end are the baseline those variants start from.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using Galsanex.Common.Admin.Views;
using Galsanex.Platform.Application.Data;
using Galsanex.Common.Lib;
using Galsanex.Common.Lib.Linq;
using TW = Galsanex.Common.Admin.Views;

namespace Galsanex.Platform.Application.Views {
  public partial class InquiryView : CrudViewBaseSimple<Inquiry, Inquiry.Full, Inquiry.App, tw_Inquiry, Guid> {

    public partial class NiceView : NiceCrudViewBase<Inquiry, Inquiry.Full, Inquiry.App, tw_Inquiry, Guid, NiceView> {
      [DataField]
      public bool CanSendEmail {
        get {
          var peeps = GetFromTransformObject<List<Person.Full>>("CommunicationPersons");
          if (peeps != null) {
            foreach (var p in peeps) if (!String.IsNullOrEmpty(p.Email)) return true;
          }
          return false;
        }
      }

      /// <summary>
      /// Opens InquirySendEmailView in a window with the MAIN command, needs a selected row and
      /// picks the first one automatically, and lists MetaDataGroupID as a parameter to ignore.
      /// </summary>
      public ViewLinkConfiguration EditInquirySendEmailView => new ViewLinkConfiguration {
        Command = "MAIN",
        ViewName = typeof(InquirySendEmailView),
        Label = LabelConfiguration.TextAndIcon("Send Email", "tw-icon-sendnewemail"),
        Launch = LaunchConfiguration.Window,
        IgnoreParameters = new List<string>() { "MetaDataGroupID" },
        Selection = SelectionConfiguration.IsRequiredAndAutoSelectFirst(),
      };

      /// <summary>
      /// Builds one InquiryEmailTo for each communication person with a non-empty email and skips
      /// the rest. It returns null when the persons list is absent, but an empty list when persons
      /// exist and none have an email.
      /// </summary>
      [DataField]
      public List<InquiryEmailTo> EmailTargetList {
        get {
          // The inquiry's ID becomes ParentID on every target, so each recipient is tied to the
          // inquiry; the person's own ID travels separately in Informational.
          var inquiryID = GetFromTransformObject<Guid>("InquiryID");
          var peeps = GetFromTransformObject<List<Person.Full>>("CommunicationPersons");
          if (peeps != null) {
            var list = new List<InquiryEmailTo>();
            foreach (var p in peeps) if (!String.IsNullOrEmpty(p.Email)) {
                // String.Format turns a null name part into an empty string, so Firstname "Ann"
                // with a null Lastname gives "Ann " with a trailing space.
                string name = String.Format("{0} {1}", p.Firstname, p.Lastname);
                // The dictionary keys come from nameof on InquiryEmailTo's ParentID and
                // ParentSystemClassID, so renaming those properties renames the keys as well.
                ParameterDictionary ids = new ParameterDictionary();
                ids[nameof(InquiryEmailTo.ParentID)] = p.PersonID;
                ids[nameof(InquiryEmailTo.ParentSystemClassID)] = p.GetSystemClassId();
                list.Add(new InquiryEmailTo {
                  EmailAddress = p.Email,
                  ParentID = inquiryID,
                  Name = name,
                  Informational = new List<ParameterDictionary> { ids },
                });
              }
            return list;
          }
          return null;
        }
        // Assigned values are discarded; every read rebuilds the list from the transform object.
        set { }
      }

      /// <summary>
      /// Opens InquiryView with the QUICKVIEW command on the selected row, picking the first row
      /// automatically.
      /// </summary>
      public ViewLinkConfiguration QuickView => new ViewLinkConfiguration {
          ViewName = typeof(InquiryView),
          Command = "QUICKVIEW",
          Selection = SelectionConfiguration.IsRequiredAndAutoSelectFirst(),
          Label = LabelConfiguration.TextAndIcon("Quick View", "tw-icon-quick-view"),
        };

    }

    /// <summary>
    /// Builds on the adjusted NewForm and removes the SuperTermID field. It inserts the template
    /// field named "NewForSuperTermTemplate" at the top and wraps the InquiryID field in a labelled
    /// anchor field set.
    /// </summary>
    public virtual LayoutConfiguration NewForSuperTermForm => RunAdjustment(NewForm).Derive(x => {
      x.LayoutCommand = "NEWFORSUPERTERMFORM";
      x.Items.RemoveBy("SuperTermID");
      x.Label.Text = "Add Inquiry to Super Term";
      x.Items.InsertAt(0, FieldConfiguration.TemplateField("NewForSuperTermTemplate"));
      // The lambda parameter x here shadows the outer layout x and refers to each item being
      // tested.
      x.Items.ReplaceBy(x => x.PropertyName == nameof(Inquiry.InquiryID), new FieldSetConfiguration() {
        Label = LabelConfiguration.TextOnly("Find an existing Inquiry or create a new one..."),
        Layout = FieldSetLayout.Anchor,
        Items = new List<LayoutFieldConfiguration>() {
          FieldConfiguration.Auto(nameof(Inquiry.InquiryID)).WithSize(SizeConfiguration.Anchor95),
        },
      });
      // Renames the SaveNewAndContinue button to SaveNewAndNew and binds Enter to it. Focus is
      // computed last so that it reflects the items after the insert and the replace.
      x.TopToolbar.ChangePropertyName("SaveNewAndContinue", "SaveNewAndNew");
      x.TopToolbar.SetEnter("SaveNewAndNew");
      x.FocusPropertyName = FirstFocusableField(x.Items);
    });

		/// <summary>
		/// An edit state with an icon-only label that is paired with the EDITFORSUPERTERMFORM
		/// layout below.
		/// </summary>
		public virtual StateConfiguration EditForSuperTerm => RunAdjustment(Edit).Derive(x => {
      x.Command = "EDITFORSUPERTERM";
      x.LayoutCommand = "EDITFORSUPERTERMFORM";
      x.Label = LabelConfiguration.TextAndIcon(null, "tw-icon-edit");
    });

    /// <summary>
    /// Focus is marked on the item list through MarkFirstFocusField instead of being set in
    /// FocusPropertyName.
    /// </summary>
    public virtual LayoutConfiguration EditForSuperTermForm => RunAdjustment(EditForm).Derive(x => {
      x.LayoutCommand = "EDITFORSUPERTERMFORM";
      x.Items.RemoveBy("SuperTermID");
      MarkFirstFocusField(x.Items);
    });

    /// <summary>
    /// The same delete action under the DELETEFORSUPERTERM command, labelled "Remove".
    /// </summary>
    public virtual ActionConfiguration DeleteForSuperTerm => RunAdjustment(Delete).Derive(x => {
      x.Command = "DELETEFORSUPERTERM";
      x.Label.Text = "Remove";
    });

    /// <summary>
    /// The grid state loads rows through Inquiry.App.GetByParentWorkflowID and matches the
    /// ParentWorkflowID property.
    /// </summary>
    public virtual StateConfiguration ForWorkflow => RunAdjustment(Grid).Derive(x => {
		  x.Command = "FORWORKFLOW";
      x.LayoutCommand = "FORWORKFLOWFORM";
      x.Method = MethodConfiguration.MethodInvoke(typeof(Inquiry.App), "GetByParentWorkflowID");
      x.OperatingOnTypeMatchPropertyName = "ParentWorkflowID";
	  });

    /// <summary>
    /// Changes every grid item in the layout. It removes the ParentWorkflowTitle column, points
    /// Delete and double-click at the workflow variants, and adds a workflow edit entry to the
    /// context menu.
    /// </summary>
    public virtual LayoutConfiguration ForWorkflowForm => RunAdjustment(GridForm).Derive(x => {
	    x.LayoutCommand = "FORWORKFLOWFORM";
      x.Items.ChangeBy(a => a is GridConfiguration, a => { var y = a as GridConfiguration;
        y.ColumnSetup.RemoveBy(nameof(Inquiry.Full.ParentWorkflowTitle));
        y.ContextMenu.ChangeBy(x => x.PropertyName == nameof(Delete), x => { x.PropertyName = "DeleteForWorkflow"; x.Title = "Remove"; return x; });
        y.DoubleClickPropertyName= nameof(EditForWorkflow);
        // The insert must find the Edit entry before it is retitled. The retitle that follows only
        // changes Title, and the new entry's PropertyName is EditForWorkflow, so the next ChangeBy
        // does not touch it.
        y.ContextMenu.InsertAfter(x => x.PropertyName == nameof(Edit), new ContextMenuConfiguration { PropertyName = nameof(EditForWorkflow), Title = "Edit " });
        y.ContextMenu.ChangeBy(x => x.PropertyName == nameof(Edit), x => { x.Title = "Edit Relationship to "; return x; });
	      return y;
	    });
      x.TopToolbar.ChangePropertyName("New", nameof(NewForWorkflow));
      // The default sort is applied only when the base layout has none, so an existing InitialSort
      // is kept.
      if (x.InitialSort == null) AdjustGridSort(x);
      x.TopToolbar.ChangePropertyName("Delete", nameof(DeleteForWorkflow));
      x.Label = LabelConfiguration.TextOnly("Inquiries");
      // Uses a null-conditional call because the bottom toolbar may be absent.
      x.BottomToolbar?.RemoveBy("Tree");
      x.FocusPropertyName = FirstFocusableField(x.Items);
    });

    /// <summary>
    /// The markup reads Title from the __view object in the header, which yields for example "Add
    /// Inquiry to Workflow &lt;b&gt;Spring Intake&lt;/b&gt;".
    /// </summary>
    [TemplateField]
    public string NewForWorkflowTemplate => "<div class='tw-info-header'>Add Inquiry to Workflow <b>{{#with __view}}{{Title}}{{/with}}</b></div>";
    /// <summary>
    /// A new-record state with an icon-only label that is paired with the NEWFORWORKFLOWFORM
    /// layout.
    /// </summary>
    public virtual StateConfiguration NewForWorkflow => RunAdjustment(New).Derive(x => {
      x.Command = "NEWFORWORKFLOW";
      x.LayoutCommand = "NEWFORWORKFLOWFORM";
      x.Label = LabelConfiguration.TextAndIcon(null, "tw-icon-addnew");
    });

    /// <summary>
    /// Follows NewForSuperTermForm step for step, but removes ParentWorkflowID and inserts
    /// NewForWorkflowTemplate at the top.
    /// </summary>
    public virtual LayoutConfiguration NewForWorkflowForm => RunAdjustment(NewForm).Derive(x => {
      x.LayoutCommand = "NEWFORWORKFLOWFORM";
      x.Items.RemoveBy("ParentWorkflowID");
      x.Label.Text = "Add Inquiry to Workflow";
      x.Items.InsertAt(0, FieldConfiguration.TemplateField(nameof(NewForWorkflowTemplate)));
      x.Items.ReplaceBy(x => x.PropertyName == nameof(Inquiry.InquiryID), new FieldSetConfiguration() {
        Label = LabelConfiguration.TextOnly("Find an existing Inquiry or create a new one..."),
        Layout = FieldSetLayout.Anchor,
        Items = new List<LayoutFieldConfiguration>() {
          FieldConfiguration.Auto(nameof(Inquiry.InquiryID)).WithSize(SizeConfiguration.Anchor95),
        },
      });
      x.TopToolbar.ChangePropertyName("SaveNewAndContinue", "SaveNewAndNew");
      x.TopToolbar.SetEnter("SaveNewAndNew");
      x.FocusPropertyName = FirstFocusableField(x.Items);
    });
		/// <summary>
		/// An edit state paired with the EDITFORWORKFLOWFORM layout, which ForWorkflowForm wires to
		/// double-click and the context menu.
		/// </summary>
		public virtual StateConfiguration EditForWorkflow => RunAdjustment(Edit).Derive(x => {
      x.Command = "EDITFORWORKFLOW";
      x.LayoutCommand = "EDITFORWORKFLOWFORM";
      x.Label = LabelConfiguration.TextAndIcon(null, "tw-icon-edit");
    });

    /// <summary>
    /// Removes ParentWorkflowID and marks focus on the first remaining field.
    /// </summary>
    public virtual LayoutConfiguration EditForWorkflowForm => RunAdjustment(EditForm).Derive(x => {
      x.LayoutCommand = "EDITFORWORKFLOWFORM";
      x.Items.RemoveBy("ParentWorkflowID");
      MarkFirstFocusField(x.Items);
    });

    /// <summary>
    /// The ForWorkflowForm toolbar and context menu call this action, labelled "Remove".
    /// </summary>
    public virtual ActionConfiguration DeleteForWorkflow => RunAdjustment(Delete).Derive(x => {
      x.Command = "DELETEFORWORKFLOW";
      x.Label.Text = "Remove";
    });

    /// <summary>
    /// Each ID column has width 0 and sits beside its title column at width 120, for example
    /// MetaDataGroupTitle next to MetaDataGroupID.
    /// </summary>
    public override List<GridColumnConfiguration> GridColumns => new FastColumnList {
        { nameof(Galsanex.Platform.Application.Inquiry.InquiryID), 0 },
        { nameof(Galsanex.Platform.Application.Inquiry.Full.MetaDataGroupTitle), 120 },
        { nameof(Galsanex.Platform.Application.Inquiry.MetaDataGroupID), 0 },
        { nameof(Galsanex.Platform.Application.Inquiry.InquiryType), 120 },
        { nameof(Galsanex.Platform.Application.Inquiry.InquiryMethod), 120 },
        { nameof(Galsanex.Platform.Application.Inquiry.InquiryStatus), 120 },
        { nameof(Galsanex.Platform.Application.Inquiry.Firstname), 120 },
        { nameof(Galsanex.Platform.Application.Inquiry.Lastname), 120 },
        { nameof(Galsanex.Platform.Application.Inquiry.Gender), 120 },
        { nameof(Galsanex.Platform.Application.Inquiry.Full.InquiryForTitle), 120 },
        { nameof(Galsanex.Platform.Application.Inquiry.InquiryFor), 0 },
        { nameof(Galsanex.Platform.Application.Inquiry.DateOfInquiry), 120 },
        { nameof(Galsanex.Platform.Application.Inquiry.Full.ParentWorkflowTitle), 120 },
        { nameof(Galsanex.Platform.Application.Inquiry.ParentWorkflowID), 0 },
        { nameof(Galsanex.Platform.Application.Inquiry.Full.HeardAboutTitle), 120 },
        { nameof(Galsanex.Platform.Application.Inquiry.HeardAboutID), 0 },
        { nameof(Galsanex.Platform.Application.Inquiry.HeardAboutOther), 120 },
        { nameof(Galsanex.Platform.Application.Inquiry.HeardAboutDate), 120 },
        { nameof(Galsanex.Platform.Application.Inquiry.DateOfBirth), 120 },
        { nameof(Galsanex.Platform.Application.Inquiry.Full.StudentTitle), 120 },
        { nameof(Galsanex.Platform.Application.Inquiry.StudentID), 0 },
        { nameof(Galsanex.Platform.Application.Inquiry.Full.UseExistingAdmissionTitle), 120 },
        { nameof(Galsanex.Platform.Application.Inquiry.UseExistingAdmissionID), 0 },
      };

    public override string GridLabelText => "Inquiries";
    /// <summary>
    /// Sorts ascending by MetaDataGroupTitle; ForWorkflowForm relies on this default only when its
    /// base layout has no sort.
    /// </summary>
    public override SortBy GridInitialSort => new SortBy() { PropertyName = nameof(Galsanex.Platform.Application.Inquiry.Full.MetaDataGroupTitle), Direction = SortDirection.Ascending };

    /// <summary>
    /// Each read returns a new list that holds only InquiryJoin.
    /// </summary>
    public override List<Type> AdditionalSaveOperatingOnTypes
    {
      get
      {
        var list = new List<Type>();
        list.Add(typeof(InquiryJoin));
        return list;
      }
    }

    public override string EditFormTitle => "Edit Inquiry";
    /// <summary>
    /// Starts from OverrideNewFormItems when it is set, otherwise from
    /// AdjustNewFormItems(NewFormFields), then appends a tab of subviews 400 units high. Tasks,
    /// Tags and Documents get the four names ending in ParentSystemClassID through WithMap; the
    /// join and admission subviews use FORINQUIRY with no map.
    /// </summary>
    public override List<LayoutFieldConfiguration> EditFormFields => (OverrideNewFormItems ?? AdjustNewFormItems(NewFormFields)).Derive(x => {
      x.Add(new TabConfiguration {
        Size = SizeConfiguration.Anchor95AndHeight(400),
        Items = new List<LayoutFieldConfiguration>() {
          SubviewConfiguration.SimpleAsFit("Using this Inquiry", typeof(InquiryJoinView), "FORINQUIRY"),
          SubviewConfiguration.SimpleAsFit("Tasks", typeof(TaskView), "FORPARENT").WithMap(new string[] { "InquiryID", "ParentID", "SystemClassID", "ParentSystemClassID" }),
          SubviewConfiguration.SimpleAsFit("Tags", typeof(TagJoinView), "FORPARENT").WithMap(new string[] { "InquiryID", "ParentID", "SystemClassID", "ParentSystemClassID" }),
          SubviewConfiguration.SimpleAsFit("Documents", typeof(DocumentJoinView), "FORPARENT").WithMap(new string[] { "InquiryID", "ParentID", "SystemClassID", "ParentSystemClassID" }),
          SubviewConfiguration.SimpleAsFit("Admissions", typeof(AdmissionView), "FORINQUIRY"),
          GetModifiableTab("InquiryID")
        }
      });
    });
    /// <summary>
    /// Adds each audit or title field only if it is missing, so the list has no duplicates. With
    /// the three names defined below, the result has 3 + 12 = 15 entries.
    /// </summary>
    public override string[] EditFormAdditionalDataFields {
      get {
        List<string> l = NewFormAdditionalDataFields.ToList();
        if (!l.Contains(nameof(InquiryView.NiceView.Created))) l.Add(nameof(InquiryView.NiceView.Created));
        if (!l.Contains(nameof(InquiryView.NiceView.CreatedBy))) l.Add(nameof(InquiryView.NiceView.CreatedBy));
        if (!l.Contains(nameof(InquiryView.NiceView.Modified))) l.Add(nameof(InquiryView.NiceView.Modified));
        if (!l.Contains(nameof(InquiryView.NiceView.ModifiedBy))) l.Add(nameof(InquiryView.NiceView.ModifiedBy));
        if (!l.Contains(nameof(InquiryView.NiceView.MetaDataGroupTitle))) l.Add(nameof(InquiryView.NiceView.MetaDataGroupTitle));
        if (!l.Contains(nameof(InquiryView.NiceView.InquiryForTitle))) l.Add(nameof(InquiryView.NiceView.InquiryForTitle));
        if (!l.Contains(nameof(InquiryView.NiceView.ParentWorkflowTitle))) l.Add(nameof(InquiryView.NiceView.ParentWorkflowTitle));
        if (!l.Contains(nameof(InquiryView.NiceView.HeardAboutTitle))) l.Add(nameof(InquiryView.NiceView.HeardAboutTitle));
        if (!l.Contains(nameof(InquiryView.NiceView.ClassOfTitle))) l.Add(nameof(InquiryView.NiceView.ClassOfTitle));
        if (!l.Contains(nameof(InquiryView.NiceView.StudentTitle))) l.Add(nameof(InquiryView.NiceView.StudentTitle));
        if (!l.Contains(nameof(InquiryView.NiceView.UseExistingAdmissionTitle))) l.Add(nameof(InquiryView.NiceView.UseExistingAdmissionTitle));
        if (!l.Contains(nameof(InquiryView.NiceView.SuperTermTitle))) l.Add(nameof(InquiryView.NiceView.SuperTermTitle));
        return l.ToArray();
      }
    }
    public override string NewFormTitle => "Add Inquiry";
    /// <summary>
    /// The list order is the form order. ParentWorkflowID and SuperTermID appear here, and the
    /// workflow and super-term forms remove them.
    /// </summary>
    public override List<LayoutFieldConfiguration> NewFormFields => new List<LayoutFieldConfiguration>() {
      FieldConfiguration.Auto(nameof(InquiryView.NiceView.MetaDataGroupID)),
      FieldConfiguration.Auto(nameof(InquiryView.NiceView.DateOfInquiry)),
      FieldConfiguration.Auto(nameof(InquiryView.NiceView.InquiryType)),
      FieldConfiguration.Auto(nameof(InquiryView.NiceView.InquiryFor)),
      FieldConfiguration.Auto(nameof(InquiryView.NiceView.InquiryMethod)),
      FieldConfiguration.Auto(nameof(InquiryView.NiceView.InquiryStatus)),
      FieldConfiguration.Auto(nameof(InquiryView.NiceView.Firstname)),
      FieldConfiguration.Auto(nameof(InquiryView.NiceView.Lastname)),
      FieldConfiguration.Auto(nameof(InquiryView.NiceView.Gender)),
      FieldConfiguration.Auto(nameof(InquiryView.NiceView.ParentWorkflowID)),
      FieldConfiguration.Auto(nameof(InquiryView.NiceView.HeardAboutID)),
      FieldConfiguration.Auto(nameof(InquiryView.NiceView.HeardAboutOther)),
      FieldConfiguration.Auto(nameof(InquiryView.NiceView.HeardAboutDate)),
      FieldConfiguration.Auto(nameof(InquiryView.NiceView.ClassOfID)),
      FieldConfiguration.Auto(nameof(InquiryView.NiceView.StudentID)),
      FieldConfiguration.Auto(nameof(InquiryView.NiceView.UseExistingAdmissionID)),
      FieldConfiguration.Auto(nameof(InquiryView.NiceView.SuperTermID)),
      FieldConfiguration.Auto(nameof(InquiryView.NiceView.DateOfBirth)),
      FieldConfiguration.Auto(nameof(InquiryView.NiceView.TrackingData)),
    };

    /// <summary>
    /// EditFormAdditionalDataFields takes this list as its base, so any name added here also
    /// reaches the edit form.
    /// </summary>
    public override string[] NewFormAdditionalDataFields => new string[] { nameof(InquiryView.NiceView.InquiryID), "ParentView", nameof(InquiryView.NiceView.SystemClassID) };
  }
}
