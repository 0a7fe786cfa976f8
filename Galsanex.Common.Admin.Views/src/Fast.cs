/*
 * Builds layout configurations for admin forms through short helpers: a fluent fieldset builder,
 * list types filled by collection initializers, and a horizontal container. Property names become
 * automatic field configurations, and Fields.Horizontal rows turn into Fast.Horizontal containers
 * wherever one layout item is expected. The Clickable overloads form a chain: each one calls the
 * next smaller one, then sets more keyboard behaviour on the field items. A quick-set property can
 * then switch between a display template and an editor row, and Template.Editable pairs those two
 * halves on the value "On".
 */
namespace Galsanex.Common.Admin.Views
{
	using System;
	using System.Collections.Generic;
	using System.Linq;
	using Galsanex.Common.Lib;

	public static class Fast
	{
		/// <summary>
		/// FlexFieldset(flex).OfInlineLists(perRow).Containing(forEachGroup: box): a fieldset of the
		/// given flex holding an inline list over the form's rows, each row drawn as the box, a new
		/// line after every perRow boxes.
		/// </summary>
		public static FlexFieldsetBuilder FlexFieldset(int Flex) => new FlexFieldsetBuilder { Flex = Flex };
		/// <summary>
		/// Holds Flex and PerRow between the fluent calls, and Containing reads both, so
		/// OfInlineLists must be called before Containing or PerRow stays 0.
		/// </summary>
		public class FlexFieldsetBuilder
		{
			public int Flex { get; set; }
			public int PerRow { get; set; }
			public FlexFieldsetBuilder OfInlineLists(int PerRow) { this.PerRow = PerRow; return this; }
			/// <summary>
			/// The single forEachGroup box is the inline list's only item. PerRow 3 gives
			/// NthListItemNumber 3 and BreakOnNthListItem true, while PerRow 0 or below turns line
			/// breaking off.
			/// </summary>
			public LayoutFieldConfiguration Containing(LayoutFieldConfiguration forEachGroup) => new FieldSetConfiguration
			{
				Size = SizeConfiguration.FlexValue(Flex),
				Items = new List<LayoutFieldConfiguration>
				{
					new InlineListConfiguration
					{
						Items = new List<LayoutFieldConfiguration> { forEachGroup },
						NthListItemNumber = PerRow,
						BreakOnNthListItem = PerRow > 0
					}
				}
			};
		}

		#region Fields
		/// <summary>
		/// Lets a field list be written as a collection initializer, where a bare string adds an
		/// automatic field and a nested list is flattened into this one.
		/// </summary>
		public class Fields : List<LayoutFieldConfiguration>
		{
			public void Add(string PropertyName)
			{
				this.Add(FieldConfiguration.Auto(PropertyName));
			}
			public void Add(List<LayoutFieldConfiguration> Fields)
			{
				this.AddRange(Fields);
			}
			public static LayoutFieldConfiguration Auto(string PropertyName)
			{
				return FieldConfiguration.Auto(PropertyName);
			}

			#region Horizontal
			/// <summary>
			/// Every overload sets a flex so the fields share the row's width; those given only a
			/// name get flex 1, so they split the width equally.
			/// </summary>
			public class Horizontal : List<LayoutFieldConfiguration>
			{
				public void Add(Int32 LabelWidth, string PropertyName)
				{
					base.Add(FieldConfiguration.Auto(PropertyName).WithLabelWidth(LabelWidth).Flex(1));
				}
				public void Add(string PropertyName)
				{
					base.Add(FieldConfiguration.Auto(PropertyName).Flex(1));
				}
				public void Add(string PropertyName, Int32 Flex)
				{
					base.Add(FieldConfiguration.Auto(PropertyName).Flex(Flex));
				}
				public void Add(FieldConfiguration Field, Int32 Flex)
				{
					base.Add(Field.Flex(Flex));
				}
				/// <summary>
				/// Containers take their flex through WithSize and a flex SizeConfiguration, not
				/// through the Flex call used for fields.
				/// </summary>
				public void Add(ContainerConfiguration Field, Int32 Flex)
				{
					base.Add(Field.WithSize(SizeConfiguration.FlexValue(Flex)));
				}
				/// <summary>The row as one horizontal container that shows or hides as a whole.</summary>
				public ContainerConfiguration WithDataAwareness(DataAwareChangeConfiguration aware)
				{
					return new Fast.Horizontal(this.ToArray()).WithDataAwareness(aware);
				}
				public ContainerConfiguration WithCssClass(string CssClass)
				{
					return new Fast.Horizontal(this.ToArray()).WithCssClass(CssClass);
				}
				/// <summary>The row stands where one layout item is expected, as one horizontal container.</summary>
				public static implicit operator LayoutFieldConfiguration(Horizontal Row)
				{
					return new Fast.Horizontal(Row.ToArray());
				}
				/// <summary>The row as one horizontal container as high as its fields, not a full-height row.</summary>
				public ContainerConfiguration ToHalfHeightWrapper()
				{
					return new Fast.Horizontal(this.ToArray()).WithSize(SizeConfiguration.Anchor95.WithAutoHeight());
				}
			}
			#endregion

