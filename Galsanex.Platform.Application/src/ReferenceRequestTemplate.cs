/*
 * Defines the stored record for a reference request template: its title, its instructions, which
 * ways of submitting a reference are offered, an active flag, an optional custom-field group, and
 * created and modified stamps, mapped onto the tw_ReferenceRequestTemplate row type. Property
 * attributes declare defaults, required fields, lengths and display text. The nested App class
 * runs queries and creates records through the generic CRUD base. CascadingDelete is consulted
 * before a delete, and Full adds the joined group title. The picklist builds its items from
 * App.Search, sorted by title.
 */
using Galsanex.Common.Lib;
using Galsanex.Common.Lib.Application;
using Galsanex.Common.Lib.Linq;
using Galsanex.Common.Lib.Validation;
using Galsanex.Common.Admin.Views;
using Galsanex.Platform.Application.Data;
using Galsanex.Platform.Application.Views;
using System;
using System.Linq;
using System.Collections.Generic;
using System.Security.Cryptography;
using JalmeVo.Common;
using JalmeVo;

namespace Galsanex.Platform.Application
{      
  [ReferenceRequestTemplate.CascadingDelete]
  public class ReferenceRequestTemplate : GalsanexPlatformObject<ReferenceRequestTemplate, tw_ReferenceRequestTemplate>
  {    
    /// <summary>
    /// Primary key; new records get a fresh Guid, and the field is hidden and disabled so it is not
    /// edited by hand.
    /// </summary>
    [PicklistField(PicklistName = typeof(ReferenceRequest.ReferenceRequestPickList), Mode = PicklistMode.SingleSelect)]
    [ForeignKey(typeof(ReferenceRequest), "TextEntry", "ReferenceRequestTemplateTitle", "Reference Request Template")]
    [PrimaryKey]
    [NewValue(NewValue.SpecialValue.NewGuid)]
    [IsRequired]
    [NiceName("Reference Request Template")]
    [Sortable]
    [DataField]
    [DoNotEncode]
    [Hidden]
    [Disabled]
    public Guid ReferenceRequestTemplateID { get; set; }

    /// <summary>
    /// Limited to 50 characters and empty on a new record; this is the text each picklist item
    /// shows.
    /// </summary>
    [IsRequired]
    [NiceName("Title")]
    [Sortable]
    [DataField]
    [DoNotEncode]
    [Searchable]
    [StringLength(50)]
    [NewValue("")]
    public string Title { get; set; }

    [IsRequired]
    [NiceName("Instructions", "Use this field to provide instructions for the person filling out the reference request. (e.g., if you send a request for a letter of recommendation to a former teacher of a prospective student, then the instructions you provide here will also be sent to the teacher when they receive the request.")]
    [DataField]
    [DoNotEncode]
    [Searchable]
    [IsTextArea]
    [NewValue("")]
    public string Instructions { get; set; }

    /// <summary>
    /// This flag and ShowDocumentEntry both default to true on a new record.
    /// </summary>
    [IsRequired]
    [NiceName("Show Text Entry", "If this option is chekced, the person filling out this reference request will be given the option of submitting their reference inside a big text box.")]
    [Sortable]
    [DataField]
    [DoNotEncode]
    [BoolDisplay("Yes", "No", "unknown")]
    [NewValue(true)]
    public bool ShowTextEntry { get; set; }

    [IsRequired]
    [NiceName("Show Document Entry", "If this option is chekced, the person filling out this reference request will be given the option of submitting their reference by uploading a text file such as a word document.")]
    [Sortable]
    [DataField]
    [DoNotEncode]
    [BoolDisplay("Yes", "No", "unknown")]
    [NewValue(true)]
    public bool ShowDocumentEntry { get; set; }

    /// <summary>
    /// Displays as an HTML span, either "Active" or "Inactive", rather than plain Yes/No text.
    /// </summary>
    [IsRequired]
    [NiceName("Active", "If this option is unchecked, then this template will not be available to be selected for future reference requests.")]
    [Sortable]
    [DataField]
    [DoNotEncode]
    [BoolDisplay("<span class='tw-active'>Active</span>", "<span class='tw-inactive'>Inactive</span>", "unknown")]
    [NewValue(true)]
    public bool Active { get; set; }

