namespace Galsanex.Platform.Application
{
    // The views build objects of these types, known only by their obfuscated names: anonymous
    // types whose member names the files no longer hold. Each keeps the values it is made with,
    // in order, as Item1, Item2 ..., or, where the form or code that reads them shows it, under the
    // names that reader reads.
    // PortalSetupView's ACTIVATESNIPPET/DEACTIVATESNIPPET: ApplyParametersOnReturn takes ActiveSnippet back (both values are
    // always equal); what the second is, no reader shows.
    public class bou<T1, T2> { public bou(T1 item1, T2 item2) { ActiveSnippet = item1; Item2 = item2; } public T1 ActiveSnippet { get; } public T2 Item2 { get; } }
    public class bpe<T1, T2> { public bpe(T1 item1, T2 item2) { Item1 = item1; Item2 = item2; } public T1 Item1 { get; } public T2 Item2 { get; } }
}
