/*
 * Defines the admin view for address records. It declares the edited and listed properties through
 * attributes, builds the grid, new-form and edit-form layouts, and adds a join-specific edit
 * state, a salutation recalculation action and a custom save. The edit form starts from the
 * new-form field list and appends a tab of related subviews, so AdjustNewFormItems shapes both
 * forms. The recalculation action and the save both read the key from an "AddressID" parameter,
 * hand the work to Address.App and return its validation result. MappableAddress is computed from
 * the current transform object, so the form templates can link to a map.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using Galsanex.Common.Admin.Views;
using Galsanex.Common.Lib;
using Galsanex.Common.Lib.Application;
using Galsanex.Common.Lib.Helpers;
using Galsanex.Common.Lib.Linq;
using Galsanex.Platform.Application.Data;
using Vx = Galsanex.Common.Lib.Validation;

namespace Galsanex.Platform.Application.Views
{
	/// <summary>
	/// The generic arguments bind this view to the Address model, its Full and App types, the
	/// tw_Address data row and a Guid key; AddressID below is the property marked as that key.
	/// </summary>
	public class AddressView : CrudViewBaseSimple<Address,
                                                  Address.Full,
                                                  Address.App,
                                                  Data.tw_Address,
                                                  System.Guid>
	{
		#region Addition DataFields

		[DataField]
		public bool ReceiveMail { get; set; }

		/// <summary>
		/// This property is computed and has no setter, so it can only be read out with the record
		/// and is never bound from input.
		/// </summary>
		[DataField]
		public string MappableAddress
		{
			get
			{
				// The pattern match also filters out a null TransformObject, so the getter never
				// dereferences a missing record.
				if (this.TransformObject is Address addr)
				{
					// AddressHelper formats the parts as web text, which may contain HTML line
					// breaks; the next line deals with those.
					var str = AddressHelper.MakeAddressForWeb(addr.Address1,
															  addr.Address2,
															  addr.City,
															  addr.Region,
															  addr.PostalCode,
															  addr.CountryCode);
					// Both spellings of the break tag are replaced, so either form turns into a
					// comma, and the address becomes a single line for a map query; for example
					// "12 Main St<br/>Springfield" becomes "12 Main St,Springfield".
					str = str.Replace("<br/>", ",").Replace("<br />", ",");
					// The string is URL-encoded so it can be placed straight into the map link
					// query in AdjustNewFormItems; HttpUtility turns spaces into "+" and commas
					// into "%2c".
					return HttpUtility.UrlEncode(str);
				}

				// Null is returned when no Address is being transformed. The map template only
				// renders when Address1 is not empty, so the link is not drawn on a blank form.
				return null;
			}
		}

		/// <summary>
		/// Holds the address join id only on the join edit form. EditForJoinForm adds it to that
		/// form's data fields, and SaveMethodConfiguration strips it before the address is updated.
		/// </summary>
		[DataField]
		public Guid? AddressJoinID { get; set; }

		#endregion

		#region Additonal Views

		/// <summary>
		/// This is the edit state used when an address is edited through a join row. It takes the
		/// regular Edit state through RunAdjustment and replaces its command, layout command and
		/// loader method. Its LayoutCommand must match the one that EditForJoinForm sets, or this
		/// state will not pair with that layout.
		/// </summary>
		public StateConfiguration EditForJoin
		{
			get
			{
				var view = RunAdjustment(this.Edit);
				view.Command = "EDITFORJOIN";
				view.LayoutCommand = "EDITFORJOINFORM";
				// The record is loaded through Address.App.GetForAddressJoin instead of the
				// default loader.
				view.Method = MethodConfiguration.MethodInvoke(typeof(Address.App),
															   nameof(Address.App.GetForAddressJoin));
				return view;
			}
		}
		/// <summary>
		/// This is the regular edit form re-labelled under the EDITFORJOINFORM command. It adds
		/// AddressJoinID as a data field, so the join id travels with the form data.
		/// </summary>
		public LayoutConfiguration EditForJoinForm
		{
			get
			{
				var form = RunAdjustment(this.EditForm);
				form.LayoutCommand = "EDITFORJOINFORM";
				form.DataFields.Add("AddressJoinID");
				return form;
			}
		}

		#endregion

		#region Actions And Methods

		/// <summary>
		/// This action recomputes the generated salutation fields for one selected address. It is
		/// placed on both the grid toolbar and the edit form toolbar. It declares that it changes
		/// Address data and asks for a refresh after it runs.
		/// </summary>
		public ActionConfiguration RecalcSalutations
		{
			get
			{
				var act = new ActionConfiguration
				{
					Command = "RECALCSALUTATIONS",
					Selection = SelectionConfiguration.RequiredAndEnableOn(),
					Label = LabelConfiguration.TextAndIcon("Recalc Salutations", "tw-icon-refresh"),
					CausesDataChange = true,
					OperatingOnTypes = new List<Type>() { typeof(Address) },
					Refresh = true,
					Method = MethodConfiguration.LambdaMethod(p =>
					{
						// The selected row's key arrives as "AddressID". If it is missing, the
						// action throws rather than calling the recalculation without a key.
						var keyOpt = p.GetValueOr<Guid?>("AddressID", null);
						if (!keyOpt.HasValue) throw new Exception("An AddressID was not provided!");

						// Only a successful result gets the user-facing message. A failed result
						// is passed back unchanged with whatever messages Address.App put in it.
						var vr = Address.App.RecalcSalutations(keyOpt);
						if(vr.WasSuccessful)
                        {
							vr.Message = "Salutations were recalculated";
                        }

						return vr;
					})
				};
				return act;
			}
		}

		/// <summary>
		/// This replaces the base save with an update by key through Address.App.UpdateWithJoin.
		/// The remaining parameter dictionary is passed through as the values to write.
		/// </summary>
		public override MethodConfiguration SaveMethodConfiguration
		{
			get
			{
				return MethodConfiguration.LambdaMethod(p =>
				{
					try
					{
						var keyOpt = p.GetValueOr<Guid?>("AddressID", null);
						// The key must be present before anything is written; a new record relies
						// on NewFormAdditionalDataFields to send the generated AddressID along.
						if (!keyOpt.HasValue) throw new Exception("The AddressID was null so I cannot save.");

						// AddressJoinID belongs to the join form and is not an address column. It
						// is removed so UpdateWithJoin never sees it, and the ContainsKey check
						// skips the removal when the form did not send it.
						if(p.ContainsKey("AddressJoinID")) p.Remove("AddressJoinID");

                        // The save is also declared to operate on AddressJoin through
                        // AdditionalSaveOperatingOnTypes, which is consistent with this update
                        // touching join data.
                        var res = Address.App.UpdateWithJoin(keyOpt.Value, p);
						return res;
					}
					catch (Galsanex.Common.Lib.Application.FoundSimilar simm)
					{
						// A FoundSimilar exception is not reported as a failure. The save returns
						// a success result whose Data holds the similar object as a dictionary, so
						// the caller receives the match instead of an error.
						var vr1 = Vx.ValidationResultCollection.Success;
						vr1.Data = simm.SimilarObject.AsDictionary();
						return vr1;
					}
				});
			}
		}

		#endregion

		#region Overrides

		#region Grid
		/// <summary>
		/// The Company column is removed by name from the incoming grid column list. Company stays
		/// editable only in the Advanced field set of the forms.
		/// </summary>
		public override List<GridColumnConfiguration> AdjustGridColumns(List<GridColumnConfiguration> Columns)
		{
			return Columns.RemoveBy("Company");
		}

		public override string OverrideGridFormTitle => "Addresses";

		/// <summary>
		/// The recalculation action is referenced by property name, so renaming RecalcSalutations
		/// also changes what this toolbar entry resolves to.
		/// </summary>
		public override LayoutConfiguration AdjustGridForm(LayoutConfiguration layout)
		{
			layout.TopToolbar.Add(ToolbarItemConfiguration.Action(nameof(this.RecalcSalutations)));
			return layout;
		}


		#endregion

		#region Edit Form

		/// <summary>
		/// The edit window is a fixed 900 by 955 with focus on Address1. MappableAddress and
		/// PrimaryKeyID are sent as extra data fields, so the map template and the key are
		/// available to the form.
		/// </summary>
		public override LayoutConfiguration AdjustEditForm(LayoutConfiguration layout)
		{
			layout.Size.Height = 955;
			layout.Size.Width = 900;

			layout.FocusPropertyName = "Address1";

			layout.DataFields.Add("MappableAddress");
			layout.DataFields.Add("PrimaryKeyID");

			// recalc salutations
			layout.TopToolbar.InsertBefore(item => item.PropertyName == "Close",
										   ToolbarItemConfiguration.Action(nameof(this.RecalcSalutations))
																		   .WithSelection(SelectionConfiguration.IsRequiredAndAutoSelectFirst()));

			// This is the first tab set in the edit form, which EditFormFields appends with three
			// items. Inserting at Count - 1 means index 2, so the import log lands between the
			// donor-profile subview and the GetModifiableTab item, keeping that one last. The log
			// subview maps this AddressID to the log's OurID.
			var edTab = layout.Items.GetFirstTabs();
			// add import log
			edTab.Items.InsertAt(edTab.Items.Count - 1,
								 SubviewConfiguration.SimpleAsFit("Import Log Maps", typeof(ImportLogMapView), "EXISTING")
													 .WithMap("AddressID", "OurID"));

			// This changes the title of the AddressJoinView subview, which EditFormFields adds as
			// "Using this Address".
			edTab.Items.ChangeTabTitle(typeof(AddressJoinView), "Residents of this Address");
			return layout;
		}

		/// <summary>
		/// Two field sets are placed at index 0 of the incoming field list: the main address fields
		/// and a collapsed, collapsible Advanced set. EditFormFields also calls this method, so the
		/// new and edit forms share the same grouping.
		/// </summary>
		public override List<LayoutFieldConfiguration> AdjustNewFormItems(List<LayoutFieldConfiguration> Fields)
		{
			return Fields.InsertExclusiveRangeAt(0,
				new List<LayoutFieldConfiguration>(){
					new FieldSetConfiguration()
					{
						// The first row holds the two street lines and the second splits city,
						// region and postal code in 30:15:15 flex ratios. The third holds the
						// country and a Google Maps link built from the pre-encoded
						// MappableAddress. The Advanced set shows the generated salutations
						// through templates of their own values, then the overrides, company,
						// county, coordinates, flags and a coordinate map link that needs both
						// Latitude and Longitude to be non-null and non-zero.
						Label = LabelConfiguration.TextOnly("Address Information"),
						Items = new List<LayoutFieldConfiguration>()
						{
							ContainerConfiguration.Horizontal(SizeConfiguration.Anchor95, new List<LayoutFieldConfiguration>()
							{
								FieldConfiguration.Auto(nameof(Address.Address1)),
								FieldConfiguration.Auto(nameof(Address.Address2))
							}).WithLabelWidth(100),
							ContainerConfiguration.Horizontal(SizeConfiguration.Anchor95, new List<LayoutFieldConfiguration>()
							{
								FieldConfiguration.Auto(nameof(Address.City))
												  .WithSize(SizeConfiguration.FlexValue(30)),
								FieldConfiguration.Auto(nameof(Address.Region))
												  .WithSize(SizeConfiguration.FlexValue(15)),
								FieldConfiguration.Auto(nameof(Address.PostalCode))
								                  .WithSize(SizeConfiguration.FlexValue(15))
							}).WithLabelWidth(100),
							ContainerConfiguration.Horizontal(SizeConfiguration.Anchor95, new List<LayoutFieldConfiguration>()
							{
								FieldConfiguration.Auto(nameof(Address.CountryCode)),
								FieldConfiguration.TemplateField(
													"{{#notEmpty Address1}}"
													+ "<label class=\"tw-control-label \">Map it!</label><br />"
													+ "<a href=\"https://maps.google.com/maps?q={{MappableAddress}}\" target=\"_blank\">"
													+ "<img src=\"https://assets.example/themes/default/images/map.png\" style=\"align: left\" />&nbsp;Map this address</a>"
													+ "{{/notEmpty}}")
							}).WithLabelWidth(100)
						}
					},
					new FieldSetConfiguration()
					{
						Label = LabelConfiguration.TextOnly("Advanced"),
						Collapsed = true,
						Collapsible = true,
						Items = new List<LayoutFieldConfiguration>()
						{
							ContainerConfiguration.Horizontal(SizeConfiguration.Anchor95, new List<LayoutFieldConfiguration>()
							{
								FieldConfiguration.Auto(nameof(Address.SalutationFirstname))
												  .WithTemplate("{{SalutationFirstname}}"),
								FieldConfiguration.Auto(nameof(Address.SalutationLastname))
												  .WithTemplate("{{SalutationLastname}}"),
							}).WithLabelWidth(100),
							ContainerConfiguration.Horizontal(SizeConfiguration.Anchor95,new List<LayoutFieldConfiguration>()
							{
								FieldConfiguration.Auto(nameof(Address.FamilySalutation))
												  .WithTemplate("{{FamilySalutation}}"),
								FieldConfiguration.Auto(nameof(Address.Greeting))
												  .WithTemplate("{{Greeting}}")
							}).WithLabelWidth(100),
							ContainerConfiguration.Horizontal(SizeConfiguration.Anchor95, new List<LayoutFieldConfiguration>()
							{
								FieldConfiguration.Auto(nameof(Address.SalutationFirstnameOverride)),
								FieldConfiguration.Auto(nameof(Address.SalutationLastnameOverride)),
							}).WithLabelWidth(100),
							ContainerConfiguration.Horizontal(SizeConfiguration.Anchor95,new List<LayoutFieldConfiguration>()
							{
								FieldConfiguration.Auto(nameof(Address.FamilySalutationOverride)),
								FieldConfiguration.Auto(nameof(Address.GreetingOverride))
							}).WithLabelWidth(100),
							ContainerConfiguration.Horizontal(SizeConfiguration.Anchor95,new List<LayoutFieldConfiguration>()
							{
								FieldConfiguration.Auto(nameof(Address.Company)),
								FieldConfiguration.Auto(nameof(Address.County)),
							}).WithLabelWidth(100),
							ContainerConfiguration.Horizontal(SizeConfiguration.Anchor95,new List<LayoutFieldConfiguration>()
							{
								FieldConfiguration.NumberField(nameof(Address.Latitude),
															   "Latitude",
															   new NumberFieldConfiguration()
															   {
																   NegativeCssClass = "",
																   PositiveCssClass = "",
																   AllowNegatives = true,
																   AllowDecimals = true,
																   MaxValue = 180,
																   MinValue = -180,
																   DecimalPrecision = 5
															   })
												  .WithSize(SizeConfiguration.FlexValue(20)),
								FieldConfiguration.NumberField(nameof(Address.Longitude),
															   "Longitude",
															   new NumberFieldConfiguration()
															   {
																   NegativeCssClass = "",
																   PositiveCssClass = "",
																   AllowNegatives = true,
																   AllowDecimals = true,
																   MaxValue = 180,
																   MinValue = -180,
																   DecimalPrecision = 5
															   })
													.WithSize(SizeConfiguration.FlexValue(20))
							}).WithLabelWidth(100),
							ContainerConfiguration.Horizontal(SizeConfiguration.Anchor95, new List<LayoutFieldConfiguration>()
							{
								FieldConfiguration.Auto(nameof(Address.DoNotPublish)),
								FieldConfiguration.Auto(nameof(Address.LocationIsNotPrecise)),
							}),
							ContainerConfiguration.Horizontal(SizeConfiguration.Anchor95,new List<LayoutFieldConfiguration>()
							{
								FieldConfiguration.Button("MarkAsDuplicate"),
								FieldConfiguration.TemplateField(
													"{{#notNullOrZero Longitude}}"
													+ "{{#notNullOrZero Latitude}}"
														+ "<label class=\"tw-control-label \">Map it!</label><br />"
														+ "<a href=\"https://maps.google.com/maps?q={{Latitude}},{{Longitude}}\" target=\"_blank\">"
														+ "<img src=\"https://assets.example/themes/default/images/map.png\" style=\"align: left\" />&nbsp;Map by coordinates</a>"
													+ "{{/notNullOrZero}}"
													+ "{{/notNullOrZero}}")
							}),
						}
					}
				});
		}

		/// <summary>
		/// The new form is 505 high, marked as a simple view and focused on Address1. Its width is
		/// left as the base sets it, unlike the edit form.
		/// </summary>
		public override LayoutConfiguration AdjustNewForm(LayoutConfiguration layout)
		{
			layout.Size.Height = 505;
			layout.IsSimpleView = true;
			layout.FocusPropertyName = "Address1";
			return layout;
		}
		#endregion
		#endregion

		#region Data Fields

		/// <summary>
		/// This is the record key. It gets a new Guid on creation and is hidden and disabled in the
		/// forms. The action, the save, the import log map and the donor profile map all read it by
		/// the name "AddressID".
		/// </summary>
		[PrimaryKey]
		[NewValue(NewValue.SpecialValue.NewGuid)]
		[IsRequired]
		[NiceName("Address")]
		[Sortable]
		[DataField]
		[DoNotEncode]
		[Hidden]
		[Disabled]
		public virtual Guid AddressID { get; set; }

		/// <summary>
		/// This is a generated value that starts as an empty string on new records. The user-set
		/// replacement lives in SalutationFirstnameOverride. It allows 100 characters against 50
		/// for the lastname part, which fits the help text where this part can hold several names.
		/// </summary>
		[NiceName("Address Salutation Firstname", "Address salutations are generated automatically by the system and comprised of two parts (the Address Salutation Firstname + the Address Salutation Lastname). Address salutations appear on mailing labels when addressing the adults living at that address.<br /><br />The system generates address salutations based on the following rules:<ol><li>First, the system looks at who <b>lives at the address</b>.</li><li>Of those residents, it then looks at who has an <b>active person record</b>.</li><li>Of those active residents, it next looks for any <b>guardians</b>.</li><li>If these <em>residing active guardians</em> <strong>share the same last name</strong>, then the Address Salutation Firstname becomes the first names of each of them (e.g., \"Mary and John\" or just \"Mary\" if Mary lives alone). The Address Salutation Lastname becomes simply the shared last name (e.g., \"Smith\"). Combining these two yields something like \"John and Mary Smith\" or \"Mary Smith\".</li><li>If the residing active guardians <strong>have different last names</strong>, then the Address Salutation Firstname becomes the first <em>and last names</em> of all but one of the guardians and just the first name of that final guardian (e.g., \"Mary Smith and Paul\" or \"Mary Smith, James Miller, and Paul\"). The Address Salutation Lastname becomes simply the final guardian's last name (e.g., \"Williams\"). Combining these two yields something like \"Mary Smith and Paul Williams\" or \"Mary Smith, James Miller, and Paul Williams\".</li><li>Note: If no guardians live at the address, then the system ignores the guardianship rule and assigns the salutation based on the last names of the <em>residing active people</em> following the same last name (i.e., same last name vs different last names) rules above.</li></ol>")]
		[Sortable]
		[DataField]
		[DoNotEncode]
		[StringLength(100)]
		[Searchable]
		[NewValue("")]
		public virtual string SalutationFirstname { get; set; }

		/// <summary>
		/// This is the second half of the generated salutation. The grid initially sorts by the
		/// firstname half, not this one.
		/// </summary>
		[NiceName("Address Salutation Lastname", "Address salutations are generated automatically by the system and comprised of two parts (the Address Salutation Firstname + the Address Salutation Lastname). Address salutations appear on mailing labels when addressing the adults living at that address.<br /><br />The system generates address salutations based on the following rules:<ol><li>First, the system looks at who <b>lives at the address</b>.</li><li>Of those residents, it then looks at who has an <b>active person record</b>.</li><li>Of those active residents, it next looks for any <b>guardians</b>.</li><li>If these <em>residing active guardians</em> <strong>share the same last name</strong>, then the Address Salutation Firstname becomes the first names of each of them (e.g., \"Mary and John\" or just \"Mary\" if Mary lives alone). The Address Salutation Lastname becomes simply the shared last name (e.g., \"Smith\"). Combining these two yields something like \"John and Mary Smith\" or \"Mary Smith\".</li><li>If the residing active guardians <strong>have different last names</strong>, then the Address Salutation Firstname becomes the first <em>and last names</em> of all but one of the guardians and just the first name of that final guardian (e.g., \"Mary Smith and Paul\" or \"Mary Smith, James Miller, and Paul\"). The Address Salutation Lastname becomes simply the final guardian's last name (e.g., \"Williams\"). Combining these two yields something like \"Mary Smith and Paul Williams\" or \"Mary Smith, James Miller, and Paul Williams\".</li><li>Note: If no guardians live at the address, then the system ignores the guardianship rule and assigns the salutation based on the last names of the <em>residing active people</em> following the same last name (i.e., same last name vs different last names) rules above.</li></ol>")]
		[Sortable]
		[DataField]
		[DoNotEncode]
		[StringLength(50)]
		[Searchable]
		[NewValue("")]
		public virtual string SalutationLastname { get; set; }

		/// <summary>
		/// This is the generated family salutation, with FamilySalutationOverride as its user-set
		/// replacement. It starts empty on new records.
		/// </summary>
		[NiceName("Address Family Salutation", "This is the formal family name generated automatically by the system that should appear on an address mailing label when referring to an entire family.<br /><br />The system generates this based on the following rules:<ol><li>First, the system looks at who <b>lives at the address</b>.</li><li>Of those residents, it then looks at who has an <b>active person record</b>.</li><li>Of those active residents, it next looks for any <b>guardians</b>.</li><li>If these <em>residing active guardians</em> share the same last name, then that becomes the family salutation (e.g., The Smith Family).</li><li>If they have different last names, then the family salutation is hyphenated (e.g., The Smith-Adams Family).</li><li>Note: If no guardians live at the address, then the system ignores the guardianship rule and assigns the salutation based on the last names of the <em>residing active people</em> following the same last name rules above.</li></ol>")]
		[Sortable]
		[DataField]
		[DoNotEncode]
		[StringLength(50)]
		[Searchable]
		[NewValue("")]
		public virtual string FamilySalutation { get; set; }

		/// <summary>
		/// This is the generated greeting, allowed 100 characters like its override. It starts
		/// empty on new records.
		/// </summary>
		[NiceName("Address Household Greeting", "This is the greeting the system generates automatically that might traditionally appear after <strong>Dear</strong> in a letter sent to an address of someone. It is generated from the first names of all <b>guardians</b> with <b>active person records</b> who are <b>marked to receive mail</b> at the address. If none of the residents are <em>guardians</em>, then the system ignores guardianship and generates this based on the remaining rules (i.e., <em>active person record</em> and <em>marked to receive mail</em>).<br /><br />For example:<br />Dear <strong>John and Jane</strong>,<br />Thank you for your attending the school open house last week.<br /><br />In this example, <b>John and Jane</b> is the generated greeting.")]
		[Sortable]
		[DataField]
		[DoNotEncode]
		[StringLength(100)]
		[Searchable]
		[NewValue("")]
		public virtual string Greeting { get; set; }

		/// <summary>
		/// The override fields have no NewValue attribute, so they start null on new records, while
		/// the generated fields start as "".
		/// </summary>
		[NiceName("Address Salutation Firstname Override")]
		[Sortable]
		[DataField]
		[DoNotEncode]
		[Searchable]
		[StringLength(50)]
		public virtual string SalutationFirstnameOverride { get; set; }

		[NiceName("Address Salutation Lastname Override")]
		[Sortable]
		[DataField]
		[DoNotEncode]
		[Searchable]
		[StringLength(50)]
		public virtual string SalutationLastnameOverride { get; set; }

		/// <summary>
		/// This override is capped at 50 characters, the same length as the generated
		/// FamilySalutation.
		/// </summary>
		[NiceName("Address Family Salutation Override", "Use this field to override the default family salutation assigned by the system.<br /><br />The family salutation is the formal family name that should appear on an address mailing label when referring to an entire family. The following examples are all options:<br />The Alexander Family<br />John and Jane Sanchez<br />Bob Stein, Sue Weiss, and Family<br />The Stein-Weiss Family<br />etc.")]
		[Sortable]
		[DataField]
		[DoNotEncode]
		[Searchable]
		[StringLength(50)]
		public virtual string FamilySalutationOverride { get; set; }

		/// <summary>
		/// This override is capped at 100 characters, matching the generated Greeting.
		/// </summary>
		[NiceName("Address Household Greeting Override", "Use this field to override the default household greeting assigned by the system.<br /><br />The household greeting is the greeting that might traditionally appear after <strong>Dear</strong> in a letter sent to an address of someone:<br /><br />Dear <strong>John and Jane</strong>,<br />Thank you for your attending the school open house last week.<br /><br />In this example, <b>John and Jane</b> is the greeting.")]
		[Sortable]
		[DataField]
		[DoNotEncode]
		[Searchable]
		[StringLength(100)]
		public virtual string GreetingOverride { get; set; }

		/// <summary>
		/// Company starts empty on new records and appears in the Advanced field set, while
		/// AdjustGridColumns removes it from the grid.
		/// </summary>
		[NiceName("Company")]
		[Sortable]
		[DataField]
		[DoNotEncode]
		[StringLength(100)]
		[Searchable]
		[NewValue("")]
		public virtual string Company { get; set; }

		/// <summary>
		/// Address1 is required and, together with Address2, City, Region and PostalCode, carries
		/// SimilarityCheck. Both forms focus it first, and the first map link only renders when it
		/// is not empty.
		/// </summary>
		[IsRequired]
		[NiceName("Address 1")]
		[Sortable]
		[DataField]
		[DoNotEncode]
		[StringLength(100)]
		[Searchable]
		[NewValue("")]
		[SimilarityCheck]
		public virtual string Address1 { get; set; }

		[NiceName("Address 2")]
		[Sortable]
		[DataField]
		[DoNotEncode]
		[StringLength(50)]
		[Searchable]
		[NewValue("")]
		[SimilarityCheck]
		public virtual string Address2 { get; set; }

		/// <summary>
		/// City is one of the two required address parts, the other being Address1.
		/// </summary>
		[IsRequired]
		[NiceName("City")]
		[Sortable]
		[DataField]
		[DoNotEncode]
		[StringLength(50)]
		[Searchable]
		[NewValue("")]
		[SimilarityCheck]
		public virtual string City { get; set; }

		/// <summary>
		/// Region uses a dynamic picklist keyed on CountryCode, so its choices follow the selected
		/// country. AllowNew permits values outside the list.
		/// </summary>
		[NiceName("Region / State")]
		[Sortable]
		[DataField]
		[DoNotEncode]
		[StringLength(50)]
		[Searchable]
		[NewValue("")]
		[SimilarityCheck]
		[PicklistField(PicklistName = typeof(WorldRegionPickList), AllowNew = true, DynamicPropertyName = "CountryCode", Mode = PicklistMode.Dynamic)]
		public virtual string Region { get; set; }

		[NiceName("Zip / Postal Code")]
		[Sortable]
		[DataField]
		[DoNotEncode]
		[StringLength(20)]
		[Searchable]
		[NewValue("")]
		[SimilarityCheck]
		public virtual string PostalCode { get; set; }

		/// <summary>
		/// New records default to "US". Unlike the other address parts, this field carries no
		/// SimilarityCheck.
		/// </summary>
		[NiceName("Country")]
		[Sortable]
		[DataField]
		[DoNotEncode]
		[StringLength(10)]
		[Searchable]
		[NewValue("US")]
		[WorldCountryPickList]
		public virtual string CountryCode { get; set; }

		[NiceName("County")]
		[Sortable]
		[DataField]
		[DoNotEncode]
		[StringLength(50)]
		[Searchable]
		[NewValue("")]
		public virtual string County { get; set; }

		/// <summary>
		/// Longitude is nullable. In the Advanced form it is a number field allowing -180 to 180
		/// with five decimal places.
		/// </summary>
		[NiceName("Longitude")]
		[Sortable]
		[DataField]
		[DoNotEncode]
		public virtual decimal? Longitude { get; set; }

		/// <summary>
		/// Latitude is nullable. The form gives it the same -180 to 180 range and five decimals as
		/// Longitude, and the coordinate map link needs both to be non-null and non-zero.
		/// </summary>
		[NiceName("Latitude")]
		[Sortable]
		[DataField]
		[DoNotEncode]
		public virtual decimal? Latitude { get; set; }

		/// <summary>
		/// This flag defaults to false on new records. It displays as Yes or No, with "unknown" as
		/// the third label.
		/// </summary>
		[NiceName("Location Is Not Precise")]
		[Sortable]
		[DataField]
		[DoNotEncode]
		[BoolDisplay("Yes", "No", "unknown")]
		[NewValue(false)]
		public virtual bool LocationIsNotPrecise { get; set; }

		/// <summary>
		/// This flag also defaults to false, and it shares a row with LocationIsNotPrecise in the
		/// Advanced form.
		/// </summary>
		[NiceName("Do Not Publish")]
		[Sortable]
		[DataField]
		[DoNotEncode]
		[BoolDisplay("Yes", "No", "unknown")]
		[NewValue(false)]
		public virtual bool DoNotPublish { get; set; }

		/// <summary>
		/// Created is set to the current time on creation and disabled for editing.
		/// EditFormAdditionalDataFields adds it to the edit form's data, but it is not part of the
		/// new form.
		/// </summary>
		[IsRequired]
		[NiceName("Created")]
		[Sortable]
		[DataField]
		[DoNotEncode]
		[Disabled]
		[NewValue(NewValue.SpecialValue.Now)]
		[DatetimeDisplay(Display = DatetimeDisplayEnum.DateAndTime)]
		public virtual DateTime Created { get; set; }

		/// <summary>
		/// CreatedBy is nullable and has no default here.
		/// </summary>
		[NiceName("Created By")]
		[Sortable]
		[DataField]
		[DoNotEncode]
		[Disabled]
		public virtual Guid? CreatedBy { get; set; }

		/// <summary>
		/// Modified starts at the current time like Created and is carried in the edit form data
		/// the same way.
		/// </summary>
		[IsRequired]
		[NiceName("Modified")]
		[Sortable]
		[DataField]
		[DoNotEncode]
		[Disabled]
		[NewValue(NewValue.SpecialValue.Now)]
		[DatetimeDisplay(Display = DatetimeDisplayEnum.DateAndTime)]
		public virtual DateTime Modified { get; set; }

		[NiceName("Modified By")]
		[Sortable]
		[DataField]
		[DoNotEncode]
		[Disabled]
		public virtual Guid? ModifiedBy { get; set; }

		#endregion

		#region Base Configuration

		/// <summary>
		/// The order of the Add calls is the column order. AddressID is added with width 0, so the
		/// key is in the column list without taking visible space.
		/// </summary>
		public override List<GridColumnConfiguration> GridColumns
		{
			get
			{
				var columns = new FastColumnList();
				columns.Add("AddressID", 0);
				columns.Add("Address1", 120);
				columns.Add("Address2", 120);
				columns.Add("City", 120);
				columns.Add("Region", 120);
				columns.Add("PostalCode", 120);
				columns.Add("County", 120);
				columns.Add("CountryCode", 120);
				columns.Add("DoNotPublish", 108);
				columns.Add("Longitude", 120);
				columns.Add("Latitude", 120);
				columns.Add("LocationIsNotPrecise", 180);
				columns.Add("Company", 120);
				columns.Add("SalutationFirstname", 120);
				columns.Add("SalutationLastname", 120);
				columns.Add("FamilySalutation", 120);
				columns.Add("Greeting", 120);
				return columns;
			}
		}

		public override string GridLabelText => "Addresses";

		/// <summary>
		/// The grid opens sorted ascending by the generated firstname salutation.
		/// </summary>
		public override SortBy GridInitialSort
		{
			get
			{
				return new SortBy()
				{
					PropertyName = "SalutationFirstname",
					Direction = SortDirection.Ascending
				};
			}
		}

		/// <summary>
		/// The save is declared to also operate on AddressJoin, alongside Address.
		/// </summary>
		public override List<Type> AdditionalSaveOperatingOnTypes
		{
			get
			{
				return new List<Type>() { typeof(AddressJoin) };
			}
		}

		public override string EditFormTitle => "Edit Address";

		/// <summary>
		/// The edit form starts from OverrideNewFormItems when it is set, and otherwise from
		/// NewFormFields after AdjustNewFormItems, so it keeps the new form's grouping. A 400-high
		/// tab is then appended with the join subview, the donor profiles whose OverrideAddressID
		/// matches this AddressID, and the modifiable tab. AdjustEditForm relies on this tab being
		/// the first one.
		/// </summary>
		public override List<LayoutFieldConfiguration> EditFormFields
		{
			get
			{
				var fields = this.OverrideNewFormItems ?? this.AdjustNewFormItems(this.NewFormFields);
				fields.Add(new TabConfiguration()
				{
					Size = SizeConfiguration.Anchor95AndHeight(400),
					Items = new List<LayoutFieldConfiguration>()
					{
						SubviewConfiguration.SimpleAsFit("Using this Address", typeof(AddressJoinView), "FORADDRESS"),
						SubviewConfiguration.SimpleAsFit("Donor Profiles using for Override Address", typeof(DonorProfileView), "FORADDRESS")
											.WithMap("AddressID", "OverrideAddressID"),
						GetModifiableTab("AddressID")
					}
				});
				return fields;
			}
		}

		/// <summary>
		/// The new-form extras, which are only AddressID, are copied and the four audit fields are
		/// appended, each only if absent. With the current values the result is AddressID, Created,
		/// CreatedBy, Modified and ModifiedBy, with no duplicates.
		/// </summary>
		public override string[] EditFormAdditionalDataFields
		{
			get
			{
				var fields = this.NewFormAdditionalDataFields.ToList();
				if (!fields.Contains("Created")) fields.Add("Created");
				if (!fields.Contains("CreatedBy")) fields.Add("CreatedBy");
				if (!fields.Contains("Modified")) fields.Add("Modified");
				if (!fields.Contains("ModifiedBy")) fields.Add("ModifiedBy");
				return fields.ToArray();
			}
		}

		public override string NewFormTitle => "Add Address";

		/// <summary>
		/// This is a flat list of every form-edited property. AdjustNewFormItems receives it and
		/// places the grouped field sets at index 0.
		/// </summary>
		public override List<LayoutFieldConfiguration> NewFormFields
		{
			get
			{
				return new List<LayoutFieldConfiguration>()
				{
					FieldConfiguration.Auto("SalutationFirstname"),
					FieldConfiguration.Auto("SalutationLastname"),
					FieldConfiguration.Auto("FamilySalutation"),
					FieldConfiguration.Auto("Greeting"),
					FieldConfiguration.Auto("SalutationFirstnameOverride"),
					FieldConfiguration.Auto("SalutationLastnameOverride"),
					FieldConfiguration.Auto("FamilySalutationOverride"),
					FieldConfiguration.Auto("GreetingOverride"),
					FieldConfiguration.Auto("Company"),
					FieldConfiguration.Auto("Address1"),
					FieldConfiguration.Auto("Address2"),
					FieldConfiguration.Auto("City"),
					FieldConfiguration.Auto("Region"),
					FieldConfiguration.Auto("PostalCode"),
					FieldConfiguration.Auto("CountryCode"),
					FieldConfiguration.Auto("County"),
					FieldConfiguration.Auto("Longitude"),
					FieldConfiguration.Auto("Latitude"),
					FieldConfiguration.Auto("LocationIsNotPrecise"),
					FieldConfiguration.Auto("DoNotPublish")
				};
			}
		}

		/// <summary>
		/// AddressID is sent with the new form even though it is hidden, so the generated key
		/// reaches SaveMethodConfiguration, which throws when the key is missing.
		/// </summary>
		public override string[] NewFormAdditionalDataFields => new string[] { "AddressID" };

		#endregion
	}
}
