/*
 * Each accessor of the ji.lc table calls Missing. Missing receives the accessor's name through
 * CallerMemberName and throws MissingStringTableEntryException naming ji.lc and that entry, so no
 * accessor returns a value.
 */
using GarriRo.Application.Common;

namespace ji;

// A string table: callers name these entries and their text is not in this build, so each throws.
public static class lc
{
    /// <summary>
    /// The string return type lets each accessor be a one-line expression body. The throw
    /// expression means the method never returns normally.
    /// </summary>
    private static string Missing([System.Runtime.CompilerServices.CallerMemberName] string name = "") => throw new MissingStringTableEntryException("ji.lc", name);

    public static string an() => Missing();
    public static string aO() => Missing();
    public static string ao() => Missing();
    public static string aP() => Missing();
    public static string aq() => Missing();
    public static string aR() => Missing();
    public static string ar() => Missing();
    public static string aS() => Missing();
    /// <summary>
    /// The @ prefix is needed because as is a C# keyword; the entry's name stays as.
    /// </summary>
    public static string @as() => Missing();
    public static string aT() => Missing();
    public static string at() => Missing();
    public static string aU() => Missing();
    public static string au() => Missing();
    public static string aV() => Missing();
    public static string av() => Missing();
    public static string aW() => Missing();
    public static string aw() => Missing();
    public static string aX() => Missing();
    public static string ax() => Missing();
    public static string aY() => Missing();
    public static string ay() => Missing();
    public static string b() => Missing();
    public static string C() => Missing();
    public static string t() => Missing();
}
