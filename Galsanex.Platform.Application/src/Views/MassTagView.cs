/*
 * Tags many records of one system class in a single operation. The MASSTAG state opens a window
 * seeded with one preview record, built either from explicitly passed objects, whose primary keys
 * become ParentIDs, or by re-running the source view's state method with the caller's query
 * modifiers to get a total count. The MASSTAGFORM layout shows that count with the class name and
 * lets the user choose a tag name and active flag. DOMASSTAG repeats the same branching and hands
 * either the ID list or the source state method plus modifiers to Tag.App.MassTag.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Galsanex.Common.Admin.Views;
using Galsanex.Common.Lib;
using Galsanex.Common.Lib.Application;

namespace Galsanex.Platform.Application.Views
{
	public class MassTagView : ViewConfiguration
	{
		[DataField]
		public Int32 ParentSystemClassID { get; set; }

		[DataField]
		public String ParentSystemClassTitle
		{
			get
			{
				// The title is read from the transform object's ParentSystemClassID rather than
				// this object's property, and is null when that value is absent.
				if (GetFromTransformObject<Int32?>("ParentSystemClassID") is Int32 systemClassID)
					return SystemClass.App.GetNiceName(systemClassID);
				return null;
			}
			// Assigned values are discarded, so the title always comes from ParentSystemClassID.
			set
			{
			}
		}

		/// <summary>
		/// Filled only on the explicit-object path; it stays empty when the selection comes from a
		/// query.
		/// </summary>
		public List<Guid> ParentIDs { get; set; }

		[DataField]
		public Int32 Count { get; set; }

		[DataField]
		public QueryModifierConfiguration Modifiers { get; set; }

		[DataField]
		[NiceName("Tag")]
		[PicklistField(PicklistName = typeof(TagNamePickList), Mode = PicklistMode.Normal, AllowNew = true)]
		public String TagName { get; set; }

		[DataField]
		[NiceName("Active")]
		public Boolean Active { get; set; }

		public StateConfiguration MassTag
		{
			get
			{
				var state = new StateConfiguration
				{
					Command = "MASSTAG",
					LayoutCommand = "MASSTAGFORM",
					Label = LabelConfiguration.TextOnly("Mass Tag"),
					CanAcceptSelectAll = true,
					Launch = LaunchConfiguration.Window,
					Method = MethodConfiguration.LambdaMethod
					(p =>
					{
						int? parentSystemClassID = p.GetValueOr<Int32?>("ParentSystemClassID");
						if (!parentSystemClassID.HasValue)
							throw new Exception("A ParentSystemClassID is required to use Mass Tag!");
						int count = 0;
						QueryModifierConfiguration modifiers = null;
						var parentIDs = new List<Guid>();
						var massTagObjects = p.GetValueOr<Object[]>("MassTag");
						// Each passed object is wrapped in a ParameterDictionary and only its
						// first primary key is read; objects without a Guid under that key are
						// skipped, so five objects with four valid keys give Count 4.
						if (massTagObjects is not null && massTagObjects.Length > 0)
						{
							Type systemClassType = SystemClass.App.GetType(parentSystemClassID.Value);
							// The instance exists only to read PrimaryKeyNames, so the class type
							// needs a parameterless constructor and must implement
							// IGalsanexLinqObject.
							var lo = Activator.CreateInstance(systemClassType) as IGalsanexLinqObject;
							string primaryKeyName = lo.PrimaryKeyNames[0];
							foreach (var massTagObject in massTagObjects)
							{
								var pd = new ParameterDictionary(massTagObject);
								if (pd.GetValueOr<Guid?>(primaryKeyName) is Guid id)
									parentIDs.Add(id);
							}
							count = parentIDs.Count;
						}
						else
						{
							// With no explicit objects the selection is treated as the whole
							// result of the source view, so FromView must parse into a view, state
							// and layout.
							string fromView = p.GetValueOr<String>("FromView");
							if (String.IsNullOrEmpty(fromView))
								throw new Exception("The FromView is required when using Mass Tag!");
							ViewConfiguration.ParseFromView(fromView, out var view, out var state, out var layout);
							if (view is null)
								throw new Exception($"A View could not be derived in MassTag! ({fromView})");
							if (state is null)
								throw new Exception($"A State could not be derived in Mass Tag! ({fromView})");
							if (layout is null)
								throw new Exception($"A Layout could not be derived in Mass Tag! ({fromView})");
							modifiers = p.GetValueOr<QueryModifierConfiguration>("Modifiers");
							// Search modifiers are adjusted against the source view and layout
							// before the query is re-run.
							var queryModifier = modifiers.GetModifierTokenFrom();
							if (queryModifier is not null)
							{
								queryModifier = ActionRequestConfiguration.AdjustSearches(modifiers, queryModifier, view, layout);
							}
							var parameters = new ParameterDictionary();
							parameters.AddQueryModifiers(queryModifier);
							// The source state's method is invoked only to read the paged total; a
							// result that is not an IPagedResult gives Count 0.
							var result = state.Method.Invoke(parameters) as IPagedResult;
							count = result == null ? 0 : result.GetTotal();
						}
						// One record seeds the form with a blank tag name and Active set to true;
						// Modifiers stays null on the explicit-object path.
						return new List<Object>
						{
							new
							{
								TagName = "",
								Active = true,
								Count = count,
								Modifiers = modifiers,
								ParentSystemClassID = p.GetValueOr<Int32?>("ParentSystemClassID", -666),
								ParentIDs = parentIDs
							}
						};
					})
				};
				return state;
			}
		}

		public ActionConfiguration DoMassTag
		{
			get
			{
				// Changes are declared against TagJoin and Tag, and the window closes after the
				// action runs.
				var action = new ActionConfiguration
				{
					Command = "DOMASSTAG",
					Selection = SelectionConfiguration.IsRequiredAndAutoSelectFirst(),
					IgnoreParameters = new List<string> { "MassTag" },
					Method = MethodConfiguration.LambdaMethod
					(p =>
					{
						int? parentSystemClassID = p.GetValueOr<Int32?>("ParentSystemClassID");
						if (!parentSystemClassID.HasValue)
							throw new Exception("A ParentSystemClassID is required to use Mass Tag!");
						string tagName = p.GetValueOr<String>("TagName");
						// Active defaults to true when the form does not send it.
						bool active = p.GetValueOr("Active", true);
						if (p.GetValueOr<Object[]>("ParentIDs") is Object[] parentIDsObjects && parentIDsObjects.Length > 0)
						{
							// Each ID is parsed from its string form, so a value that is not a
							// Guid string throws.
							var parentIDs = parentIDsObjects.Select(x => new Guid(x.ToString())).ToList();
							return Tag.App.MassTag(parentIDs, parentSystemClassID.Value, tagName, active);
						}
						else
						{
							string fromView = p.GetValueOr<String>("FromView");
							if (String.IsNullOrEmpty(fromView))
								throw new Exception("The FromView is required when using Mass Tag!");
							ViewConfiguration.ParseFromView(fromView, out var view, out var state, out var layout);
							if (view is null)
								throw new Exception($"A View could not be derived in MassTag! ({fromView})");
							if (state is null)
								throw new Exception($"A State could not be derived in Mass Tag! ({fromView})");
							if (layout is null)
								throw new Exception($"A Layout could not be derived in Mass Tag! ({fromView})");
							var modifiers = p.GetValueOr<QueryModifierConfiguration>("Modifiers");
							var queryModifier = modifiers.GetModifierTokenFrom();
							if (queryModifier is not null)
							{
								queryModifier = ActionRequestConfiguration.AdjustSearches(modifiers, queryModifier, view, layout);
							}
							var parameters = new ParameterDictionary();
							parameters.AddQueryModifiers(queryModifier);
							// On the query path the targets are resolved by Tag.App.MassTag from
							// the source state method and modifiers, not from a fixed ID list.
							Type parentType = SystemClass.App.GetType(parentSystemClassID.Value);
							return Tag.App.MassTag(parentType, state.Method, queryModifier, tagName, active);
						}
					}),
					Label = LabelConfiguration.TextAndIcon("Go", "tw-icon-saveandclose"),
					CausesDataChange = true,
					OperatingOnTypes = new List<Type>
					{
						typeof(TagJoin),
						typeof(Tag)
					},
					Close = true
				};
				return action;
			}
		}

		/// <summary>
		/// The Close action is shown to the user as Cancel.
		/// </summary>
		public ActionConfiguration Close { get { return ActionLibrary.Close("Close", "Cancel"); } }


		public LayoutConfiguration MassTagForm
		{
			get
			{
				// ParentIDs, Modifiers and ParentSystemClassID ride along in the form record so
				// DoMassTag can read them back, while only TagName and Active are editable and the
				// header interpolates Count and the class title.
				var form = new FormConfiguration
				{
					LayoutCommand = "MASSTAGFORM",
					IgnoreDirty = true,
					DataFields = new List<string>
					{
						"TagName",
						"Active",
						"Count",
						"Modifiers",
						"ParentSystemClassTitle",
						"ParentSystemClassID",
						"ParentIDs",
					},
					Label = LabelConfiguration.TextOnly("Mass Tagging"),
					TopToolbar = new List<ToolbarItemConfiguration>
					{
						ToolbarItemConfiguration.Action("DoMassTag"),
						ToolbarItemConfiguration.Action("Close")
					},
					Items = new List<LayoutFieldConfiguration>
					{
						FieldConfiguration.TemplateField("<h3>Mass tag {{Count}} {{ParentSystemClassTitle}} with the following tag:</h3>"),
						FieldConfiguration.Auto("TagName"),
						FieldConfiguration.Auto("Active")
					}
				};
				return form;
			}
		}
	}
}
