/*
 * Defines a boolean Gradebook setting stored under gradebook.snapshot.overridegrades.disallow. Its
 * default text false leaves the disallow flag off unless it is changed.
 */
namespace Galsanex.Platform.Application.ClientSettings
{
    public class GradebookTeachersCannotOverrideGrades : ClientSettingBase<bool, GradebookTeachersCannotOverrideGrades>
    {
        public override string Title => "Don't Allow Teachers to override Gradebook in Assessment Push";
        public override string Key => "gradebook.snapshot.overridegrades.disallow";
        public override string CategoryTitle => "Gradebook";
        public override string DefaultValueForDatabase => "false";
    }
}