			#region Template
			/// <summary>
			/// Reports itself as a container type; its useful members are the static factories
			/// below, which return ordinary containers and lists.
			/// </summary>
			public class Template : LayoutFieldConfiguration
			{
				#region Clickable
				/// <summary>
				/// Shows the template at flex 90, and clicking it quick-sets QuicksetPropertyName
				/// to Value and focuses FocusOnField. The row hides when the property equals Value
				/// if HideOn is true, and otherwise shows only then.
				/// </summary>
				public static ContainerConfiguration Clickable(string QuicksetPropertyName, string Value, bool HideOn, string FocusOnField, string Template)
				{
					LayoutFieldConfiguration tField = FieldConfiguration.TemplateField(Template).Flex(90).WithQuickSet(QuicksetPropertyName, Value, FocusOnField);

					ContainerConfiguration c = ContainerConfiguration.Horizontal(SizeConfiguration.Anchor95, new List<LayoutFieldConfiguration> { tField });
					ContainerConfiguration ret = c.WithDataAwareness(
						new DataAwareChangeConfiguration
						{
							Type = (HideOn ? DataAwareChangeTypeEnum.Hide : DataAwareChangeTypeEnum.Show),
							PropertyName = QuicksetPropertyName,
							Value = Value
						}
					).WithMouseOverClass("tw-form-item-nice-list").WithCssClass("tw-fast-nice-list-item");

					return ret;
				}
				#endregion
				#region Editable
				public override LayoutFieldType Type { get { return LayoutFieldType.Container; } }
				public static List<LayoutFieldConfiguration> Editable(string QuicksetPropertyName, string TemplateHtml, string FocusOnEditPropertyName, string[] LiteSavePropertyNames, List<LayoutFieldConfiguration> EditorFields)
				{
					return Editable(QuicksetPropertyName, TemplateHtml, FocusOnEditPropertyName, LiteSavePropertyNames, EditorFields, null);
				}
				/// <summary>
				/// The first item is the template, hidden while the property is "On". The second is
				/// the editor row, shown while it is "On": ESC sets the property to "Off" and
				/// reverts the form, and Enter fires the "Save" action. A null SaveAndCancelFlex
				/// adds no buttons.
				/// </summary>
				public static List<LayoutFieldConfiguration> Editable(string QuicksetPropertyName, string TemplateHtml, string FocusOnEditPropertyName, string[] LiteSavePropertyNames, List<LayoutFieldConfiguration> EditorFields, int? SaveAndCancelFlex)
				{
					return new List<LayoutFieldConfiguration>
						{
							Clickable(QuicksetPropertyName, "On", true, FocusOnEditPropertyName, TemplateHtml),
							Fast.Horizontal.Clickable(QuicksetPropertyName, "On", false, "Off", true, "Save", LiteSavePropertyNames, EditorFields, SaveAndCancelFlex)
						};
				}
				#endregion
			}
			#endregion

		}
		#endregion Fields

		#region Fieldsets
		public class Fieldset : List<LayoutFieldConfiguration>
		{
		}
		#endregion Fieldsets

		#region H: Horizontal
		/// <summary>
		/// Implements IEnumerable and Add so collection initializer syntax works, and both
		/// enumeration and every Add go straight to Items.
		/// </summary>
		public class Horizontal : ContainerConfiguration, IEnumerable<LayoutFieldConfiguration>
		{
			#region Constructor
			/// <summary>
			/// Empty row, filled by a collection initializer, or a row of the given items.
			/// </summary>
			public Horizontal() : this(new List<LayoutFieldConfiguration>()) { }
			public Horizontal(params LayoutFieldConfiguration[] Items) : this(Items.ToList()) { }
			public void Add(LayoutFieldConfiguration Item) { this.Items.Add(Item); }
			// Names become automatic fields with flex 1, and a list adds its fields, as in Fields.Horizontal.
			public void Add(string PropertyName) { this.Items.Add(FieldConfiguration.Auto(PropertyName).Flex(1)); }
			public void Add(List<LayoutFieldConfiguration> Fields) { this.Items.AddRange(Fields); }
			// A Fields.Horizontal row (which also stands for one item) is taken as the row's list, as before.
			public Horizontal(Fields.Horizontal Items) : this((List<LayoutFieldConfiguration>)Items) { }
			public void Add(Fields.Horizontal Fields) { this.Items.AddRange(Fields); }
			public IEnumerator<LayoutFieldConfiguration> GetEnumerator() { return this.Items.GetEnumerator(); }
			System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator() { return GetEnumerator(); }
			#region    1-Item List
			/// <summary>
			/// Keeps the given list itself as Items, so later Adds change the caller's list too,
			/// and the row's width defaults to Anchor95.
			/// </summary>
			public Horizontal(List<LayoutFieldConfiguration> Items)
			{
				this.ContainerType = ContainerType.Horizontal;
				this.Items = Items;
				this.Size = SizeConfiguration.Anchor95;
			}
			/// <summary>
			/// Runs the main constructor first and then replaces its Anchor95 size with the given
			/// anchor value.
			/// </summary>
			public Horizontal(List<LayoutFieldConfiguration> Items, int AnchorValue) :
			this(Items)
			{
				this.Size = SizeConfiguration.AnchorValue(AnchorValue);
			}
			#endregion
			#endregion

