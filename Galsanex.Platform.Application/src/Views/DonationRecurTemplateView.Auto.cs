/*
 * Builds the admin form for creating a recurring gift template and supplies read-only data
 * properties that the form and its grids bind to. AdjustNewForm fills the incoming layout with
 * data fields, nested field sets and subviews. It then attaches reactions: when the donor type,
 * donor, donor profile or donation template changes, a client-side mapping or a server lambda
 * returns values that repopulate the dependent fields. The schedule section comes from the static
 * GetTheScheduleFieldSet, so it can be built apart from the new form. ChangeForDonorProfileForm
 * trims toolbar commands and rewires the grid's double-click for use inside a donor profile form,
 * and the remaining properties derive parent type information from ParentSystemClassID on the
 * transform object.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Galsanex.Common.Admin.Views;
using Galsanex.Common.Lib;
using Galsanex.Common.Lib.Application;
using Galsanex.Common.Lib.Serialization;
using Galsanex.Platform.Application.Data;

// ReSharper disable StringLiteralTypo
// ReSharper disable RedundantNameQualifier

namespace Galsanex.Platform.Application.Views
{
	/// <summary>
	/// This class connects server logic to client Views workflow and property editors
	/// </summary>
	public partial class DonationRecurTemplateView : CrudViewBaseSimple<DonationRecurTemplate, DonationRecurTemplate.Full, DonationRecurTemplate.App, tw_DonationRecurTemplate, Guid>
	{
				/// <summary>
				/// Mutates and returns the same layout instance. It appends to DataFields but
				/// replaces Label, FocusPropertyName, Items and Reactions, so any items or
				/// reactions already set on the layout are discarded.
				/// </summary>
				public override LayoutConfiguration AdjustNewForm(LayoutConfiguration layout)
				{
					// Built by the static helper and placed in the item list between the custom
					// form section and the notes section.
					var theScheduleFieldSet = GetTheScheduleFieldSet();
			
					// Property names added to the form data. PaymentOptions is also the property
					// the Payment subview writes to through WithPropertyName.
					layout.DataFields.AddRange(new[]
					{
						nameof(PaymentOptions) ,
						nameof(AddressTitle) ,
						nameof(EmailAddressTitle) ,
						nameof(PhoneNumberTitle) ,
						nameof(ParentTitle) ,
						nameof(DonorProfileTitle) ,
						nameof(DonorProfileSelectionMessage) 
					});
					
					layout.Label = LabelConfiguration.TextOnly("New Recurring Gift");
					// This is a string rather than nameof, so a rename of ParentID would not be
					// caught here.
					layout.FocusPropertyName = "ParentID";
					layout.Items = new List<LayoutFieldConfiguration>
					{
						new FieldSetConfiguration
						{
							// Holds two FlexValue(6) columns. The left column picks the donor
							// type, where the radio values are the system class IDs of Person and
							// Company, then the donor and the donor profile; each picklist gets
							// data awareness on the field before it. The right column shows a
							// message template and two DonationAdminNewView subviews that respond
							// when DonorProfileID changes, and the second of them is bound to
							// PossibleMembers.
							Label = LabelConfiguration.TextOnly("Donor Information"),
							Items = new List<LayoutFieldConfiguration>
							{
								new FH(new FFH
								{
									ContainerConfiguration.SimpleContainer(SizeConfiguration.FlexValue(6),new List<LayoutFieldConfiguration>
									{
										new RadioGroupConfiguration{ PropertyName = nameof(this.ParentSystemClassID) ,Items = new List<PickListItem>{new PickListItem("Person", new Person().GetSystemClassId().ToString()),new PickListItem("Company", new Company().GetSystemClassId().ToString())}},
										FieldConfiguration.Picklist(nameof(this.ParentID)).WithDataAwareness(new DataAwareChangeConfiguration{PropertyName = nameof(this.ParentSystemClassID), Value = "0",Type=DataAwareChangeTypeEnum.PropertyEquals}),
										FieldConfiguration.Picklist(nameof(this.DonorProfileID)).WithDataAwareness(new DataAwareChangeConfiguration{PropertyName = nameof(this.ParentID), Value = null ,Type=DataAwareChangeTypeEnum.PropertyEquals}),
									}),
									ContainerConfiguration.SimpleContainer(SizeConfiguration.FlexValue(6),new List<LayoutFieldConfiguration>
									{
										FieldConfiguration.TemplateField(nameof(DonorProfileMessageTemplate)),
										SubviewConfiguration.Simple("null", typeof(DonationAdminNewView), "DONORPROFILEINFO").WithDataAwareness(new DataAwareChangeConfiguration
										{
											PropertyName = nameof(DonorProfileID) ,
											Type = DataAwareChangeTypeEnum.Changed
										}),
										SubviewConfiguration.Simple("null", typeof(DonationAdminNewView), "PROFILEMEMBERS").WithPropertyName("PossibleMembers").WithDataAwareness(new DataAwareChangeConfiguration
										{
											PropertyName = nameof(DonorProfileID) ,
											Type = DataAwareChangeTypeEnum.Changed
										}),
									}),
								})
							}
						},
						FieldConfiguration.Auto(nameof(GivingName)),
						FieldConfiguration.CheckBox(nameof(DonateAnonymously)),
						new FieldSetConfiguration
						{
							Label = LabelConfiguration.TextOnly("Campaign, Fund, Appeal"),
							Items = new List<LayoutFieldConfiguration>
							{
								FieldConfiguration.Auto("DonationTemplateID"),
								new FH(new FFH
								{
									FieldConfiguration.Auto(nameof(DonationCampaignID)),
									FieldConfiguration.Auto(nameof(FundID)),
									FieldConfiguration.Auto(nameof(DonationAppealID)),
								})
							}
						},
						new FieldSetConfiguration
						{
							Label = LabelConfiguration.TextOnly("Custom Form Information"),
							Items = new List<LayoutFieldConfiguration>
							{
							  FieldConfiguration.Auto(nameof(MetaDataGroupID)),
							  SubviewConfiguration.Simple("", typeof(MetaDataGroupDynamicForm), "GRID").WithDataAwareness(new DataAwareChangeConfiguration
								{
									PropertyName = nameof(MetaDataGroupID) ,
									Type = DataAwareChangeTypeEnum.Changed
								}).WithPropertyName("MetaDatas").WithMap(new ParameterMap("DonationID",nameof(ParentID)).AddTo("SystemClassID",nameof(this.ParentSystemClassID)))   
							}
						},
						theScheduleFieldSet,
						new FieldSetConfiguration
						{
							Label = LabelConfiguration.TextOnly("Notes, Solicitor, In Memory, and In Honor"),
							Items = new List<LayoutFieldConfiguration>()
							{
								new Fast.Horizontal(new Fast.Fields.Horizontal
								{
									"InHonorOf","InMemoryOf"
								}),

								FieldConfiguration.Auto("SolicitorPersonID"),
								FieldConfiguration.TextArea(nameof(this.PersonalizedNote),"Personal Note").WithQuickTip("Use this space to save a personal note for the donor. This personal note will be saved so you can insert it later into communications with the donor. For example, when you write an email to a donor, you can insert the saved personal note into the email by using the {{PersonalizedNote}} marker. This personal note can also be exported to a spreadsheet along with all your other donor data by using the Export Wizard."),
								FieldConfiguration.TextArea(nameof(this.DonorsNote),"Note from Donor (Private)").WithQuickTip("Use this field to store any notes that the donor himself or herself made about this donation. These are notes that come directly from the donor, specifically. These notes will be visible only in the JalmeVo admin."),
								FieldConfiguration.TextArea(nameof(this.Note),"Internal Notes (Private)").WithQuickTip("Use this space to store any internal notes you would like to make about this donation. These notes will be visible only in the JalmeVo admin.")
							}
						},
						new FieldSetConfiguration
						{
							Label = LabelConfiguration.TextOnly("Gift Matching"),
							Items = new List<LayoutFieldConfiguration>
							{
								FieldConfiguration.Auto(nameof(GiftMatchingName)),
							}
						},
						new FieldSetConfiguration
						{
							Label = LabelConfiguration.TextOnly("Payment"),
							Items = new List<LayoutFieldConfiguration>
							{
								SubviewConfiguration.Simple("null", typeof(UnifiedPaymentItemsView), "NEWPAYMENTOPTIONS").WithPropertyName(nameof(PaymentOptions))
							}
						}
					};

					// Four reactions, each triggered by one property: donor type, donor, donor
					// profile and donation template. The first works locally with no
					// ReactionMethod. The others call named server lambdas that return anonymous
					// objects whose properties are named after form properties such as GivingName
					// and FundID.
					layout.Reactions = new List<ReactionConfiguration>
					{
						new ReactionConfiguration
						{
							// The local result is keyed by the new ParentSystemClassID value, "10"
							// or "20". Each entry reconfigures the ParentID finder: the edit and
							// new view types, the edit key map, and the key and title returned
							// after creating a record. It also resets DonorProfileID, the address,
							// email and phone IDs, GivingName and ParentID, so a donor chosen
							// under one type does not carry over to the other.
							Trigger = new ReactionTriggerConfiguration
							{
								PropertyNames = new List<string>{nameof(ParentSystemClassID)}
							},

							ReactionMethod = null,
							LocalResult = new List<LocalResultConfiguration>
							{
								new LocalResultConfiguration(nameof(ParentSystemClassID), new ReactionResultDictionary
								{
									{"10", nameof(ParentID), new ParameterDictionary(
										"FINDERTYPEEDIT",typeof(PersonView.NiceView))
									.AddTo("FINDERTYPENEW",typeof(QuickPersonView))
									.AddTo("FINDERMAPEDIT",@"{ ""ParentID"": ""PersonID"" }")
									.AddTo("FINDERRETURNNEW","PersonID")
									.AddTo("FINDERRETURNNEW-TITLE","{{Firstname}} {{Lastname}}")
									.AddTo(nameof(DonorProfileID),"null")
									.AddTo("AddressID","null")
									.AddTo("EmailAddressID","null")
									.AddTo("PhoneNumberID","null")
									.AddTo(nameof(GivingName),"")
									.AddTo(nameof(ParentID),"null")
									},

									{"20", nameof(ParentID), new ParameterDictionary(
										"FINDERTYPEEDIT",typeof(CompanyView))
									.AddTo("FINDERTYPENEW",typeof(CompanyView))
									.AddTo("FINDERMAPEDIT",@"{ ""ParentID"": ""CompanyID"" }")
									.AddTo("FINDERRETURNNEW","CompanyID")
									.AddTo("FINDERRETURNNEW-TITLE",nameof(Company.Title))
									.AddTo(nameof(DonorProfileID),"null")
									.AddTo("AddressID","null")
									.AddTo("EmailAddressID","null")
									.AddTo("PhoneNumberID","null")
									.AddTo(nameof(GivingName),"")
									.AddTo(nameof(ParentID),"null")
									}
								})
							}
						},
                        new ReactionConfiguration
						{
							Trigger = new ReactionTriggerConfiguration
							{
								PropertyNames = new List<string>{nameof(this.ParentID)}
							},
							TemplateRefreshes = new List<string>{nameof(DonorProfileMessageTemplate)},
							ReactionMethod = MethodConfiguration.ReactionLambdaMethod("GetFirstDonorProfile", parameters =>
							{
								// If ParentID cannot be read as a Guid?, the lambda returns null
								// at once instead of letting the exception escape.
								Guid? id = null;
								try
								{
									id = parameters.GetValueOr<Guid?>(nameof(ParentID));
							    } catch { return null; }
								// Both the donor ID and its system class are needed before any
								// profile lookup happens.
								var sc = parameters.GetValueOr<int?>(nameof(ParentSystemClassID));
								var pt = parameters.GetValueOr<string>("PaymentType");

								// Without both values, the result at the end clears the profile,
								// the giving name and the contact titles.
								if (id.HasValue && sc.HasValue)
								{
									// These are the joins between the donor and its donor
									// profiles. A null PagedData becomes an empty list so the
									// count checks below work.
									var dpjs = DonorProfileJoin.App.GetByParentID(id.Value).PagedData ?? new List<DonorProfileJoin.Full>();
									// With two or more profiles no choice is made: DonorProfileID
									// is cleared, the flag is set, and Status asks the user to
									// pick from the drop-down.
									if (dpjs != null && dpjs.Count > 1)
									{
									    return new
									    {
                                            FailedBecauseMoreThanOneDonorProfile = true,
                                            DonorProfileID = (Guid?)null,
                                            GivingName = "",
                                            PossibleMembers = (List<PersonJoin.Full>)null,
                                            DonateAnonymously = false,
                                            Status = "This Donor has more than one Donor Profile.  Please select a Donor Profile from the Drop-down."
                                        };
									}

									var dp = SystemClass.App.GetParent(id.Value,sc.Value);
									
									
									// After the check above at most one join remains, so a default
									// join, when present, is that single join.
									var defaultJoin = dpjs.Where(x => x.Default).FirstOrDefault();

									var dpo = defaultJoin == null ? null
										: DonorProfile.App.Get(defaultJoin.DonorProfileID);
									var failBecauseMoreThentOneProfile = false;

									List<PersonJoin.Full> members = null;
									
									// Without a default profile there is a fallback. Example: one
									// join not marked default loads dpjs[0]'s profile. Zero joins
									// call GetOrCreateFor with the donor ID and system class.
									if (dpo == null)
									{
									    if (dpjs.Count == 1)
									    {
									        dpo = DonorProfile.App.Get(dpjs[0].DonorProfileID);
									    }
									    else if (dpjs.Count == 0)
									    {
									        dpo = DonorProfile.App.GetOrCreateFor(id.Value,sc.Value);
									    }
									    else
									        dpo = DonorProfile.App.Get(dpjs.OrderByDescending(x=>x.Created).FirstOrDefault().DonorProfileID);
									    
									}
									
									if(dpo != null)
									{
										// The full record supplies the Actual* values. The giving
										// name is returned twice, as ActualGivingName and as
										// DefaultGivingName.
										var gfpo = DonorProfile.App.GetFull(dpo.DonorProfileID);
										return new
									    {
                                            gfpo.DonorProfileID,
                                            gfpo.ActualGivingName,
                                            DefaultGivingName = gfpo.ActualGivingName,
                                            gfpo.ActualAddressTitle,
                                            gfpo.ActualPhoneNumberTitle,
                                            gfpo.ActualEmailAddressTitle,
									        FailedBecauseMoreThanOneDonorProfile = failBecauseMoreThentOneProfile,
                                            PossibleMembers = members,
                                            gfpo.DonateAnonymously,
                                            Status = ""
                                        };
									}

									// Reached only when no profile could be loaded or created.
									return null;
								}

								// This clearing result covers a missing donor or donor type. It
								// uses the same property names as the populated results, plus the
								// plain title and GivingName fields.
								return new
								{
									DonorProfileID = (Guid?)null,
									DefaultGivingName = "",
									GivingName = "",
									ActualGivingName = "",
									AddressTitle = (string)null,
									PhoneNumberTitle = (string)null,
									EmailAddressTitle = (string)null,
									FailedBecauseMoreThanOneDonorProfile = false,
									DonateAnonymously = false,
									Status = ""
								};
							})
						},
							new ReactionConfiguration
						{
							Trigger = new ReactionTriggerConfiguration(nameof(DonorProfileID)),
							ReactionMethod = MethodConfiguration.ReactionLambdaMethod("SetAPEByDonorProfileDefault", parameters =>
							{
								// Copies the chosen profile's actual giving name into GivingName.
								// A null ID or an unknown profile yields a null GivingName.
								var dpid = parameters.GetValueOr<Guid?>(nameof(DonorProfileID));

								if (dpid.HasValue)
								{
									var dp = DonorProfile.App.GetFull(dpid.Value);
								    if (dp != null)
								    {
								        return new
								        {
                                            GivingName = dp.ActualGivingName
								        };
								    }
								}
								return new
								{
									GivingName = (string)null
								};
							})
						},
                        new ReactionConfiguration
							{
								Trigger = new ReactionTriggerConfiguration
								{
									PropertyNames = new List<string>{nameof(DonationTemplateID)}
								},
								ReactionMethod = MethodConfiguration.ReactionLambdaMethod("Donation Template Calc", parameters =>
								{
									// Copies defaults from the selected donation template into the
									// fund, appeal, campaign and custom form group.
									// MetaDataGroupID is also the property that the custom form
									// subview watches through its Changed data awareness.
									var dtid = parameters.GetValueOr<Guid?>(nameof(DonationTemplateID));

									if (dtid.HasValue)
									{
										var dp = DonationTemplate.App.GetFull(dtid.Value);
										if (dp != null) return new
										{
											FundID = dp.FundID,
											DonationAppealID = dp.DonationAppealID,
											DonationCampaignID = dp.DonationCampaignID,
											MetaDataGroupID = dp.MetaDataGroupID
										};
									}
									// With no template, or one that cannot be loaded, the result
									// carries only FundID, cleared.
									return new
									{
										FundID = (Guid?)null
									};
								})
							}

					};
					return layout;
				}

				/// <summary>
				/// Static and independent of instance state. The RecurType radio chooses between
				/// two sub field sets shown through VisibleWhenEquals. "Periodic" shows the amount,
				/// a whole-number count of at least 1 and an interval unit. "DaysOfMonth" shows the
				/// amount and a days-of-month field. Both bind Amount, so at most one of the two
				/// Amount inputs is shown for a given RecurType.
				/// </summary>
				public static FieldSetConfiguration GetTheScheduleFieldSet()
				{
					return new FieldSetConfiguration
					{
						Label = LabelConfiguration.TextOnly("Amount and Recurring Schedule"),
						Items = new List<LayoutFieldConfiguration>
						{
							FieldConfiguration.Auto("StartDate"),
							new RadioGroupConfiguration
							{
								PropertyName = "RecurType",
								Items = new RecurringGiftScheduleTypePickList().GetItems(null),
								DontAddLabel = true,
								CssClass = "tw-subfieldset-spacer"
							},
							new FieldSetConfiguration
							{
								CssClass = "tw-subfieldset-level2",
								Label = LabelConfiguration.TextOnly("Schedule"),
								Items = new List<LayoutFieldConfiguration>
								{
									new Fast.Horizontal(new Fast.Fields.Horizontal
									{
										{ FieldConfiguration.MoneyField("Amount", "Amount to Donate each time", new MoneyFieldConfiguration { AllowNegative = false }), 4 },
										{ FieldConfiguration.NumberField("RecurEveryCount", "Donate Every", new NumberFieldConfiguration { AllowDecimals = false, AllowNegatives = false, MinValue = 1 }), 2 },
										{ new RadioGroupConfiguration { Label = LabelConfiguration.TextOnly("null"), PropertyName = "RecurEveryInterval", Items = new RecurringUnitsPickList().GetItems(null) }, 6 }
									})
								},
								DataAwareness = new DataAwareChangeConfiguration
								{
									PropertyName = "RecurType",
									Type = DataAwareChangeTypeEnum.VisibleWhenEquals,
									Value = "Periodic"
								}
							},
							new FieldSetConfiguration
							{
								CssClass = "tw-subfieldset-level2",
								Label = LabelConfiguration.TextOnly("Schedule Days of the Month"),
								Items = new List<LayoutFieldConfiguration>
								{
									new FH(new FFH
									{
										{ FieldConfiguration.MoneyField("Amount", "Amount to Donate each time", new MoneyFieldConfiguration { AllowNegative = false }), 4 },
										{ FieldConfiguration.Auto("DaysOfMonth").WithSize(SizeConfiguration.WidthValue(100)).WithLabel(LabelConfiguration.TextOnly("Donate Monthly on these days of the month (must be between 1 and 28, enter multiple days separated by commas like this: 1, 15)")), 8 }
									})
								},
								DataAwareness = new DataAwareChangeConfiguration
								{
									PropertyName = "RecurType",
									Type = DataAwareChangeTypeEnum.VisibleWhenEquals,
									Value = "DaysOfMonth"
								}
							}
						}
					};
				}

				/// <summary>
				/// Expects a FormConfiguration; any other layout makes form null, and the toolbar
				/// calls then fail. It removes CheckSubscriptions, RecalcNextRecurDates and New
				/// from the top toolbar. A double click on the first grid in the form's items then
				/// runs the Edit command.
				/// </summary>
				public LayoutConfiguration ChangeForDonorProfileForm(LayoutConfiguration layout)
				{
					var form = layout as FormConfiguration;
					Galsanex.Common.Admin.Views.Extensions.RemoveBy(form.TopToolbar, nameof(CheckSubscriptions));
					Galsanex.Common.Admin.Views.Extensions.RemoveBy(form.TopToolbar, nameof(RecalcNextRecurDates));
					Galsanex.Common.Admin.Views.Extensions.RemoveBy(form.TopToolbar, "New");
					var grid = Galsanex.Common.Admin.Views.Extensions.GetFirstGrid(form.Items);
					grid.DoubleClickPropertyName = "Edit";
					return form;
				}

		/// <summary>
		/// Title of the parent record, also listed in the new form's data fields.
		/// </summary>
		[DataField]
		[Sortable]
		[Searchable]
		[DoNotEncode]
		[NiceName("Item Title")]
		public string ParentTitle { get; set; }


		/// <summary>
		/// Display name of the parent's system class.
		/// </summary>
		[DataField]
		[Sortable]
		[Searchable]
		[NiceName("Item Type")]
		public string ParentSystemClassTitle { get; set; }


		/// <summary>
		/// Derived from ParentSystemClassID on the transform object through TraitHelper, so it
		/// follows the donor type. The setter ignores any assignment.
		/// </summary>
		[DataField]
		public Type EditorViewType
		{ 
			get
			{
				var r = this.GetFromTransformObject<int?>(nameof(ParentSystemClassID));
				return  TraitHelper.GetEditorViewType(r);
			}

			set
			{
				// No-op for pure runtime components
			}
		}

		/// <summary>
		/// Constant command name, "EDIT". Unlike its neighbours, it has no setter.
		/// </summary>
		[DataField]
		public string EditParentCommand
		{
			get {
				return "EDIT";
			}

			
		}
		[DataField]
		public string MapParentIDToOnEdit
		{
			get
			{
				
				// Returns the first primary key name of the parent's type. For example, this lets
				// an edit map ParentID onto that type's key. The result is null when the class ID
				// is missing, the type is unknown, or it is not an IGalsanexLinqObject.
				var r = this.GetFromTransformObject<int?>(nameof(ParentSystemClassID));
				if (r.HasValue)
				{
				    // Activator.CreateInstance needs a public parameterless constructor on the
				    // resolved type; without one it throws rather than returning null. The
				    // instance is created only to read PrimaryKeyNames.
				    var t = SystemClass.App.GetType(r.Value);
				    var o = (t != null ? Activator.CreateInstance(t) : null) as IGalsanexLinqObject;

				    if (o != null)
				    {
				        var pkn = o.PrimaryKeyNames;
				        if (pkn.Length > 0) return pkn[0];
				    }
				}
				return null;
			}
		
			set
			{ 
			   // No-op for pure runtime components
			}
		}
	}
}
