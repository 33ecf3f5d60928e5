/*
 * Checks that the English and French string tables embedded in the application assembly hold every
 * key the source asks for. Their placeholders must also match the number of arguments each call
 * passes. Keys come from a regex scan of the solution's source folders plus the hand-kept Indirect
 * list; each key maps to the set of argument counts it is used with. Misfit formats every key in
 * each language with marker arguments, and all problems are gathered before one assertion so a
 * single run reports them all.
 */
using System.Text.Json;
using System.Text.RegularExpressions;
using GarriRo.Application.Services;

namespace GarriRo.Tests.Application;

public class LocalizationTests
{
    // Keys that reach a lookup through a variable (key tables, switches, "prefix." + value), by the
    // number of arguments their call passes.
    private static readonly (int Args, string Keys)[] Indirect =
    [
        (0, "guide.start.step.create guide.start.step.register guide.start.step.tables guide.start.step.clock"), // MainWindow start guide
        (0, "TournamentStatus.Running TournamentStatus.Paused TournamentStatus.Completed TournamentStatus.Closed TournamentStatus.Registration"), // TournamentStatusLabels.Key
        (0, "tournamentStatus.created tournamentStatus.running tournamentStatus.paused tournamentStatus.finished tournamentStatus.cancelled"), // TournamentStatusToTextConverter
        (0, "tables.state.full tables.state.empty tables.state.open"), // TableStateLabelConverter.KeyFor
        (0, "tables.mode.classic tables.mode.compact tables.mode.list tables.mode.hybrid stats.mode.simple stats.mode.standard stats.mode.advanced presentation.saved presentation.resetDone"), // PresentationSettingsControl
        (0, "dashboard.clock.running dashboard.clock.paused dashboard.clock.toStart"), // DashboardView row state
        (0, "errors.db.unique errors.db.inUse errors.db.relatedMissing errors.db.invalid errors.db.missing errors.db.busy errors.db.full errors.db.readOnly errors.db.corrupt errors.db.unknown"), // UserErrors.DataStoreKey
        (0, "points.finalization.noPlayers points.finalization.missingPlayerIdentity"), // PointsFinalizationException
        (1, "points.finalization.notSingleSurvivor"),
        (0, "audio.evt.tournamentStart audio.evt.levelChange audio.evt.levelChangeSoon audio.evt.pause audio.evt.resume audio.evt.breakSoon audio.evt.breakStart audio.evt.breakEnd audio.evt.bubble audio.evt.finalTable audio.evt.bountyElim audio.evt.spaceKoReveal audio.evt.shuffleUp audio.evt.winner"), // AudioSettingsControl.LabelKeys
        (0, "myClub.status.licensesLoaded myClub.status.membersLoaded myClub.status.membershipsLoaded myClub.status.tournamentsLoaded myClub.status.registrationsLoaded myClub.status.seasonsLoaded myClub.status.structuresLoaded myClub.status.auditLoaded"), // MyClubViewModel.ReportAsync
        (0, "myClub.section.club myClub.section.licenses myClub.section.members myClub.section.memberships myClub.section.tournaments myClub.section.registrations myClub.section.seasons myClub.section.structures myClub.section.audit"), // MyClubViewModel.Describe
        (0, "myClub.status.pending myClub.status.approved myClub.status.rejected myClub.status.revoked myClub.status.confirmed"), // MyClubViewModel.BuildFilters
        (1, "myClub.status.membershipApproved myClub.status.membershipRejected myClub.status.membershipRevoked"), // AfterMembershipChangeAsync
    ];

    // The program's name, the same in every language: kept in en.json alone, French falls back to it.
    private const string EnglishOnly = "pokDialog.title.default";

    [Fact]
    public void A_key_missing_in_french_falls_back_to_english()
    {
        // SetLanguage must come before the lookup so that T reads French.
        var loc = new LocalizationService();
        loc.SetLanguage("fr");

        // This checks the test's premise: if the key were ever added to fr.json, the fallback
        // would no longer be exercised.
        Assert.False(Embedded("fr").ContainsKey(EnglishOnly));
        Assert.Equal(Embedded("en")[EnglishOnly], loc.T(EnglishOnly));
    }

