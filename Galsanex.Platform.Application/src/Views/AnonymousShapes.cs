namespace Galsanex.Platform.Application
{
    // The views build objects of these types, known only by their obfuscated names: anonymous
    // types whose member names the files no longer hold. Each keeps the values it is made with,
    // in order, as Item1, Item2 ..., or, where the form or code that reads them shows it, under the
    // names that reader reads.
    // TeacherView's LAUNCHIMPERSONATE states: LAUNCHIMPERSONATEFORM reads {{SessionID}}.
    public class auv<T1> { public auv(T1 item1) { SessionID = item1; } public T1 SessionID { get; } }
    // The extended-care CheckOut state: CheckOutForm's CheckOutDateTime field.
    public class awm<T1> { public awm(T1 item1) { CheckOutDateTime = item1; } public T1 CheckOutDateTime { get; } }
    // ImportViewBase's UPLOAD state: UPLOADFORM's DataFields ImportFile, ImportLogID.
    public class bnt<T1, T2> { public bnt(T1 item1, T2 item2) { ImportFile = item1; ImportLogID = item2; } public T1 ImportFile { get; } public T2 ImportLogID { get; } }
    // LeadView's PHASESRIBBON state: PHASESRIBBONFORM reads {{#each Phases}}.
    public class boc<T1> { public boc(T1 item1) { Phases = item1; } public T1 Phases { get; } }
    public class boo<T1> { public boo(T1 item1) { Item1 = item1; } public T1 Item1 { get; } }
    // The donor portal's SettingsView MAIN state: MAINFORM's SendDonationPaymentConfirmationEmail field.
    public class bop<T1> { public bop(T1 item1) { SendDonationPaymentConfirmationEmail = item1; } public T1 SendDonationPaymentConfirmationEmail { get; } }
    // PortalSetupView's ACTIVATESNIPPET/DEACTIVATESNIPPET: ApplyParametersOnReturn takes ActiveSnippet back (both values are
    // always equal); what the second is, no reader shows.
    public class bou<T1, T2> { public bou(T1 item1, T2 item2) { ActiveSnippet = item1; Item2 = item2; } public T1 ActiveSnippet { get; } public T2 Item2 { get; } }
    public class bpe<T1, T2> { public bpe(T1 item1, T2 item2) { Item1 = item1; Item2 = item2; } public T1 Item1 { get; } public T2 Item2 { get; } }
    // MyAccountView's RESETPASSWORD state makes this one for the reset form, which reads its values by
    // the names of the form's fields (RESETPASSWORDFORM's DataFields).
    public class bsg<T1, T2, T3, T4> { public bsg(T1 item1, T2 item2, T3 item3, T4 item4) { NewPassword1 = item1; NewPassword2 = item2; TicketID = item3; AlreadyMessage = item4; } public T1 NewPassword1 { get; } public T2 NewPassword2 { get; } public T3 TicketID { get; } public T4 AlreadyMessage { get; } }
    // MyAccountView's RESETPASSWORDSUCCESS state: RESETPASSWORDSUCCESSFORM reads {{AdminLink}}.
    public class bsh<T1> { public bsh(T1 item1) { AdminLink = item1; } public T1 AdminLink { get; } }
    // PermissionableView's QUICK state: QUICKFORM's fields (the four bools are all true and the two strings both empty, so the order within each kind changes nothing).
    public class bso<T1, T2, T3, T4, T5, T6> { public bso(T1 item1, T2 item2, T3 item3, T4 item4, T5 item5, T6 item6) { PermissionCodeAdd = item1; PermissionCodeEdit = item2; PermissionCodeView = item3; PermissionCodeDelete = item4; Name = item5; Title = item6; } public T1 PermissionCodeAdd { get; } public T2 PermissionCodeEdit { get; } public T3 PermissionCodeView { get; } public T4 PermissionCodeDelete { get; } public T5 Name { get; } public T6 Title { get; } }
    // PermissionableView's ROLES state: ROLESFORM's RoleName and IncludeRole, which QuickSave reads back.
    public class bsp<T1, T2> { public bsp(T1 item1, T2 item2) { RoleName = item1; IncludeRole = item2; } public T1 RoleName { get; } public T2 IncludeRole { get; } }
    public class bth<T1> { public bth(T1 item1) { Item1 = item1; } public T1 Item1 { get; } }
    // TypesUtilityView's TYPEMERGES state: TYPEMERGESFORM's UserName field.
    public class bti<T1> { public bti(T1 item1) { UserName = item1; } public T1 UserName { get; } }

    // Two views make such an object from a single value through an extension method named
    // after its type.
    public static class AnonymousShapeExtensions
    {
        public static bth<bool> ToBth(this bool item1) { return new bth<bool>(item1); }
        public static bti<string> ToBti(this string item1) { return new bti<string>(item1); }
    }
}