    /// <summary>
    /// Nullable, so a template may have no custom-field group; when loaded as Full, the group's
    /// Title arrives in MetaDataGroupTitle.
    /// </summary>
    [PicklistField(PicklistName = typeof(MetaDataGroup.MetaDataGroupPickList), Mode = PicklistMode.SingleSelect)]
    [ForeignKey(typeof(MetaDataGroup), "Title", "MetaDataGroupTitle", "Meta Data Group")]
    [NiceName("Custom Fields", "Use this field to add additional questions/fields on the request you send to the reference. By default, reference requests will only ask the reference to submit their name, institution, and position. If you would like to ask additional questions, create some custom fields and attach them here.")]
    [Sortable]
    [DataField]
    [DoNotEncode]
    public Guid? MetaDataGroupID { get; set; }

    /// <summary>
    /// Created and Modified are both set to the current time on a new record and are disabled for
    /// editing.
    /// </summary>
    [IsRequired]
    [NiceName("Created")]
    [Sortable]
    [DataField]
    [DoNotEncode]
    [Disabled]
    [NewValue(NewValue.SpecialValue.Now)]
    public System.DateTime Created { get; set; }

    [NiceName("Created By")]
    [Sortable]
    [DataField]
    [DoNotEncode]
    [Disabled]
    public Guid? CreatedBy { get; set; }

    [IsRequired]
    [NiceName("Modified")]
    [Sortable]
    [DataField]
    [DoNotEncode]
    [Disabled]
    [NewValue(NewValue.SpecialValue.Now)]
    public System.DateTime Modified { get; set; }

    [NiceName("Modified By")]
    [Sortable]
    [DataField]
    [DoNotEncode]
    [Disabled]
    public Guid? ModifiedBy { get; set; }

    /// <summary>
    /// The parameterless constructor lets NewDataContext build a throwaway instance; the other
    /// wraps an existing row.
    /// </summary>
    public ReferenceRequestTemplate() { }
    public ReferenceRequestTemplate(tw_ReferenceRequestTemplate obj) : base(obj) { }
	
		public override System.Data.Linq.DataContext GetDataContext()
		{
			// CommandTimeout is in seconds, so 36000 allows a command up to ten hours.
			return new PlatformDataContext(this.GetConnectionString()) { CommandTimeout = 36000 };
		}
		
		protected static new PlatformDataContext NewDataContext
    {
        // A temporary instance is created only to reach the instance method GetDataContext and its
        // connection string; the "as" cast yields null if that method returns another context
        // type.
        get { return new ReferenceRequestTemplate().GetDataContext() as PlatformDataContext; }
    }

    /// <summary>
    /// Every call throws, so callers that need a system class id cannot use this type.
    /// </summary>
    public override int GetSystemClassId()
    {
        throw new Exception("The type ReferenceRequestTemplate does not have its SystemClassId set!");
    }

    public override string SecurableName
    {
      get { return "ReferenceRequestTemplate"; }
    }

    #region App Specific Code

    /// <summary>
    /// The Application Logic Class.
    /// </summary>
    public class App : GalsanexCrudApplicationLogic<ReferenceRequestTemplate, tw_ReferenceRequestTemplate, ReferenceRequestTemplate.Full, System.Guid, ReferenceRequestTemplate.App>
    {
      /// <summary>
      /// Gets the ReferenceRequestTemplates attached to the given MetaDataGroupID.
      /// </summary>
      /// <param name="MetaDataGroupID">The internal persistent identifier for the element's MetaDataGroupID.</param>
      /// <param name="modifier">Defines the database joins, filters, sorting, etc. that will be performed.</param>
      public static PagedResult<ReferenceRequestTemplate.Full> GetByMetaDataGroupID(System.Guid MetaDataGroupID, QueryModifier modifier = null)
      {
        // A null modifier is replaced. Otherwise the filter is added to the caller's own modifier
        // object, so reusing that object carries the filter along.
        modifier = modifier ?? new QueryModifier();
        // The Guid is passed as a string together with its type's full name, so the filter can
        // parse it back.
        modifier.AddColumnFilter(new ColumnFilter("MetaDataGroupID", typeof(Guid).FullName, MetaDataGroupID.ToString()));
        return Search(modifier);
      }

      public static ReferenceRequestTemplate NewWithMetaDataGroupID(Guid MetaDataGroupID)
      {
        // The new record is created with MetaDataGroupID preset from the parameter dictionary; the
        // other fields take their NewValue defaults.
        var result = New(new ParameterDictionary().AddTo("MetaDataGroupID", MetaDataGroupID));
        return result;
      }      
      public App() 
        : base() 
        {}
    }
    #endregion

    /// <summary>
    /// Holds no filters; only its constructor is declared.
    /// </summary>
    public class SystemFilters
    {    
        public SystemFilters()
            : base()
        {
        }
    }