			#region Static Helpers
			/// <summary>
			/// Hides the labels of the row's fields and ties its visibility to QuicksetPropertyName
			/// equalling Value.
			/// </summary>
			public static ContainerConfiguration Clickable(string QuicksetPropertyName, string Value, bool HideOn, List<LayoutFieldConfiguration> Items)
			{
				ContainerConfiguration c = ContainerConfiguration.Horizontal(SizeConfiguration.Anchor95, Items).WithHideLabels();
				c.WithDataAwareness(
					new DataAwareChangeConfiguration
						{
							Type = (HideOn ? DataAwareChangeTypeEnum.Hide : DataAwareChangeTypeEnum.Show),
							PropertyName = QuicksetPropertyName,
							Value = Value
						}
				);
				return c;
			}
			/// <summary>
			/// Only direct FieldConfiguration items get the ESC quick-set to ESCValue; other items,
			/// such as nested containers, are skipped without looking inside them.
			/// </summary>
			public static ContainerConfiguration Clickable(string QuicksetPropertyName, string Value, bool HideOn, string ESCValue, bool Revert, List<LayoutFieldConfiguration> Items)
			{
				var o = Clickable(QuicksetPropertyName, Value, HideOn, Items);
				foreach (var i in Items)
				{
					FieldConfiguration fc = i as FieldConfiguration;
					if (fc != null)
					{
						if (Revert) { fc.FormRevertOnESC = true; }
						fc.OnESCDoQuickSet = new ParameterDictionary().AddTo(QuicksetPropertyName, ESCValue);
					}
				}
				return o;
			}
			/// <summary>
			/// Enter on each direct field fires the action named by ENTERActionPropertyName, on top
			/// of the ESC setup from the overload it calls.
			/// </summary>
			public static ContainerConfiguration Clickable(string QuicksetPropertyName, string Value, bool HideOn, string ESCValue, bool Revert, string ENTERActionPropertyName, List<LayoutFieldConfiguration> Items)
			{
				var o = Clickable(QuicksetPropertyName, Value, HideOn, ESCValue, Revert, Items);
				foreach (var i in Items)
				{
					FieldConfiguration fc = i as FieldConfiguration;
					if (fc != null)
					{
						fc.FireActionOnENTER = ENTERActionPropertyName;
					}
				}
				return o;
			}
			/// <summary>
			/// A null LiteActionProperties becomes an empty parameter list, so every field always
			/// gets a list.
			/// </summary>
			public static ContainerConfiguration Clickable(string QuicksetPropertyName, string Value, bool HideOn, string ESCValue, bool Revert, string ENTERActionPropertyName, string[] LiteActionProperties, List<LayoutFieldConfiguration> Items)
			{
				var o = Clickable(QuicksetPropertyName, Value, HideOn, ESCValue, Revert, ENTERActionPropertyName, Items);
				foreach (var i in Items)
				{
					FieldConfiguration fc = i as FieldConfiguration;
					if (fc != null)
					{
						fc.LiteActionOnENTERParameters = (LiteActionProperties ?? new string[] { }).ToList();
						fc.DoESCQuickSetAndResetLiteActionOnENTER = true;
					}
				}
				return o;
			}
			/// <summary>
			/// When SaveAndCancelFlex is set, Save and Cancel buttons are appended to the caller's
			/// Items list before delegating. Any of them that are FieldConfiguration therefore also
			/// get the ESC and Enter settings, and both buttons quick-set the property to ESCValue.
			/// </summary>
			public static ContainerConfiguration Clickable(string QuicksetPropertyName, string Value, bool HideOn, string ESCValue, bool Revert, string ENTERActionPropertyName, string[] LiteActionProperties, List<LayoutFieldConfiguration> Items, int? SaveAndCancelFlex)
			{
				if (SaveAndCancelFlex != null)
				{
					Items.Add(FieldConfiguration.Button("Save")
								.WithLabel(LabelConfiguration.IconOnly("tw-icon-save"))
								.WithCssClass("tw-nice-button btn-minier")
								.Flex((int)SaveAndCancelFlex)
								.WithQuickSet(QuicksetPropertyName, ESCValue, null)
					);
					Items.Add(	FieldConfiguration.QuickSetButton(QuicksetPropertyName, ESCValue, LabelConfiguration.IconAndQtip("tw-icon-cancel","Cancel"))
								.WithCssClass("tw-nice-button btn-minier")
								.Flex((int)SaveAndCancelFlex)
					);
				}
				return Clickable(QuicksetPropertyName, Value, HideOn, ESCValue, Revert, ENTERActionPropertyName, LiteActionProperties, Items);
			}
			#endregion


		} //end class
		#endregion
	}
}
