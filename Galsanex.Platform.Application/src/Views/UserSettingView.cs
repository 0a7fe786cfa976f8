/*
 * Defines an admin view where the signed-in user sees and changes their default current term.
 * Populate loads the stored term into a UserSetting, which is shown by the FORM layout in a Terms
 * tab. Save reads the posted CurrentTerm value and stores it, and SaveAndClose reuses Save but
 * also closes the view. Each property builds a new configuration every time it is read.
 */
using Galsanex.Common.Admin.Views;
using Galsanex.Common.Lib;
using Galsanex.Common.Lib.Validation;
using Galsanex.Platform.Application.UserSettings;

namespace Galsanex.Platform.Application.Views
{
    public class UserSettingView : ViewConfiguration
    {
        /// <summary>
        /// The pick-list attribute lets the field be chosen from a list of terms rather than typed
        /// as a raw Guid.
        /// </summary>
        [DataField]
		[NiceName("Default Current Term to use in Admin")]
		[Term.TermPickList]
        public System.Guid? CurrentTerm { get; set; }

        public StateConfiguration Populate => new StateConfiguration
        {
            Command = "GRID",
            LayoutCommand = "FORM",
            Label = LabelConfiguration.TextOnly("User Settings"),
            Method = MethodConfiguration.LambdaMethod(p => {

                var user = PermissionHelper.GetUser();
                if (user == null) return null;

                var providerUserKey = (System.Guid)user.ProviderUserKey;
                var userName = providerUserKey.ToString();

                return new UserSetting()
                {
                    CurrentTerm = Platform.Application.UserSettings.CurrentTerm.GetValue(),
                };
            })
        };

        public ActionConfiguration Save => new ActionConfiguration
        {
            Command = "SAVE",
            CausesDataChange = true,
            Label = LabelConfiguration.TextAndIcon("Save", "tw-icon-save"),
            Dirty = new DirtyConfiguration
            {
                DisableUntil = true
            },
            ResetDirty = true,
            Selection = SelectionConfiguration.IsRequiredAndAutoSelectFirst(),
            Mask = "Saving Your User Settings...",
            Method = MethodConfiguration.LambdaMethod(p =>
            {
                // Reconcile runs before the new term is stored.
                Galsanex.Platform.Application.Setting.App.Reconcile();

                // If the request carries no CurrentTerm value, null is stored.
                Platform.Application.UserSettings.CurrentTerm.SetValue(p.GetValueOr<System.Guid?>("CurrentTerm", null));

                return ValidationResult.Successful;
            })
        };

        public virtual ActionConfiguration SaveAndClose
        {
            get
            {
                // Save is expression-bodied, so this is a fresh instance; changing it here leaves
                // the plain Save action untouched.
                var a = Save;
                a.Command = "SAVEANDCLOSE";
                a.Label = LabelConfiguration.TextAndIcon("Save and Close", "tw-icon-saveandclose");
                a.Close = true;
                a.HideWhenTransactional = false;
                return a;
            }
        }

        public ActionConfiguration Close => ActionLibrary.Close("Close", "Cancel");

        /// <summary>
        /// The layout command matches Populate's LayoutCommand, and the toolbar refers to the Save
        /// action by its property name.
        /// </summary>
        public LayoutConfiguration Form => new FormConfiguration
        {
            LayoutCommand = "FORM",
            DataFields = new System.Collections.Generic.List<string>
            {
				"CurrentTerm",
            },
            TopToolbar = new System.Collections.Generic.List<ToolbarItemConfiguration>
            {
				ToolbarItemConfiguration.Action("Save"),
            },
            Items = new System.Collections.Generic.List<LayoutFieldConfiguration>
            {
                FieldConfiguration.TemplateField("These are your personal User Settings."),

				new TabItemConfiguration
				{
					Closable = false,
					Padding = 10,
					Label = LabelConfiguration.TextOnly("Terms"),
					Items = new System.Collections.Generic.List<LayoutFieldConfiguration>
					{
						FieldConfiguration.Auto("CurrentTerm"),
					}
				}
            }
        };
    }
}