    [Fact]
    public void Every_key_the_code_asks_for_is_in_both_files_with_placeholders_that_fit_its_calls()
    {
        // Each key maps to every argument count seen at its call sites, so a key called with 0 and
        // with 2 args is checked both ways.
        var uses = ScanSources();
        foreach (var (args, keys) in Indirect)
            foreach (var key in keys.Split(' '))
                Use(uses, key, args);

        var loc = new LocalizationService();
        // Order() sorts the code:name pairs, so the check does not depend on the order in which
        // the service lists its languages.
        Assert.Equal(new[] { "en:English", "fr:Français" }, loc.AvailableLanguages.Select(l => $"{l.Code}:{l.DisplayName}").Order());

        var problems = new List<string>();
        foreach (var lang in new[] { "fr", "en" })
        {
            var file = Embedded(lang);
            // Missing keys are reported per language, with the one English-only key exempt in
            // French. Sorting keeps the failure text stable between runs.
            problems.AddRange(uses.Keys.Where(k => !file.ContainsKey(k) && !(lang == "fr" && k == EnglishOnly)).Order().Select(k => $"missing in {lang}.json: {k}"));
            loc.SetLanguage(lang);
            // Only keys present in this file are formatted, so a missing key is reported once,
            // above, and not again as a misfit.
            foreach (var (key, counts) in uses.Where(u => file.ContainsKey(u.Key)))
                foreach (var n in counts)
                    if (Misfit(loc, key, n) is { } why)
                        problems.Add($"{lang}.json {key} ({n} args): {why}: {file[key]}");
        }
        Assert.True(problems.Count == 0, $"{uses.Count} keys asked for; {problems.Count} problems:\n" + string.Join("\n", problems));
    }

    private static string? Misfit(LocalizationService loc, string key, int n)
    {
        // With no args the raw text is checked. Any '{' followed by a digit would be shown to the
        // user as it stands.
        if (n == 0)
            return Regex.IsMatch(loc.T(key), @"\{\d") ? "has placeholders but its callers pass no args" : null;
        // For n = 2 the markers are <arg0> and <arg1>. A text "{0} of {1}" gives "<arg0> of
        // <arg1>", while a text using only {0} is reported as not using <arg1>.
        var markers = Enumerable.Range(0, n).Select(i => (object)$"<arg{i}>").ToArray();
        try
        {
            // A placeholder index of n or more, or an unbalanced brace, makes formatting throw
            // FormatException, which the catch turns into a problem text.
            var text = loc.T(key, markers);
            return markers.FirstOrDefault(m => !text.Contains((string)m)) is { } unused ? $"does not use {unused}" : null;
        }
        catch (FormatException) { return "placeholder beyond the args passed, or a stray brace"; }
    }

    private static Dictionary<string, string> Embedded(string lang)
    {
        // Reads the raw JSON straight from the resources, not through the service, so the English
        // fallback cannot hide a key missing from one file.
        using var stream = typeof(LocalizationService).Assembly.GetManifestResourceStream($"GarriRo.Application.Resources.i18n.{lang}.json");
        Assert.NotNull(stream);
        return JsonSerializer.Deserialize<Dictionary<string, string>>(stream)!;
    }

    private static void Use(Dictionary<string, SortedSet<int>> uses, string key, int args)
    {
        // The set is created the first time a key is seen; SortedSet drops repeated counts and
        // keeps them in order.
        if (!uses.TryGetValue(key, out var counts)) uses[key] = counts = [];
        counts.Add(args);
    }

