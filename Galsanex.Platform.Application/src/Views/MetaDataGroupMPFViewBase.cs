/*
 * Implements a multi-part-form step that shows a chosen custom form (a MetaDataGroup) and stores
 * its answers as MetaDataValue records under a parent record resolved by each subclass's
 * GetParentID. At design time the step stores Message, the chosen group and the read-only flag. At
 * runtime the editable subview binds to MetaDatas, or, when read-only, RuntimeAdditionalData loads
 * the parent's current answers into ReadOnlyItems for the template. DoOutsideSaveAndOrValidate
 * writes edited answers, and EmitOutput and ConstructAnswer render saved answers afterwards; these
 * three first find the instance's MetaDatas data row and pass it to GetParentID.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using Galsanex.Common.Admin.Views;
using Galsanex.Common.Lib;
using Galsanex.Common.Lib.Validation;
namespace Galsanex.Platform.Application.Views
{
  public abstract class MetaDataGroupMPFViewBase : MPFViewBase
  {
    /// <summary>
    /// Marked DoNotEncode and edited with the HTML editor listed in DesignFields; it is shown at
    /// runtime through the {{Message}} template field.
    /// </summary>
    [DataField]
    [NiceName("Message to User")]
    [DoNotEncode]
    public string Message { get; set; }


    /// <summary>
    /// The picked group Guid is later read back from page item data in its text form and parsed
    /// with new Guid in EmitOutput, ConstructAnswer and SetDisplayTitle.
    /// </summary>
    [DataField()]
    [NiceName("Choose the Custom Form")]
    [PicklistField(Mode = PicklistMode.DataSource, PicklistName = typeof(MetaDataGroup.MetaDataGroupPickList))]
    public Guid? MetaDataGroupID { get; set; }

    /// <summary>
    /// Chooses between the two runtime fields: true shows ReadOnlyTemplate and hides the editable
    /// subview, false does the reverse. When true, DoOutsideSaveAndOrValidate also returns success
    /// without saving.
    /// </summary>
    [DataField]
    [NiceName("Display as Read Only")]
    public bool IsReadOnly { get; set; }
    /// <summary>
    /// Filled on each request by RuntimeAdditionalData and kept out of storage through
    /// DontStoreOrConvertDataFields.
    /// </summary>
    [DataField]
    public List<MetaDataGroupItem.Full> ReadOnlyItems { get; set; }

    /// <summary>
    /// Runtime-only; supplies the {{MetaDataGroupTitle}} label template of the editable subview.
    /// </summary>
    [DataField]
    public string MetaDataGroupTitle { get; set; }

    /// <summary>
    /// Renders saved answers for output. It returns an empty MPFOutput unless the instance has a
    /// MetaDatas data row and the page item stored a MetaDataGroupID; the HTML and the control are
    /// both built from the same value dictionary of the resolved parent.
    /// </summary>
    public override MPFOutput EmitOutput(Guid MultiPartFormPageItemID, Guid MultiPartFormInstanceID, List<MultiPartFormInstanceData> Data, List<MultiPartFormPageItemData> PageDatas)
    {
      var retval = new MPFOutput();
      var mdataSource = Data.Where(x => x.PropertyName == "MetaDatas").FirstOrDefault();
      if (mdataSource != null)
      {
        // The picker value is read from the stored page item data for this page item id, not from
        // the PageDatas argument.
        var pageitems = MultiPartFormPageItemData.App.GetByMultiPartFormPageItemID(MultiPartFormPageItemID, null);
        var pickerID = pageitems.Where(x => x.PropertyName == "MetaDataGroupID").Select(x => x.TextValue).FirstOrDefault();
        if (!string.IsNullOrEmpty(pickerID))
        {
          var parent = GetParentID(mdataSource, MultiPartFormInstanceID);
          var mdgid = new Guid(pickerID);
          var mdg = MetaDataGroup.App.Get(mdgid);
          // When the group lookup returns null, nothing is rendered and the empty output is
          // returned.
          if (mdg != null)
          {
            var mdgitems = MetaDataGroupItem.App.GetByMetaDataGroupID(mdg.MetaDataGroupID, null);
            var mdvs = MetaDataValue.App.GetByParentIDAsDictionary(parent.ParentID);
            retval.Html = EmitMetaTableHtml(mdvs, mdgid, false);
            retval.Controls.Add(EmitMetaTableDevEx(mdvs, mdgid, false));
          }
        }
      }
      return retval;
    }

    /// <summary>
    /// Builds the answer text as an HTML list of every item in the chosen group, ordered by Order,
    /// pairing each item's Title with the parent's stored value for the same Key. Example: items
    /// Age (Order 1) and Name (Order 2), with only Age answered as 42, give two entries: Age: 42,
    /// then Name: followed by the not-answered marker.
    /// </summary>
    public override string ConstructAnswer(List<MultiPartFormInstanceData> Data, List<MultiPartFormPageItemData> PageData)
    {
      var mdataSource = Data.Where(x => x.PropertyName == "MetaDatas").FirstOrDefault();
      string retval;
      // Without a MetaDatas row, or without a chosen group, the base class answer is used instead.
      if (mdataSource != null)
      {
        // Unlike EmitOutput, this reads the group id from the PageData argument.
        var toreplace = PageData.Where(x => x.PropertyName == "MetaDataGroupID").Select(x => x.TextValue).FirstOrDefault();
        if (!string.IsNullOrEmpty(toreplace))
        {
          var group = MetaDataGroup.App.Get(new Guid(toreplace));
          var items = MetaDataGroupItem.App.GetByMetaDataGroupID(group.MetaDataGroupID, null);
          var parent = GetParentID(mdataSource, mdataSource.MultiPartFormInstanceID);
          var data = MetaDataValue.App.GetByParentID(parent.ParentID);
          var sb = new System.Text.StringBuilder();
          sb.Append("<ul>");
          foreach (var mdi in items.OrderBy(x => x.Order))
          {
            var mdatum = data.Where(x => x.Key == mdi.Key).FirstOrDefault();
            // Stored display values are HTML-encoded; the placeholder is already written as
            // entities, so its angle brackets show literally.
            var value = mdatum != null ? WebUtility.HtmlEncode(MetaDataValue.App.GetDisplayValue(mdatum)) : "&lt;not answered&gt;";
            sb.AppendFormat("<li>{0}: {1}</li>", mdi.Title, value);
          }
          sb.Append("</ul>");
          retval = sb.ToString();
        }
        else
        {
          retval = base.ConstructAnswer(Data, PageData);
        }
      }
      else
      {
        retval = base.ConstructAnswer(Data, PageData);
      }
      return retval;
    }

    public override Dictionary<string, string> ViewDisplayLabels
    {
      get
      {
        return new Dictionary<string, string>();
      }
    }

    /// <summary>
    /// Fields the designer stores per page item; MetaDataGroupID among them is the one the output
    /// paths read back by PropertyName.
    /// </summary>
    public override List<string> DesignDataFields
    {
      get
      {
        return new List<string> { "Message", "MetaDataGroupID", "IsReadOnly" };
      }
    }

    public override List<Common.Admin.Views.LayoutFieldConfiguration> DesignFields
    {
      get
      {
        return new List<Common.Admin.Views.LayoutFieldConfiguration> { FieldConfiguration.Auto("MetaDataGroupID"),
          FieldConfiguration.HtmlEditor("Message"),
          FieldConfiguration.CheckBox("IsReadOnly")};
      }
    }

    /// <summary>
    /// Fields bound while the form is filled in; IsReadOnly is in both lists, so runtime code such
    /// as RuntimeAdditionalData can branch on the designer's choice.
    /// </summary>
    public override List<string> RuntimeDataFields
    {
      get
      {
        return new List<string> { "MetaDatas", "MetaDataGroupTitle", "IsReadOnly", "ReadOnlyItems" };
      }
    }

    /// <summary>
    /// MetaDatas is the marker row: every lookup finds it by this property name, and its
    /// MultiPartFormInstanceDataID is what GetParentID passes to the helper.
    /// </summary>
    public override List<string> StoreOnlyMarker => new List<string>() { "MetaDatas" };

    #region DontSaveOrConvertFunctions
    /// <summary>
    /// ReadOnlyItems is rebuilt on each request, so it is neither stored nor converted.
    /// </summary>
    public override List<string> DontStoreOrConvertDataFields => new List<string> { "ReadOnlyItems" };
    /// <summary>
    /// Only one of the last two fields is visible at a time: the read-only template hides when
    /// IsReadOnly equals false, and the editable subview hides when it equals true.
    /// </summary>
    public override List<LayoutFieldConfiguration> RuntimeFields
    {
      get
      {
        var retval = new List<LayoutFieldConfiguration>();
        retval.Add(FieldConfiguration.TemplateField("{{Message}}"));
        retval.Add(FieldConfiguration.TemplateField("ReadOnlyTemplate").WithDataAwareness(new DataAwareChangeConfiguration() { PropertyName = "IsReadOnly", Value = false, Type = DataAwareChangeTypeEnum.HideIfPropertyEquals }));
        // The subview renders MetaDataGroupDynamicForm and binds its answers to MetaDatas, which
        // DoOutsideSaveAndOrValidate later reads as a dictionary.
        retval.Add(SubviewConfiguration.Simple("{{MetaDataGroupTitle}}", typeof(MetaDataGroupDynamicForm), "GRIDFORMPF").WithPropertyName("MetaDatas").WithDataAwareness(new DataAwareChangeConfiguration() { PropertyName = "IsReadOnly", Value = true, Type = DataAwareChangeTypeEnum.HideIfPropertyEquals }));
        return retval;
      }
    }
    /// <summary>
    /// Template over ReadOnlyItems. Items with FormatElement set emit their Title raw, which is how
    /// begin_horizontal and end_horizontal open and close the table. Other items render a bold
    /// title and, unless IgnoreValue is set, the value, wrapped in table cells when IsTD is set.
    /// </summary>
    [TemplateField]
    public string ReadOnlyTemplate
    {
      get
      {
        return
@"{{#notEmpty ReadOnlyItems}}
                                            {{#each ReadOnlyItems}}
                                                <div>
                                                    {{#if FormatElement}}{{Title}}{{/if}}
                                                    {{#equal FormatElement false}}{{#notEmpty Value}}
                                                        {{#if IsTD}}<td>{{/if}}
                                                        <p>{{#notEmpty Title}}<strong>{{Title}}</strong>
                                                            {{#equal IgnoreValue false}}<br />
                                                                {{#notEmpty Value}}{{Value}}{{/notEmpty}}{{#empty Value}}<span style=""color: grey;""><em>*no answer*</em></span>{{/empty}}
                                                            {{/equal}}
                                                        {{/notEmpty}}</p>
                                                        {{#if IsTD}}</td><td style=""padding:10px""></td>{{/if}}
                                                    {{/notEmpty}}{{/equal}}
                                                </div>
                                            {{/each}}
                                        {{/notEmpty}}";
      }
    }

    /// <summary>
    /// Runs only for read-only steps and returns null otherwise. It loads the display items of the
    /// chosen group for the resolved parent, turns each value into display text, and returns the
    /// same Parameters with ReadOnlyItems added.
    /// </summary>
    public override ParameterDictionary RuntimeAdditionalData(ParameterDictionary Parameters)
    {
      var readonlylogic = Parameters.GetValueOr("IsReadOnly", false);
      if (readonlylogic)
      {
        var metagroupid = Parameters.GetValueOr<Guid?>("MetaDataGroupID", null);
        if (metagroupid == null)
          throw new Exception("Unable to find Custom Form Field Record");
        var msgid = metagroupid.Value;
        var mpfinstanceid = Parameters.GetValueOr<Guid?>("MultiPartFormInstanceID", null);
        var pageitemid = Parameters.GetValueOr<Guid?>("MultiPartFormPageItemID", null);
        // The page item and instance ids serve both to find the MetaDatas row and to load the page
        // item, whose MPFBaseID selects the concrete subclass below.
        var mdatas = MultiPartFormInstanceData.App.GetFor(mpfinstanceid.Value, pageitemid.Value);
        var mdataSource = mdatas == null || mdatas.Count == 0 ? null : mdatas.Where(x => x.PropertyName == "MetaDatas").FirstOrDefault();
        var mpf = MultiPartFormPageItem.App.Get(pageitemid.Value);
        Guid? parentid = null;
        try
        {
          // A blank data row stands in when no MetaDatas row exists yet, so the subclass lookup
          // still runs.
          mdataSource = mdataSource == null ? new MultiPartFormInstanceData() : mdataSource;
          var mpfview = MPFHelper.GetType(mpf.MPFBaseID) as MetaDataGroupMPFViewBase;
          var parent = mpfview.GetParentID(mdataSource, mpfinstanceid.Value);
          parentid = parent.ParentID;
          // An exception in the lookup, or an empty Guid, leaves parentid null, and the item query
          // below is then called with a null parent.
          if (parentid == Guid.Empty || parentid == null)
            parentid = null;
        }
        catch { }
        var IsPublic = Parameters.GetValueOr("IsPublic", false);
        // IsPublic defaults to false and is passed straight to the item query.
        var items = MetaDataGroup.App.GetItemsForDisplayForParent(msgid, parentid, null, IsPublic);
        // Items from a begin_horizontal up to its end_horizontal are rendered as table cells.
        var istableItemsPresent = false;
        // Example for items begin_horizontal, A, B, end_horizontal, C: the flag turns on at
        // begin_horizontal, so it, A and B get IsTD; end_horizontal clears the flag before the
        // check, so it and C do not.
        foreach (var x in items)
        {
          if (MetaDataTypePickList.IsNonInputType(x.Type))
          {
            // A header shows its AdditionalText as a level-three heading in place of its title and
            // carries no value.
            if (x.Type == "header")
            {
              x.Title = string.Format("<h3>{0}</h3>", x.AdditionalText);
              x.Value = null;
              x.IgnoreValue = true;
            }
            else if (x.Type == "information")
            {
              x.Value = null;
              x.IgnoreValue = true;
            }
            else if (x.Type == "begin_horizontal")
            {
              istableItemsPresent = true;
              x.IgnoreValue = true;
              x.Title = "<table><tr>";
              x.FormatElement = true;
            }
            else if (x.Type == "end_horizontal")
            {
              istableItemsPresent = false;
              x.IgnoreValue = true;
              x.Title = "</tr></table>";
              x.FormatElement = true;
            }
          }
          // TrimEnd removes every trailing colon, so Name:: becomes Name.
          if (!string.IsNullOrEmpty(x.Title))
            x.Title = x.Title.TrimEnd(':');
          if (x.Type == "dropdown")
          {
            // When no option matches the stored value, the value becomes null.
            x.Value = x.PickListItems.Where(y => y.Value == (string)x.Value).Select(s => s.Text).FirstOrDefault();//get text dropdown for readonly.
          }
          if (x.Type == "bool" && x.Value!=null)
          {
            // A non-null bool becomes Yes or No; a null one is left as it is.
            x.Value = (bool)x.Value ? "Yes" : "No";
          }
          else if (x.Type =="string_radio")
          {
            x.Value = x.PickListItems.Where(y => y.Value == (string)x.Value).Select(s => s.Text).FirstOrDefault();//get text radio for readonly.
          }
          else if (x.Type == "money")
            x.Value = string.Format("{0:C2}", x.Value);
          else if (x.Type=="datetime" && x.Value != null)
          {
            try
            {
              // F gives the current culture's full date and long time; a value Convert.ToDateTime
              // cannot parse keeps its stored form because the exception is caught.
              x.Value = string.Format("{0:F}", Convert.ToDateTime(x.Value));
            }
            catch { }
          }
          else if (x.Type=="date" && x.Value != null)
          {
            try
            {
              // d gives the current culture's short date, with the same fallback for values that
              // cannot be parsed.
              x.Value = string.Format("{0:d}", Convert.ToDateTime(x.Value));
            }
            catch { }
          }
          else if (x.Type=="time" && x.Value != null)
          {
            try
            {
              // The stored value is converted to an int and passed as hours to
              // DateTimeHelper.MakeHumanTime; a non-numeric value is left unchanged.
              var hours = Convert.ToInt32(x.Value);
              x.Value = DateTimeHelper.MakeHumanTime(hours);
            }
            catch { }
          }
          else if (x.Type=="url")
          {
            try
            {
              // Leading whitespace is trimmed before the link check, and the encoded text serves
              // as both the href and the visible label.
              var newUrl = x.Value.ToString().TrimStart();
              var encodedUrl = WebUtility.HtmlEncode(newUrl);
              if (IsLinkableUrl(newUrl))
                x.Value = string.Format("<a href=\"{0}\" target=\"_blank\" >{0}</a>", encodedUrl);
              else
                x.Value = encodedUrl;
            }
            catch { }
          }
          // The template emits Value raw, so answers other than urls (already encoded above) are
          // encoded here for display.
          if (x.Type != "url" && x.Value is string)
            x.Value = WebUtility.HtmlEncode((string)x.Value);
          if (istableItemsPresent)
            x.IsTD = true;
        }
        // The enriched items are written back into the incoming Parameters for the template.
        Parameters["ReadOnlyItems"] = items;
        return Parameters;
      }
      else
        return null;
    }

    /// <summary>
    /// Saves the answers entered in the editable subview. Read-only steps return success without
    /// writing. Otherwise MetaDatas, the page item id, the group id and the instance id must all be
    /// present, and the instance must already have a MetaDatas row, else it throws. The answers are
    /// then reconciled onto the resolved parent, with validation only when Validate is true.
    /// </summary>
    public override Common.Lib.Validation.ValidationResultCollection DoOutsideSaveAndOrValidate(ParameterDictionary Parameters, ParameterDictionary OriginalParametersForFileUploads, bool IsRequired,bool Validate)
    {
      var retval = ValidationResultCollection.Success;
      var IsReadOnly = Parameters.GetValueOr("IsReadOnly", false);
      if (IsReadOnly)
      {
        return retval;
      }
      var mdata = Parameters.GetValueOr<Dictionary<string, object>>("MetaDatas", null);
      if (mdata == null)
        throw new Exception("The MetaDatas field was null, I cannot proceed!");
      var mpfiid = Parameters.GetValueOr<Guid?>("MultiPartFormPageItemID", null);
      if (mpfiid == null)
        throw new Exception("A MultiPartFormPageItemID was not provided, so I cannot proceed with this save!");
      var metagroupid = Parameters.GetValueOr<Guid?>("MetaDataGroupID", null);
      if (metagroupid == null)
        throw new Exception("A MetaDataGroupID was not provided, so I cannot proceed with this save!");
      var mpfinstanceid = Parameters.GetValueOr<Guid?>("MultiPartFormInstanceID", null);
      if (mpfinstanceid == null)
        throw new Exception("A MultiPartFormInstanceID was not provided, so I cannot proceed with this save!");
      var mdatas = MultiPartFormInstanceData.App.GetFor(mpfinstanceid.Value, mpfiid.Value);
      var mdataSource = mdatas.Where(x => x.PropertyName == "MetaDatas").FirstOrDefault();
      if (mdataSource == null)
        throw new Exception("An InstanceData does not exist for this item!!!  I cannot proceed.");
      var parent = GetParentID(mdataSource, mpfinstanceid.Value);
      // Either call's result collection is added to the initial success result and returned.
      if (Validate)
      {
        retval += MetaDataValue.App.ValidateAndReconcile(parent.ParentID, parent.ParentSystemClassID, null, metagroupid.Value, new ParameterDictionary(mdata), true);
      }
      else
      {
        retval += MetaDataValue.App.ReconcileForParent(parent.ParentID, parent.ParentSystemClassID, metagroupid.Value, new ParameterDictionary(mdata), true);
      }
      return retval;
    }

    #endregion

    /// <summary>
    /// Subclasses return the parent record id and its system class; every save and read above works
    /// against this pair.
    /// </summary>
    public abstract SystemClassPair GetParentID(MultiPartFormInstanceData data, Guid MultiPartFormInstanceID);

    /// <summary>
    /// Decides whether a url answer becomes a hyperlink. An absolute url links only with the http,
    /// https, mailto or ftp scheme, and any other absolute scheme stays plain text. A value that
    /// does not parse as absolute links only if it has no colon, so a relative path links while an
    /// unparsed string containing a colon does not.
    /// </summary>
    private static bool IsLinkableUrl(string url)
    {
      Uri uri;
      if (Uri.TryCreate(url, UriKind.Absolute, out uri))
        return uri.Scheme == Uri.UriSchemeHttp || uri.Scheme == Uri.UriSchemeHttps || uri.Scheme == Uri.UriSchemeMailto || uri.Scheme == Uri.UriSchemeFtp;
      return url.IndexOf(':') < 0;
    }

    /// <summary>
    /// For the picker row, sets DisplayText to the chosen group's Title in place of the stored Guid
    /// text; other rows are returned unchanged.
    /// </summary>
    public override MultiPartFormInstanceData SetDisplayTitle(MultiPartFormInstanceData Data)
    {
      if (Data.PropertyName == "MetaDataGroupID" && !string.IsNullOrEmpty(Data.TextValue))
      {
        var gid = new Guid(Data.TextValue);
        var group = MetaDataGroup.App.Get(gid);
        Data.DisplayText = group.Title;
      }
      return Data;
    }
  }
}
