/*
 * Builds a donation template view that adds a pair of success-text states on top of the inherited
 * template states. Each state getter starts from New or Edit and renames its Command. Each layout
 * getter starts from NewForm and sets a LayoutCommand that matches its state's. The edit-success
 * layout reuses the field list built by the new-success layout, so both show the same reduced
 * fields.
 */
namespace Galsanex.Platform.Application.Views
{
    using Common.Admin.Views;
    using Common.Lib;
    using Common.Lib.Application;
    using Common.Lib.Linq;
    using System;


    public class DonationsTemplateView : TemplateView
    {
        public override int? TemplateSystemClassID => new Donation().GetSystemClassId();


        public override LabelConfiguration NewFormLabel => LabelConfiguration.TextOnly("Add New Donation Template Html Template");

        public override LabelConfiguration EditFormLabel => LabelConfiguration.TextOnly("Edit Donation Template Html Template");


        /// <summary>
        /// State for creating success text; nameof gives the Command "NEWSUCCESS" and the
        /// LayoutCommand "NEWSUCCESSFORM", which points to the NewSuccessForm layout.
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

                // Must stay equal to the LayoutCommand set in NewSuccess; both come from nameof,
                // so renaming the property keeps them in step.
                defaultval.LayoutCommand = nameof(NewSuccess).ToUpper() + "FORM";

                defaultval.Label = LabelConfiguration.TextOnly("Create new Success Text for Donation Template");
                // Drops the class-id field, the Active field and every Fast.Horizontal item from
                // the inherited new-form items.
                defaultval.Items.RemoveBy(nameof(TemplateSystemClassID));
                defaultval.Items.RemoveBy(nameof(Active));
                defaultval.Items.RemoveBy(x => x is Common.Admin.Views.Fast.Horizontal);

                return defaultval;
            }
        }

        /// <summary>
        /// Same pattern as NewSuccess: the Command "EDITSUCCESS" and the LayoutCommand
        /// "EDITSUCCESSFORM".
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
                var defaultval =NewForm;

                defaultval.LayoutCommand = nameof(EditSuccess).ToUpper() + "FORM";
                defaultval.Label = LabelConfiguration.TextOnly("Edit Success Text for Donation Template");
    
                // Replaces the inherited items with NewSuccessForm's list, so a change to the
                // removals above changes both success layouts.
                defaultval.Items = NewSuccessForm.Items;

                return defaultval;
            }
        }

    }
}
