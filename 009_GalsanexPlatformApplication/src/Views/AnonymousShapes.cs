namespace Galsanex.Platform.Application
{
    // The views build objects of these types, known only by their obfuscated names: anonymous
    // types whose member names the files no longer hold. Each keeps the values it is made with,
    // in order, as Item1, Item2 ...
    public class aup<T1> { public aup(T1 item1) { Item1 = item1; } public T1 Item1 { get; } }
    public class auv<T1> { public auv(T1 item1) { Item1 = item1; } public T1 Item1 { get; } }
    public class awm<T1> { public awm(T1 item1) { Item1 = item1; } public T1 Item1 { get; } }
    public class awn<T1> { public awn(T1 item1) { Item1 = item1; } public T1 Item1 { get; } }
    public class bnf<T1> { public bnf(T1 item1) { Item1 = item1; } public T1 Item1 { get; } }
    public class bnt<T1, T2> { public bnt(T1 item1, T2 item2) { Item1 = item1; Item2 = item2; } public T1 Item1 { get; } public T2 Item2 { get; } }
    public class bob<T1> { public bob(T1 item1) { Item1 = item1; } public T1 Item1 { get; } }
    public class boc<T1> { public boc(T1 item1) { Item1 = item1; } public T1 Item1 { get; } }
    public class boo<T1> { public boo(T1 item1) { Item1 = item1; } public T1 Item1 { get; } }
    public class bop<T1> { public bop(T1 item1) { Item1 = item1; } public T1 Item1 { get; } }
    public class bou<T1, T2> { public bou(T1 item1, T2 item2) { Item1 = item1; Item2 = item2; } public T1 Item1 { get; } public T2 Item2 { get; } }
    public class bpe<T1, T2> { public bpe(T1 item1, T2 item2) { Item1 = item1; Item2 = item2; } public T1 Item1 { get; } public T2 Item2 { get; } }
    public class bpq<T1> { public bpq(T1 item1) { Item1 = item1; } public T1 Item1 { get; } }
    public class brx<T1> { public brx(T1 item1) { Item1 = item1; } public T1 Item1 { get; } }
    public class bsb<T1> { public bsb(T1 item1) { Item1 = item1; } public T1 Item1 { get; } }
    // MyAccountView's RESETPASSWORD state makes this one for the reset form, which reads its values by
    // the names of the form's fields (RESETPASSWORDFORM's DataFields).
    public class bsg<T1, T2, T3, T4> { public bsg(T1 item1, T2 item2, T3 item3, T4 item4) { NewPassword1 = item1; NewPassword2 = item2; TicketID = item3; AlreadyMessage = item4; } public T1 NewPassword1 { get; } public T2 NewPassword2 { get; } public T3 TicketID { get; } public T4 AlreadyMessage { get; } }
    public class bsh<T1> { public bsh(T1 item1) { Item1 = item1; } public T1 Item1 { get; } }
    public class bso<T1, T2, T3, T4, T5, T6> { public bso(T1 item1, T2 item2, T3 item3, T4 item4, T5 item5, T6 item6) { Item1 = item1; Item2 = item2; Item3 = item3; Item4 = item4; Item5 = item5; Item6 = item6; } public T1 Item1 { get; } public T2 Item2 { get; } public T3 Item3 { get; } public T4 Item4 { get; } public T5 Item5 { get; } public T6 Item6 { get; } }
    public class bsp<T1, T2> { public bsp(T1 item1, T2 item2) { Item1 = item1; Item2 = item2; } public T1 Item1 { get; } public T2 Item2 { get; } }
    public class bth<T1> { public bth(T1 item1) { Item1 = item1; } public T1 Item1 { get; } }
    public class bti<T1> { public bti(T1 item1) { Item1 = item1; } public T1 Item1 { get; } }

    // Two views make such an object from a single value through an extension method named
    // after its type.
    public static class AnonymousShapeExtensions
    {
        public static bth<bool> ToBth(this bool item1) { return new bth<bool>(item1); }
        public static bti<string> ToBti(this string item1) { return new bti<string>(item1); }
    }
}
