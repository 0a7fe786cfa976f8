/*
 * Builds a multi-part form template view with two extra state and layout pairs, one for intro text
 * and one for success text. Each state getter takes New or Edit and sets its Command from nameof,
 * plus a LayoutCommand formed by appending "FORM". Each layout getter takes NewForm and sets the
 * same LayoutCommand, which is what ties a state to its layout. The new layouts strip fields from
 * the inherited items. The edit layouts copy those stripped item lists, so each new/edit pair
 * shows the same fields.
 */
namespace Galsanex.Platform.Application.Views
{
    using Common.Admin.Views;
    using Common.Lib;
    using Common.Lib.Application;
    using Common.Lib.Linq;
    using System;

    public class MultiPartFormsTemplateView : TemplateView
    {
        public override int? TemplateSystemClassID => new MultiPartForm().GetSystemClassId();


        public override LabelConfiguration NewFormLabel => LabelConfiguration.TextOnly("Add New Multi Part Form Template");

        public override LabelConfiguration EditFormLabel => LabelConfiguration.TextOnly("Edit Multi Part Form Html Template");


        /// <summary>
        /// Intro-creation state: Command "NEWINTRO" and LayoutCommand "NEWINTROFORM".
        /// </summary>
        public StateConfiguration NewIntro
        {
            get
            {
                var defaultval = New;

                defaultval.Command = nameof(NewIntro).ToUpper();
                defaultval.LayoutCommand = defaultval.Command + "FORM";

                return defaultval;
            }
        }

        public LayoutConfiguration NewIntroForm
        {
            get
            {
                var defaultval = NewForm;

                // Matches the LayoutCommand of NewIntro, "NEWINTROFORM"; the state finds this
                // layout only while the two strings agree.
                defaultval.LayoutCommand = nameof(NewIntro).ToUpper() + "FORM";

                defaultval.Label = LabelConfiguration.TextOnly("Create new Multi Part Form Template");
                // Removes the class-id field, the field named "Active" and every Fast.Horizontal
                // item from the inherited items.
                defaultval.Items.RemoveBy(nameof(TemplateSystemClassID));
                defaultval.Items.RemoveBy("Active");
                defaultval.Items.RemoveBy(x => x is Common.Admin.Views.Fast.Horizontal);

                return defaultval;
            }
        }

        /// <summary>
        /// Intro-edit state: Command "EDITINTRO" and LayoutCommand "EDITINTROFORM".
        /// </summary>
        public StateConfiguration EditIntro
        {
            get
            {
                var defaultval = Edit;

                defaultval.Command = nameof(EditIntro).ToUpper();
                defaultval.LayoutCommand = defaultval.Command + "FORM";

                return defaultval;
            }
        }
        public LayoutConfiguration EditIntroForm
        {
            get
            {
                // Starts from NewForm, not an edit layout; the label and command are then
                // replaced, and the items come from NewIntroForm.
                var defaultval = NewForm;

                defaultval.LayoutCommand = nameof(EditIntro).ToUpper() + "FORM";
                defaultval.Label = LabelConfiguration.TextOnly("Edit Introduction Text for Inquiry Template");
              
                // Reuses the reduced item list from NewIntroForm, so intro creation and intro
                // editing show the same fields.
                defaultval.Items = NewIntroForm.Items;

                return defaultval;
            }
        }

        /// <summary>
        /// Success-creation state: Command "NEWSUCCESS" and LayoutCommand "NEWSUCCESSFORM".
        /// </summary>
        public StateConfiguration NewSuccess
        {
            get
            {
                var defaultval = New;

                defaultval.Command = nameof(NewSuccess).ToUpper();
                defaultval.LayoutCommand = defaultval.Command + "FORM";

                return defaultval;
            }
        }

        public LayoutConfiguration NewSuccessForm
        {
            get
            {
                var defaultval = NewForm;

                defaultval.LayoutCommand = nameof(NewSuccess).ToUpper() + "FORM";

                defaultval.Label = LabelConfiguration.TextOnly("Create new Success Text for Inquiry Template");
                // Applies the same three removals as NewIntroForm; if they differ, the success
                // layouts and the intro layouts show different fields.
                defaultval.Items.RemoveBy(nameof(TemplateSystemClassID));
                defaultval.Items.RemoveBy("Active");
                defaultval.Items.RemoveBy(x => x is Common.Admin.Views.Fast.Horizontal);

                return defaultval;
            }
        }

        /// <summary>
        /// Success-edit state: Command "EDITSUCCESS" and LayoutCommand "EDITSUCCESSFORM".
        /// </summary>
        public StateConfiguration EditSuccess
        {
            get
            {
                var defaultval = Edit;

                defaultval.Command = nameof(EditSuccess).ToUpper();
                defaultval.LayoutCommand = defaultval.Command + "FORM";

                return defaultval;
            }
        }
        public LayoutConfiguration EditSuccessForm
        {
            get
            {
                var defaultval = NewForm;

                defaultval.LayoutCommand = nameof(EditSuccess).ToUpper() + "FORM";
                defaultval.Label = LabelConfiguration.TextOnly("Edit Success Text for Inquiry Template");

                // Copies NewSuccessForm's items, so the success-edit layout changes whenever the
                // new-success removals change.
                defaultval.Items = NewSuccessForm.Items;

                return defaultval;
            }
        }
    }
}