		#region "Cascading Delete Class"

		public class CascadingDelete : Galsanex.Common.Lib.Application.CascadingDelete
		{
			public override ValidationResultCollection OnBeforeDelete(object to_delete, bool Confirmed, System.Data.Linq.DataContext ctx)
			{
				ValidationResultCollection r = ValidationResultCollection.Success;

				ReferenceRequestTemplate e = to_delete as ReferenceRequestTemplate;
				// An object that is not a ReferenceRequestTemplate gets the success result and is
				// not checked further.
				if (e == null)
					return r; // shouldn't ever hit here, but let's be safe if it does.

				// Read-committed transaction; it is completed only when the result succeeded,
				// otherwise disposing the scope ends it without completing.
				using (var scope = TransactionHelper.NewReadCommitted())
				{
					string optionalDeleteWarning = "";

					// A confirmation question is added only when a warning text is present and no
					// earlier result failed.
					if (!string.IsNullOrEmpty(optionalDeleteWarning) && r.WasSuccessful)
						r.AddResult(new ValidationResult()
						{
							ResultWarningLevel = ValidationResult.ValidateResultWarningLevelEnum.Question,
							Message = "Are you sure you want to delete this record?<br/><br/>" + optionalDeleteWarning
						});

					if (r.WasSuccessful)
						scope.Complete();
					return r;
				}
			}
		}
		#endregion

		#region "Full Class"

		/// <summary>
		/// The "full object" for ReferenceRequestTemplate.
		/// </summary>
		[System.Xml.Serialization.XmlType(
			"ReferenceRequestTemplateFull",
			Namespace = "https://www.jalmevo.com/schemas/ReferenceRequestTemplateFull")]
		public class Full : ReferenceRequestTemplate, IExtend<ReferenceRequestTemplate, Full>
		{
      /// <summary>
      /// The name matches the third ForeignKey argument on MetaDataGroupID, through which the group
      /// title is brought into the full object.
      /// </summary>
      [DataField]
      [NiceName("Meta Data Group")]
      public string MetaDataGroupTitle { get; set; }
      public Full() : base()
			{ }

			/// <summary>
			/// Initializes a new instance of Full.
			/// </summary>
			/// <param name="obj">The object to Copy properties from.</param>
			public Full(object obj)
				: base()
			{
				// Copies the matching properties of obj onto this new instance.
				ApplicationCommon.Apply(this, obj);
			}

			/// <summary>
			/// Initializes a new instance of Full.
			/// </summary>
			/// <param name="args">The list of objects to copy properties from - objects should not overlap in non-matching data types, as arrays are evaluated in order applying values from the last to first.</param>
			public Full(object[] args)
				: base()
			{
				ApplicationCommon.Apply(this, args);
			}
		}
		#endregion

    #region PickLists

    /// <summary>
    /// Returns a list of objects of the ReferenceRequestTemplate type for use in picklists.
    /// </summary>
    public class ReferenceRequestTemplatePickList : PickList
    {
      public override List<PickListItem> GetItems(object key)
      {
        List<PickListItem> result = new List<PickListItem>();
        // With no modifier given, this sorts by Title.
        var modifier = QueryModifier.EnsureDefaultSorting(null, "Title");

        var items = (PagedResult<Full>)null;
        var continueWithSearch = true;
        var parameter = key as ParameterDictionary ?? new ParameterDictionary();
        if (parameter != null)
        {
          if (continueWithSearch)
          {
          }
        }

        // The modifier holds only sorting, so no Active filter is applied here.
        if (continueWithSearch)
          items = ReferenceRequestTemplate.App.Search(modifier);

        // If there are no templates, the method returns one placeholder item with a null value, so
        // callers always get at least one entry; for example, zero records give a single "None to
        // display" item.
        if (items == null || items.TotalRecords == 0)
        {
          return new List<PickListItem>() { new PickListItem("None to display", null) };
        }
        else
        {
          foreach (var item in items)
            result.Add(new PickListItem(item.Title, item.ReferenceRequestTemplateID.ToString()));
          return result;
        }
      }

      public override Type OperatingOnType
      {
        get { return typeof(ReferenceRequestTemplate); }
        // Assignments are ignored; the type is always ReferenceRequestTemplate.
        set { }
      }

      public override Type FinderType
      {
        // Points to the view type used to look up templates.
        get { return typeof(ReferenceRequestTemplateView); }
      }
    }
    #endregion
  }
}