    // A lookup is a call of T (ILocalizationService, LocalizationProxy and the views' T wrappers; not
    // the static Loc.T), L (StatisticsViewModel), UIStrings.Get or UserErrors.Translate/translate whose
    // first argument holds string literals and no concatenation; each literal is a key, and the
    // remaining arguments are its args. GarriRoDialog's T(key, fallback) passes none; a lookup handed
    // straight to string.Format takes that call's args. XAML adds every [key] bound on LocalizationProxy.
    private static Dictionary<string, SortedSet<int>> ScanSources()
    {
        // Walks up from the test output folder to the folder holding GarriRo.sln.
        var root = new DirectoryInfo(AppContext.BaseDirectory);
        while (!File.Exists(Path.Combine(root.FullName, "GarriRo.sln"))) root = root.Parent!;
        var uses = new Dictionary<string, SortedSet<int>>();
        // Matches a call of T, L, Translate, translate or UIStrings.Get after an optional dotted
        // prefix, which may contain '?'. The lookbehind stops a match from starting inside a
        // longer identifier such as MyT(.
        var call = new Regex(@"(?<![\w.])(?:[\w?]+\.)*?(?<name>T|L|UIStrings\.Get|Translate|translate)\(");
        // Matches text ending in 'string.Format(' with at most one plain-word argument before the
        // lookup, such as a culture variable.
        var format = new Regex(@"string\.Format\((?:\w+,\s*)?$");
        // Only top-level folders whose names start with 00 are scanned, and files under bin or obj
        // are skipped so build outputs add no keys.
        foreach (var dir in root.GetDirectories("00*"))
            foreach (var path in Directory.EnumerateFiles(dir.FullName, "*.*", SearchOption.AllDirectories)
                         .Where(p => !p.Contains($"{Path.DirectorySeparatorChar}obj{Path.DirectorySeparatorChar}") && !p.Contains($"{Path.DirectorySeparatorChar}bin{Path.DirectorySeparatorChar}")))
            {
                var text = File.ReadAllText(path);
                // In XAML, only indexer bindings on LocalizationProxy.Instance count, each as a
                // key with no args.
                if (path.EndsWith(".xaml"))
                    foreach (Match m in Regex.Matches(text, @"\{Binding\s+\[([^\]]+)\],\s*Source=\{x:Static\s+\w+:LocalizationProxy\.Instance\}"))
                        Use(uses, m.Groups[1].Value, 0);
                if (!path.EndsWith(".cs")) continue;
                foreach (Match m in call.Matches(text))
                {
                    // Up to 40 characters before the match are kept to detect a method declaration
                    // or an enclosing string.Format.
                    var before = text[Math.Max(0, m.Index - 40)..m.Index];
                    // Skips the static Loc.T (with or without Services.) and declarations such as
                    // 'string T(', which define a method rather than look up a key.
                    if (Regex.IsMatch(m.Value, @"^(Services\.)?Loc\.") || Regex.IsMatch(before, @"string\s+$")) continue;
                    var args = Arguments(text, m.Index + m.Length);
                    // A call with no args, or whose first argument concatenates, has no literal
                    // key to check; such keys must be listed in Indirect instead.
                    if (args.Count == 0 || args[0].Contains('+')) continue;
                    // In GarriRoDialog.xaml.cs the second argument is a fallback text, not a
                    // format argument, so those calls count as 0 args.
                    var n = path.EndsWith("GarriRoDialog.xaml.cs") ? 0 : args.Count - 1;
                    // A lookup with no args of its own that sits inside string.Format takes the
                    // args of that outer call which follow it.
                    if (n == 0 && format.Match(before) is { Success: true } f)
                    {
                        // Finds the string.Format '(' in the whole text: before starts at m.Index
                        // − before.Length, and f.Index is the offset within it.
                        var outer = Arguments(text, m.Index - before.Length + f.Index + "string.Format(".Length);
                        // For string.Format(T("k"), a, b) the outer args are three, the lookup is
                        // at index 0, so n = 3 − 1 − 0 = 2. With a culture first and one value
                        // after, n = 3 − 1 − 1 = 1.
                        n = outer.Count - 1 - outer.FindIndex(a => a.StartsWith(m.Value));
                    }
                    // Every double-quoted literal in the first argument is a key, so a conditional
                    // such as x ? "a" : "b" records both.
                    foreach (Match key in Regex.Matches(args[0], "\"([^\"]+)\""))
                        Use(uses, key.Groups[1].Value, n);
                }
            }
        return uses;
    }

    // The top-level arguments of the call whose '(' ends just before start; string and char
    // literals are skipped whole (an interpolated string's holes end up balanced either way).
    private static List<string> Arguments(string text, int start)
    {
        var args = new List<string>();
        // depth counts all open brackets, so commas inside nested calls, indexers or initialisers
        // do not split the call's arguments.
        int depth = 0, from = start;
        for (var i = start; i < text.Length; i++)
        {
            var c = text[i];
            // Jumps to the closing quote of a string or char literal, stepping over each
            // backslash-escaped character so an escaped quote does not end it.
            if (c is '"' or '\'')
            {
                while (++i < text.Length && text[i] != c) if (text[i] == '\\') i++;
            }
            else if (c is '(' or '[' or '{') depth++;
            else if (c is ',' && depth == 0) { args.Add(text[from..i].Trim()); from = i + 1; }
            else if (c is ')' or ']' or '}' && depth-- == 0)
            {
                // A closing bracket at depth 0 ends the call. The last argument is added only if
                // it is not blank, so T() gives an empty list.
                if (text[from..i].Trim() is { Length: > 0 } last) args.Add(last);
                return args;
            }
        }
        // If the text ends before the call closes, the args found so far are returned without the
        // unfinished last one.
        return args;
    }
}
