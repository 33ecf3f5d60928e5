/*
 * Backs the club administration screen: it loads club details, licences, members, membership
 * requests, published tournaments with their registrations, seasons, structures and the audit log
 * from the API client into bindable collections, and runs the admin actions on them. Every command
 * is built through Command, so its body runs inside RunAsync, which counts busy scopes, turns
 * exceptions into StatusMessage and asks WPF to recheck CanExecute. Each section has a Core loader
 * that returns an error text or null. ReportAsync wraps a Core loader for a single section, and
 * LoadAllAsync wraps all of them in its guard. Reloads keep selections by id through Replace.
 * Actions write their status only after their reload, because the reload writes its own.
 */
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using System.Text.Json;
using System.Windows;
using System.Windows.Input;
using GarriRo.Application.Contracts.GarriRoApi;
using GarriRo.Application.Interfaces;
using GarriRo.Presentation.Services;
using GarriRo.Presentation.Views;

namespace GarriRo.Presentation.ViewModels;

/// <summary>
/// The club administration hub ("Mon club"): club details and the online-registration switch,
/// licences, members, membership requests, online registrations of the published tournaments,
/// seasons, shared blind structures and the audit log, all through <see cref="IGarriRoApiClient"/>.
/// </summary>
/// <remarks>
/// Every command reports its outcome in <see cref="StatusMessage"/>; none throws. Commands that
/// change data ask for confirmation first (destructive ones) or open the existing dialogs
/// (<see cref="GenerateLicenseDialog"/>, <see cref="MemberDialog"/>, <see cref="SeasonDialog"/>,
/// <see cref="PointSchemeDialog"/>, <see cref="PublishResultsDialog"/>), and
/// reload their section afterwards. Methods run on the UI thread; the collections are bound as
/// they are.
/// </remarks>
public sealed class MyClubViewModel : INotifyPropertyChanged
{
    /// <summary>
    /// Row limit passed to each list call that takes one; seasons are listed without passing it.
    /// </summary>
    private const int PageSize = 200;

    private readonly IGarriRoApiClient _api;
    private readonly IApiAuthState _auth;

    private bool _isBusy;
    /// <summary>
    /// Count of open busy scopes; IsBusy stays true until the last one is disposed, so overlapping
    /// loads do not clear it early.
    /// </summary>
    private int _busyCount;
    private string _statusMessage = string.Empty;
    private ClubInfo? _club;
    private bool _onlineRegistrationsEnabled;
    private LicenseEntry? _selectedLicense;
    private ClubMember? _selectedMember;
    private ClubMember? _memberToAssign;
    private string _auditActorFilter = string.Empty;
    private string _auditActionFilter = string.Empty;
    /// <summary>
    /// Current choice from MembershipStatusFilters; its Value goes to the membership list request,
    /// null standing for every status.
    /// </summary>
    private StatusFilter _membershipStatusFilter;
    private ClubMembership? _selectedMembership;
    private PublishedTournament? _selectedTournament;
    private StatusFilter _registrationStatusFilter;
    private TournamentRegistration? _selectedRegistration;
    private Season? _selectedSeason;
    private ClubStructure? _selectedStructure;

    public event PropertyChangedEventHandler? PropertyChanged;

    public MyClubViewModel(IGarriRoApiClient api, IApiAuthState auth)
    {
        // Both dependencies are required; a null argument throws at construction rather than on
        // the first command.
        _api = api ?? throw new ArgumentNullException(nameof(api));
        _auth = auth ?? throw new ArgumentNullException(nameof(auth));

        // Each list gets an 'all' entry with a null Value at index 0 ahead of the given statuses,
        // so the membership list has five entries and the registration list four.
        MembershipStatusFilters = BuildFilters("pending", "approved", "rejected", "revoked");
        RegistrationStatusFilters = BuildFilters("pending", "confirmed", "rejected");
        _membershipStatusFilter = MembershipStatusFilters[1]; // pending requests first
        // Registrations start on the 'all' entry at index 0. Both fields are set directly so the
        // setters' background reloads do not fire during construction.
        _registrationStatusFilter = RegistrationStatusFilters[0];

        // A canExecute predicate is re-evaluated whenever WPF requeries, which Set triggers on
        // every property change.
        RefreshAllCommand = Command(LoadAllAsync);
        ToggleOnlineRegistrationsCommand = Command(ToggleOnlineRegistrationsAsync, () => Club is not null);
        EditPointSchemeCommand = Command(EditPointSchemeAsync);

        RefreshLicensesCommand = Command(LoadLicensesAsync);
        CreateLicenseCommand = Command(CreateLicenseAsync);
        RevokeLicenseCommand = Command(RevokeLicenseAsync, () => SelectedLicense is not null);
        // Assigning needs both a licence and a member picked; the predicate reads both properties,
        // so it is rechecked after either changes.
        AssignMemberCommand = Command(AssignMemberAsync, () => SelectedLicense is not null && MemberToAssign is not null);

        RefreshMembersCommand = Command(LoadMembersAsync);
        // Add and Edit share EditMemberAsync; a null argument is treated as creating a member.
        AddMemberCommand = Command(() => EditMemberAsync(null));
        EditMemberCommand = Command(() => EditMemberAsync(SelectedMember), () => SelectedMember is not null);
        DeleteMemberCommand = Command(DeleteMemberAsync, () => SelectedMember is not null);

        RefreshMembershipsCommand = Command(LoadMembershipsAsync);
        ApproveMembershipCommand = Command(ApproveMembershipAsync, () => SelectedMembership is not null);
        RejectMembershipCommand = Command(RejectMembershipAsync, () => SelectedMembership is not null);
        RevokeMembershipCommand = Command(RevokeMembershipAsync, () => SelectedMembership is not null);

        RefreshTournamentsCommand = Command(LoadPublishedTournamentsAsync);
        // Registrations belong to the selected tournament, so their refresh stays disabled until
        // one is picked.
        RefreshRegistrationsCommand = Command(LoadRegistrationsAsync, () => SelectedTournament is not null);
        ConfirmRegistrationCommand = Command(ConfirmRegistrationAsync, () => SelectedRegistration is not null);
        RejectRegistrationCommand = Command(RejectRegistrationAsync, () => SelectedRegistration is not null);
        CloseTournamentCommand = Command(ClosePublishedTournamentAsync, () => SelectedTournament is not null);
        PublishResultsCommand = Command(PublishResultsAsync, () => SelectedTournament is not null);

        RefreshSeasonsCommand = Command(LoadSeasonsAsync);
        AddSeasonCommand = Command(() => EditSeasonAsync(null));
        EditSeasonCommand = Command(() => EditSeasonAsync(SelectedSeason), () => SelectedSeason is not null);
        DeleteSeasonCommand = Command(DeleteSeasonAsync, () => SelectedSeason is not null);

        RefreshStructuresCommand = Command(LoadStructuresAsync);
        DeleteStructureCommand = Command(DeleteStructureAsync, () => SelectedStructure is not null);

        RefreshAuditCommand = Command(LoadAuditAsync);
    }

    // ------------------------------------------------------------------ state

    public bool IsBusy { get => _isBusy; private set => Set(ref _isBusy, value); }

    /// <summary>
    /// Every command writes its outcome here; a loader's success text replaces any earlier message,
    /// which is why actions set theirs after reloading.
    /// </summary>
    public string StatusMessage { get => _statusMessage; private set => Set(ref _statusMessage, value); }

    /// <summary>
    /// Read live from the auth state; LoadAllAsync raises its change notification after refreshing
    /// the token so bindings pick up new rights.
    /// </summary>
    public bool IsClubAdmin => _auth.IsClubAdmin;

    /// <summary>Role claim of the current token (owner, manager, …); empty without a token.</summary>
    public string CurrentRole => SafeClaims()?.Role ?? string.Empty;

    public ClubInfo? Club
    {
        get => _club;
        private set
        {
            // Set returns false for an equal value, so the online-registration flag is only synced
            // from the club on a real change, and to false for a null club.
            if (!Set(ref _club, value)) return;
            OnlineRegistrationsEnabled = value?.OnlineRegistrationsEnabled ?? false;
        }
    }

    /// <summary>The club's online-registration switch as the server last reported it.</summary>
    public bool OnlineRegistrationsEnabled
    {
        get => _onlineRegistrationsEnabled;
        private set => Set(ref _onlineRegistrationsEnabled, value);
    }

    /// <summary>
    /// The collections are created once and refilled in place, so bindings to them stay valid
    /// across reloads.
    /// </summary>
    public ObservableCollection<LicenseEntry> Licenses { get; } = new();
    public ObservableCollection<ClubMember> Members { get; } = new();
    public ObservableCollection<AuditRow> AuditEntries { get; } = new();
    public ObservableCollection<ClubMembership> Memberships { get; } = new();
    public ObservableCollection<PublishedTournament> PublishedTournaments { get; } = new();
    public ObservableCollection<TournamentRegistration> Registrations { get; } = new();
    public ObservableCollection<Season> Seasons { get; } = new();
    public ObservableCollection<ClubStructure> Structures { get; } = new();

    public LicenseEntry? SelectedLicense { get => _selectedLicense; set => Set(ref _selectedLicense, value); }
    public ClubMember? SelectedMember { get => _selectedMember; set => Set(ref _selectedMember, value); }

    /// <summary>Member picked for <see cref="AssignMemberCommand"/> on the selected licence.</summary>
    public ClubMember? MemberToAssign { get => _memberToAssign; set => Set(ref _memberToAssign, value); }

    /// <summary>
    /// A null from the binding is stored as empty; LoadAuditCoreAsync turns blank filters into
    /// null.
    /// </summary>
    public string AuditActorFilter { get => _auditActorFilter; set => Set(ref _auditActorFilter, value ?? string.Empty); }
    public string AuditActionFilter { get => _auditActionFilter; set => Set(ref _auditActionFilter, value ?? string.Empty); }

    public IReadOnlyList<StatusFilter> MembershipStatusFilters { get; }

    public StatusFilter MembershipStatusFilter
    {
        get => _membershipStatusFilter;
        set
        {
            // Null is ignored, so a combo box clearing its selection keeps the last filter. A real
            // change reloads memberships through RunAsync without awaiting, so failures land in
            // StatusMessage.
            if (value is null || !Set(ref _membershipStatusFilter, value)) return;
            _ = RunAsync(LoadMembershipsAsync);
        }
    }

    public ClubMembership? SelectedMembership { get => _selectedMembership; set => Set(ref _selectedMembership, value); }

    public PublishedTournament? SelectedTournament
    {
        get => _selectedTournament;
        set
        {
            // A new tournament empties the list at once so old registrations never show under it,
            // then reloads them in the background; clearing the selection leaves the list empty.
            if (!Set(ref _selectedTournament, value)) return;
            Registrations.Clear();
            if (value is not null) _ = RunAsync(LoadRegistrationsAsync);
        }
    }

    public IReadOnlyList<StatusFilter> RegistrationStatusFilters { get; }

    public StatusFilter RegistrationStatusFilter
    {
        get => _registrationStatusFilter;
        set
        {
            if (value is null || !Set(ref _registrationStatusFilter, value)) return;
            // Without a selected tournament the filter is only stored and applies to the next
            // registration load.
            if (SelectedTournament is not null) _ = RunAsync(LoadRegistrationsAsync);
        }
    }

    public TournamentRegistration? SelectedRegistration { get => _selectedRegistration; set => Set(ref _selectedRegistration, value); }
    public Season? SelectedSeason { get => _selectedSeason; set => Set(ref _selectedSeason, value); }
    public ClubStructure? SelectedStructure { get => _selectedStructure; set => Set(ref _selectedStructure, value); }

    // ------------------------------------------------------------------ commands

    public ICommand RefreshAllCommand { get; }
    public ICommand ToggleOnlineRegistrationsCommand { get; }
    public ICommand EditPointSchemeCommand { get; }
    public ICommand RefreshLicensesCommand { get; }
    public ICommand CreateLicenseCommand { get; }
    public ICommand RevokeLicenseCommand { get; }
    public ICommand AssignMemberCommand { get; }
    public ICommand RefreshMembersCommand { get; }
    public ICommand AddMemberCommand { get; }
    public ICommand EditMemberCommand { get; }
    public ICommand DeleteMemberCommand { get; }
    public ICommand RefreshMembershipsCommand { get; }
    public ICommand ApproveMembershipCommand { get; }
    public ICommand RejectMembershipCommand { get; }
    public ICommand RevokeMembershipCommand { get; }
    public ICommand RefreshTournamentsCommand { get; }
    public ICommand RefreshRegistrationsCommand { get; }
    public ICommand ConfirmRegistrationCommand { get; }
    public ICommand RejectRegistrationCommand { get; }
    public ICommand CloseTournamentCommand { get; }
    public ICommand PublishResultsCommand { get; }
    public ICommand RefreshSeasonsCommand { get; }
    public ICommand AddSeasonCommand { get; }
    public ICommand EditSeasonCommand { get; }
    public ICommand DeleteSeasonCommand { get; }
    public ICommand RefreshStructuresCommand { get; }
    public ICommand DeleteStructureCommand { get; }
    public ICommand RefreshAuditCommand { get; }

    // ------------------------------------------------------------------ loading

    /// <summary>
    /// Refreshes the token, then loads every section at once. Without club-admin rights nothing is
    /// requested and <see cref="StatusMessage"/> says so.
    /// </summary>
    public async Task LoadAllAsync()
    {
        // When started from RefreshAllCommand this is a second scope inside RunAsync's, so
        // _busyCount reaches 2 and IsBusy drops only after both end.
        using var _ = Busy();
        StatusMessage = T("myClub.status.loading");
        string? authError = null;
        try
        {
            // A failing refresh is kept as text instead of thrown. It is shown only when the user
            // turns out not to be an admin. While admin rights are still reported, loading goes on
            // and this text is not shown.
            await _auth.EnsureFreshAsync();
        }
        catch (Exception ex)
        {
            authError = T("myClub.error.auth", ex.Message);
        }
        // Rights and role may have changed with the new token, so bindings are told to read them
        // again.
        Raise(nameof(IsClubAdmin));
        Raise(nameof(CurrentRole));

        if (!_auth.IsClubAdmin)
        {
            StatusMessage = authError ?? T("myClub.status.notAdmin");
            return;
        }

        var failures = new List<string>();
        // Guard isolates each section: a returned error text or an exception message goes into
        // failures and the other loads keep running, so Task.WhenAll below never faults.
        async Task Guard(Func<Task<string?>> load)
        {
            try
            {
                if (await load() is { } error) failures.Add(error);
            }
            catch (Exception ex)
            {
                failures.Add(ex.Message);
            }
        }

        // The eight loads start together and are awaited as one; the tournament load also loads
        // registrations for a kept selection.
        await Task.WhenAll(
            Guard(LoadClubInfoCoreAsync),
            Guard(LoadLicensesCoreAsync),
            Guard(LoadMembersCoreAsync),
            Guard(LoadMembershipsCoreAsync),
            Guard(LoadPublishedTournamentsCoreAsync),
            Guard(LoadSeasonsCoreAsync),
            Guard(LoadStructuresCoreAsync),
            Guard(LoadAuditCoreAsync));

        // Identical messages, such as one connection error repeated by several sections, are
        // merged by Distinct and joined with ' · '. With no failure the status shows the local
        // time as HH:mm, e.g. 14:05.
        StatusMessage = failures.Count == 0
            ? T("myClub.status.loaded", DateTime.Now.ToString("HH:mm"))
            : T("myClub.status.partial", string.Join(" · ", failures.Distinct()));
    }

    /// <summary>
    /// Single-section loaders: the Core method's error text, or the section's 'loaded' text,
    /// becomes the status; exceptions pass up to RunAsync.
    /// </summary>
    private Task LoadLicensesAsync() => ReportAsync(LoadLicensesCoreAsync, "myClub.status.licensesLoaded");
    private Task LoadMembersAsync() => ReportAsync(LoadMembersCoreAsync, "myClub.status.membersLoaded");
    private Task LoadMembershipsAsync() => ReportAsync(LoadMembershipsCoreAsync, "myClub.status.membershipsLoaded");
    private Task LoadPublishedTournamentsAsync() => ReportAsync(LoadPublishedTournamentsCoreAsync, "myClub.status.tournamentsLoaded");
    private Task LoadRegistrationsAsync() => ReportAsync(LoadRegistrationsCoreAsync, "myClub.status.registrationsLoaded");
    private Task LoadSeasonsAsync() => ReportAsync(LoadSeasonsCoreAsync, "myClub.status.seasonsLoaded");
    private Task LoadStructuresAsync() => ReportAsync(LoadStructuresCoreAsync, "myClub.status.structuresLoaded");
    private Task LoadAuditAsync() => ReportAsync(LoadAuditCoreAsync, "myClub.status.auditLoaded");

    private async Task<string?> LoadClubInfoCoreAsync()
    {
        var r = await _api.GetClubInfoAsync();
        // A failed call and a success without data both become a section error; Club and its flag
        // keep their previous values.
        if (!r.Success || r.Data is null) return Describe("myClub.section.club", r);
        Club = r.Data;
        // Asks WPF to recheck the toggle command, whose predicate needs a club.
        CommandManager.InvalidateRequerySuggested();
        return null;
    }

    private async Task<string?> LoadLicensesCoreAsync()
    {
        var r = await _api.ListLicensesAsync(limit: PageSize);
        if (!r.Success || r.Data is null) return Describe("myClub.section.licenses", r);
        // The selection is re-pointed by id to the reloaded row; a licence that disappeared leaves
        // nothing selected.
        Replace(Licenses, r.Data.Licenses, l => l.Id, SelectedLicense?.Id, v => SelectedLicense = v);
        return null;
    }

    private async Task<string?> LoadMembersCoreAsync()
    {
        var r = await _api.ListMembersAsync(limit: PageSize);
        if (!r.Success || r.Data is null) return Describe("myClub.section.members", r);
        // MemberToAssign is rebound by id apart from Replace, which only restores SelectedMember;
        // e.g. a picked member with id m1 is rebound to the reloaded m1, or cleared if m1 is gone.
        var assign = MemberToAssign?.Id;
        // Members are listed by last name, then first name.
        Replace(Members, r.Data.Members.OrderBy(m => m.LastName).ThenBy(m => m.FirstName), m => m.Id, SelectedMember?.Id, v => SelectedMember = v);
        MemberToAssign = assign is null ? null : Members.FirstOrDefault(m => m.Id == assign);
        return null;
    }

    private async Task<string?> LoadMembershipsCoreAsync()
    {
        // The filter's Value is passed as is, null for the 'all' entry.
        var r = await _api.ListClubMembershipsAsync(MembershipStatusFilter.Value, PageSize);
        if (!r.Success || r.Data is null) return Describe("myClub.section.memberships", r);
        Replace(Memberships, r.Data.Memberships, m => m.Id, SelectedMembership?.Id, v => SelectedMembership = v);
        return null;
    }

    private async Task<string?> LoadPublishedTournamentsCoreAsync()
    {
        var r = await _api.ListPublishedTournamentsAsync(limit: PageSize);
        if (!r.Success || r.Data is null) return Describe("myClub.section.tournaments", r);
        var keep = SelectedTournament?.Id;
        PublishedTournaments.Clear();
        // Newest start first.
        foreach (var t in r.Data.Tournaments.OrderByDescending(t => t.StartAt)) PublishedTournaments.Add(t);
        // The selection moves to the reloaded copy of the same tournament, and its registrations
        // are reloaded with it.
        _selectedTournament = keep is null ? null : PublishedTournaments.FirstOrDefault(t => t.Id == keep);
        // The field is written directly to skip the setter, which would start a separate
        // background reload. The registrations are awaited here instead, so their error becomes
        // this method's result. The change is then announced by hand.
        Raise(nameof(SelectedTournament));
        Registrations.Clear();
        // With no selection kept, the list stays empty and the load counts as a success.
        return _selectedTournament is null ? null : await LoadRegistrationsCoreAsync();
    }

    private async Task<string?> LoadRegistrationsCoreAsync()
    {
        // The selection is captured before the await so the answer can be matched to the
        // tournament it was requested for.
        var tournament = SelectedTournament;
        if (tournament is null) { Registrations.Clear(); return null; }
        var r = await _api.ListRegistrationsAsync(tournament.Id, RegistrationStatusFilter.Value, PageSize);
        if (!r.Success || r.Data is null) return Describe("myClub.section.registrations", r);
        // A slower answer for a tournament no longer selected is dropped.
        if (!ReferenceEquals(tournament, SelectedTournament)) return null;
        // The match is by reference, so once a tournament reload has selected the reloaded copy,
        // answers still in flight for the old object are dropped too. Registrations are ordered
        // oldest first.
        Replace(Registrations, r.Data.Registrations.OrderBy(x => x.RegisteredAt), x => x.Id, SelectedRegistration?.Id, v => SelectedRegistration = v);
        return null;
    }

    private async Task<string?> LoadSeasonsCoreAsync()
    {
        var r = await _api.ListSeasonsAsync();
        if (!r.Success || r.Data is null) return Describe("myClub.section.seasons", r);
        // Seasons are listed newest first by StartsAt.
        Replace(Seasons, r.Data.Seasons.OrderByDescending(s => s.StartsAt), s => s.Id, SelectedSeason?.Id, v => SelectedSeason = v);
        return null;
    }

    private async Task<string?> LoadStructuresCoreAsync()
    {
        var r = await _api.ListStructuresAsync(limit: PageSize);
        if (!r.Success || r.Data is null) return Describe("myClub.section.structures", r);
        // Structures are listed alphabetically by name.
        Replace(Structures, r.Data.Structures.OrderBy(s => s.Name), s => s.Id, SelectedStructure?.Id, v => SelectedStructure = v);
        return null;
    }

    private async Task<string?> LoadAuditCoreAsync()
    {
        // Blank filters are sent as null and others are trimmed, so the server gets no filter for
        // an empty box.
        var r = await _api.GetAuditAsync(
            actor: NullIfBlank(AuditActorFilter),
            action: NullIfBlank(AuditActionFilter),
            limit: PageSize);
        if (!r.Success || r.Data is null) return Describe("myClub.section.audit", r);
        // Rows are rebuilt rather than matched by id, so no audit selection survives. Each entry
        // is wrapped in AuditRow for display, newest first.
        AuditEntries.Clear();
        foreach (var e in r.Data.Entries.OrderByDescending(e => e.CreatedAt)) AuditEntries.Add(new AuditRow(e));
        return null;
    }

    // ------------------------------------------------------------------ actions

    private async Task ToggleOnlineRegistrationsAsync()
    {
        // The wanted state is the opposite of the last value the server reported, not of the check
        // box, so a click always asks for the other state.
        var wanted = !OnlineRegistrationsEnabled;
        var r = await _api.SetOnlineRegistrationsAsync(wanted);
        if (!r.Success)
        {
            // Re-raise so a check box that toggled itself goes back to the server's value.
            Raise(nameof(OnlineRegistrationsEnabled));
            StatusMessage = Describe("myClub.section.club", r);
            return;
        }
        // On success both the flag and the club record follow the new value. The flag is already
        // set here, so _club gets a with copy directly and Club is announced by hand.
        OnlineRegistrationsEnabled = wanted;
        if (Club is not null) _club = Club with { OnlineRegistrationsEnabled = wanted };
        Raise(nameof(Club));
        StatusMessage = T(wanted ? "myClub.status.onlineRegOn" : "myClub.status.onlineRegOff");
    }

    private Task EditPointSchemeAsync()
    {
        // The dialog works against the API itself; only Saved and Result tell what happened, a
        // null Result after saving meaning the scheme was deleted. Nothing is reloaded.
        var dialog = new PointSchemeDialog(_api);
        GarriRoDialog.ApplyOwner(dialog);
        dialog.ShowDialog();
        if (dialog.Saved)
            StatusMessage = T(dialog.Result is null ? "myClub.status.pointSchemeDeleted" : "myClub.status.pointSchemeSaved");
        return Task.CompletedTask;
    }

    private async Task CreateLicenseAsync()
    {
        // The dialog gets the loaded members as id and name pairs and the club email, which is
        // empty when no club is loaded.
        var members = Members.Select(m => (m.Id, m.FullName)).ToList();
        var dialog = new GenerateLicenseDialog(_api, Club?.Email ?? string.Empty, members);
        GarriRoDialog.ApplyOwner(dialog);
        dialog.ShowDialog();
        // Closing without creating a licence changes nothing; otherwise licences and then the
        // audit log are reloaded.
        if (!dialog.LicenseCreated) return;
        await LoadLicensesAsync();
        await AuditAfterChangeAsync();
    }

    private async Task RevokeLicenseAsync()
    {
        if (SelectedLicense is not { } license) return;
        // The confirmation shows only the masked key and the role.
        if (!Confirm(T("myClub.licenses.revoke.confirm", MaskKey(license.LicenseKey), license.Role), T("myClub.licenses.revoke"))) return;
        var r = await _api.RevokeLicenseAsync(license.Id);
        if (!r.Success) { StatusMessage = Describe("myClub.section.licenses", r); return; }
        // The status is written after the reload because LoadLicensesAsync sets its own 'loaded'
        // message; the captured license still holds the key.
        await LoadLicensesAsync();
        StatusMessage = T("myClub.status.licenseRevoked", MaskKey(license.LicenseKey));
        await AuditAfterChangeAsync();
    }

    private async Task AssignMemberAsync()
    {
        if (SelectedLicense is not { } license || MemberToAssign is not { } member) return;
        // Both values were captured above, so the status names the licence and member that were
        // sent even if the selection changes meanwhile.
        var r = await _api.AssignMemberToLicenseAsync(license.Id, member.Id);
        if (!r.Success) { StatusMessage = Describe("myClub.section.licenses", r); return; }
        await LoadLicensesAsync();
        StatusMessage = T("myClub.status.licenseAssigned", MaskKey(license.LicenseKey), member.FullName);
        await AuditAfterChangeAsync();
    }

    private async Task EditMemberAsync(ClubMember? existing)
    {
        var dialog = new MemberDialog(_api, existing);
        GarriRoDialog.ApplyOwner(dialog);
        // ShowDialog returns a nullable bool; anything but true, or true without a saved member,
        // leaves the lists untouched.
        if (dialog.ShowDialog() != true || dialog.SavedMember is null) return;
        // Selecting the saved member first lets the reload's Replace keep the selection on it by
        // id, a newly created member included.
        SelectedMember = dialog.SavedMember;
        await LoadMembersAsync();
        // Licences show the member's name.
        await LoadLicensesAsync();
        StatusMessage = T(existing is null ? "myClub.status.memberCreated" : "myClub.status.memberUpdated", dialog.SavedMember.FullName);
    }

    private async Task DeleteMemberAsync()
    {
        if (SelectedMember is not { } member) return;
        if (!Confirm(T("myClub.members.delete.confirm", member.FullName), T("myClub.members.delete"))) return;
        var r = await _api.DeleteMemberAsync(member.Id);
        if (!r.Success) { StatusMessage = Describe("myClub.section.members", r); return; }
        // The selection is cleared before reloading so Replace has no id to look for; licences are
        // reloaded too because they show member names.
        SelectedMember = null;
        await LoadMembersAsync();
        await LoadLicensesAsync();
        StatusMessage = T("myClub.status.memberDeleted", member.FullName);
    }

    private async Task ApproveMembershipAsync()
    {
        if (SelectedMembership is not { } m) return;
        var r = await _api.ApproveMembershipAsync(m.Id);
        // Approval needs no reason; reject and revoke below ask for an optional one and stop when
        // the user cancels.
        await AfterMembershipChangeAsync(r, "myClub.status.membershipApproved", m);
    }

    private async Task RejectMembershipAsync()
    {
        if (SelectedMembership is not { } m) return;
        if (!AskReason(T("myClub.memberships.reject"), T("myClub.memberships.reject.prompt", m.FullName), out var reason)) return;
        var r = await _api.RejectMembershipAsync(m.Id, reason);
        await AfterMembershipChangeAsync(r, "myClub.status.membershipRejected", m);
    }

    private async Task RevokeMembershipAsync()
    {
        if (SelectedMembership is not { } m) return;
        if (!AskReason(T("myClub.memberships.revoke"), T("myClub.memberships.revoke.prompt", m.FullName), out var reason)) return;
        var r = await _api.RevokeMembershipAsync(m.Id, reason);
        await AfterMembershipChangeAsync(r, "myClub.status.membershipRevoked", m);
    }

    private async Task AfterMembershipChangeAsync(ApiResult<object> r, string doneKey, ClubMembership m)
    {
        // Shared tail of the three membership actions: a failure reports the membership section
        // error, and a success reloads the list under the current filter before naming the member.
        if (!r.Success) { StatusMessage = Describe("myClub.section.memberships", r); return; }
        await LoadMembershipsAsync();
        StatusMessage = T(doneKey, m.FullName);
    }

    private async Task ConfirmRegistrationAsync()
    {
        if (SelectedRegistration is not { } reg) return;
        var r = await _api.ConfirmRegistrationAsync(reg.Id);
        if (!r.Success) { StatusMessage = Describe("myClub.section.registrations", r); return; }
        // Only the registrations of the selected tournament are reloaded; the status comes after
        // so the loader's text does not replace it.
        await LoadRegistrationsAsync();
        StatusMessage = T("myClub.status.registrationConfirmed", reg.FullName);
    }

    private async Task RejectRegistrationAsync()
    {
        if (SelectedRegistration is not { } reg) return;
        if (!AskReason(T("myClub.registrations.reject"), T("myClub.registrations.reject.prompt", reg.FullName), out var reason)) return;
        var r = await _api.RejectRegistrationAsync(reg.Id, reason);
        if (!r.Success) { StatusMessage = Describe("myClub.section.registrations", r); return; }
        await LoadRegistrationsAsync();
        StatusMessage = T("myClub.status.registrationRejected", reg.FullName);
    }

    private async Task ClosePublishedTournamentAsync()
    {
        if (SelectedTournament is not { } t) return;
        if (!Confirm(T("myClub.tournaments.close.confirm", t.Name), T("myClub.tournaments.close"))) return;
        var r = await _api.ClosePublishedTournamentAsync(t.Id);
        if (!r.Success) { StatusMessage = Describe("myClub.section.tournaments", r); return; }
        // Reloading the tournament list also reloads registrations for the kept selection.
        await LoadPublishedTournamentsAsync();
        StatusMessage = T("myClub.status.tournamentClosed", t.Name);
    }

    private async Task PublishResultsAsync()
    {
        if (SelectedTournament is not { } t) return;
        // Publishing happens inside the dialog; its Published flag decides whether the list is
        // reloaded.
        var dialog = new PublishResultsDialog(_api, t.Id, t.Name);
        GarriRoDialog.ApplyOwner(dialog);
        dialog.ShowDialog();
        if (!dialog.Published) return;
        await LoadPublishedTournamentsAsync();
        StatusMessage = T("myClub.status.resultsPublished", t.Name);
    }

    private async Task EditSeasonAsync(Season? existing)
    {
        var dialog = new SeasonDialog(_api, existing);
        GarriRoDialog.ApplyOwner(dialog);
        dialog.ShowDialog();
        if (!dialog.Saved) return;
        // A saved result becomes the selection so the reload keeps it. Without a Result, the
        // selection is left alone and the status falls back to the old name, or to empty.
        if (dialog.Result is not null) SelectedSeason = dialog.Result;
        await LoadSeasonsAsync();
        StatusMessage = T(existing is null ? "myClub.status.seasonCreated" : "myClub.status.seasonUpdated", dialog.Result?.Name ?? existing?.Name ?? string.Empty);
    }

    private async Task DeleteSeasonAsync()
    {
        if (SelectedSeason is not { } s) return;
        // The confirmation includes the season's tournament count.
        if (!Confirm(T("myClub.seasons.delete.confirm", s.Name, s.TournamentsCount), T("myClub.seasons.delete"))) return;
        var r = await _api.DeleteSeasonAsync(s.Id);
        if (!r.Success) { StatusMessage = Describe("myClub.section.seasons", r); return; }
        SelectedSeason = null;
        await LoadSeasonsAsync();
        StatusMessage = T("myClub.status.seasonDeleted", s.Name);
    }

    private async Task DeleteStructureAsync()
    {
        if (SelectedStructure is not { } s) return;
        if (!Confirm(T("myClub.structures.delete.confirm", s.Name), T("myClub.structures.delete"))) return;
        // Structures are deleted by slug; the other sections use Id.
        var r = await _api.DeleteStructureAsync(s.Slug);
        if (!r.Success) { StatusMessage = Describe("myClub.section.structures", r); return; }
        SelectedStructure = null;
        await LoadStructuresAsync();
        StatusMessage = T("myClub.status.structureDeleted", s.Name);
        await AuditAfterChangeAsync();
    }

    /// <summary>Licence and structure changes are audited server-side; the log is reloaded quietly.</summary>
    private async Task AuditAfterChangeAsync()
    {
        // The returned error text is ignored and exceptions are swallowed, so a failed audit
        // refresh never replaces the action's status message.
        try { await LoadAuditCoreAsync(); }
        catch (Exception) { /* the audit tab keeps its previous rows */ }
    }

    // ------------------------------------------------------------------ helpers

    private async Task ReportAsync(Func<Task<string?>> load, string doneKey)
    {
        // Exceptions from load are not caught here; they reach RunAsync, which reports them as
        // unexpected.
        var error = await load();
        StatusMessage = error ?? T(doneKey);
    }

    /// <summary>Runs a command body with the busy flag and turns any exception into a status message.</summary>
    private async Task RunAsync(Func<Task> body)
    {
        using var _ = Busy();
        try
        {
            // An exception from the body becomes the status message. The finally block requeries
            // so commands whose predicates read changed state update.
            await body();
        }
        catch (Exception ex)
        {
            StatusMessage = T("myClub.error.unexpected", ex.Message);
        }
        finally
        {
            CommandManager.InvalidateRequerySuggested();
        }
    }

    private IDisposable Busy()
    {
        // Each scope must be disposed once; callers hold it in a using so the count drops even
        // when the body throws.
        _busyCount++;
        IsBusy = true;
        return new BusyScope(this);
    }

    private sealed class BusyScope(MyClubViewModel owner) : IDisposable
    {
        private bool _done;
        public void Dispose()
        {
            // _done makes a second Dispose a no-op, so the shared count cannot fall below the
            // number of open scopes.
            if (_done) return;
            _done = true;
            owner._busyCount--;
            owner.IsBusy = owner._busyCount > 0;
        }
    }

    private static string Describe<TData>(string sectionKey, ApiResult<TData> r) where TData : class
    {
        // Takes the most specific text available: detail, then code, then HTTP status. For
        // example, no detail, no code and status 403 gives 'HTTP 403'. With none of them, such as
        // a success without data, the 'no data' text is used.
        var what = r.ErrorDetail ?? r.ErrorCode ?? (r.HttpStatus is { } s ? "HTTP " + s : T("myClub.error.noData"));
        return T("myClub.error.section", T(sectionKey), what);
    }

    /// <summary>
    /// Refills <paramref name="target"/> and keeps the selection on the item with the same id
    /// when it is still there.
    /// </summary>
    private static void Replace<TItem>(ObservableCollection<TItem> target, IEnumerable<TItem> items,
        Func<TItem, string> id, string? selectedId, Action<TItem?> select) where TItem : class
    {
        // The collection is cleared and refilled rather than diffed, so bound views see a reset
        // followed by adds.
        target.Clear();
        foreach (var item in items) target.Add(item);
        // The select callback goes through the property setter, so the change is raised and
        // commands requery; no previous selection, or an id no longer present, selects null.
        select(selectedId is null ? null : target.FirstOrDefault(i => id(i) == selectedId));
    }

    private static IReadOnlyList<StatusFilter> BuildFilters(params string[] statuses)
    {
        // Labels come from keys built as 'myClub.status.' plus the status, e.g.
        // 'myClub.status.pending'.
        var list = new List<StatusFilter> { new(null, T("myClub.filter.all")) };
        list.AddRange(statuses.Select(s => new StatusFilter(s, T("myClub.status." + s))));
        return list;
    }

    /// <summary>
    /// Every confirmation uses the screen's title; a false result stops the action before any API
    /// call.
    /// </summary>
    private static bool Confirm(string message, string confirmLabel)
        => GarriRoDialog.ShowConfirm(message, confirmLabel, T("myClub.title"));

    /// <summary>Asks for an optional reason; false when the user cancels.</summary>
    private static bool AskReason(string title, string prompt, out string? reason)
    {
        // The dialog starts with an empty value; a blank answer still confirms and yields a null
        // reason.
        var dialog = new Controls.InputDialog(title, prompt, string.Empty, T("common.cancel"));
        GarriRoDialog.ApplyOwner(dialog);
        if (dialog.ShowDialog() != true) { reason = null; return false; }
        reason = NullIfBlank(dialog.Value);
        return true;
    }

    /// <summary>Shows only the last four characters of a licence key.</summary>
    private static string MaskKey(string? key)
        => string.IsNullOrEmpty(key) ? "—" : key.Length <= 4 ? key : "…" + key[^4..];

    /// <summary>
    /// Whitespace-only input becomes null and anything else is trimmed, so '  pending ' gives
    /// 'pending'.
    /// </summary>
    private static string? NullIfBlank(string? s) => string.IsNullOrWhiteSpace(s) ? null : s.Trim();

    private ApiClaims? SafeClaims()
    {
        // Any exception from reading the claims yields null, so CurrentRole shows empty.
        try { return _auth.CurrentClaims; }
        catch (Exception) { return null; }
    }

    /// <summary>
    /// Every user-facing text goes through the shared localization instance, with args passed along
    /// with the key.
    /// </summary>
    private static string T(string key, params object[] args) => LocalizationProxy.Instance.T(key, args);

    private bool Set<TValue>(ref TValue field, TValue value, [CallerMemberName] string? name = null)
    {
        // Equal values change nothing and raise nothing; the bool result lets setters run side
        // effects only on a real change.
        if (EqualityComparer<TValue>.Default.Equals(field, value)) return false;
        field = value;
        Raise(name);
        // Any property change asks WPF to re-run every command's CanExecute, since the predicates
        // read these properties.
        CommandManager.InvalidateRequerySuggested();
        return true;
    }

    private void Raise([CallerMemberName] string? name = null)
        => PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(name));

    /// <summary>A status choice of a filter combo box; a null value means every status.</summary>
    public sealed record StatusFilter(string? Value, string Label)
    {
        /// <summary>
        /// Combo boxes show the Label through ToString.
        /// </summary>
        public override string ToString() => Label;
    }

    /// <summary>An audit entry with its change set flattened for a grid cell.</summary>
    public sealed class AuditRow
    {
        public AuditRow(AuditEntry entry)
        {
            Entry = entry;
            // A default JsonElement has kind Undefined, so absent and null change sets both show
            // as an empty cell; anything else is shown as its raw JSON text.
            Changes = entry.Changes.ValueKind is JsonValueKind.Undefined or JsonValueKind.Null
                ? string.Empty
                : entry.Changes.GetRawText();
            // The target is the first non-null of structure name, slug and id, or empty.
            Target = entry.StructureName ?? entry.StructureSlug ?? entry.StructureId ?? string.Empty;
        }

        public AuditEntry Entry { get; }
        public DateTimeOffset CreatedAt => Entry.CreatedAt;
        public string Actor => Entry.Actor;
        public string Action => Entry.Action;
        public string Target { get; }
        public string Changes { get; }
    }

    /// <summary>A command whose body runs through <see cref="RunAsync"/> (busy flag, errors to the status line).</summary>
    private ICommand Command(Func<Task> body, Func<bool>? canExecute = null)
        => new AsyncCommand(() => RunAsync(body), canExecute);

    /// <summary>An ICommand over an async body; disabled while it runs.</summary>
    private sealed class AsyncCommand(Func<Task> execute, Func<bool>? canExecute) : ICommand
    {
        /// <summary>
        /// Per-command flag: while a body runs, CanExecute is false, so a second click cannot start
        /// it again.
        /// </summary>
        private bool _running;

        public event EventHandler? CanExecuteChanged
        {
            // The event is WPF's RequerySuggested, so each InvalidateRequerySuggested call in this
            // class refreshes every command's state.
            add => CommandManager.RequerySuggested += value;
            remove => CommandManager.RequerySuggested -= value;
        }

        public bool CanExecute(object? parameter) => !_running && (canExecute?.Invoke() ?? true);

        public async void Execute(object? parameter)
        {
            // Checked again because Execute can be called directly, not only from an enabled
            // control.
            if (!CanExecute(parameter)) return;
            _running = true;
            // Raised before the await so bound controls grey out while the body runs.
            CommandManager.InvalidateRequerySuggested();
            try
            {
                await execute();
            }
            catch (Exception)
            {
                // The body reports its own failures; nothing may escape an async void.
            }
            finally
            {
                _running = false;
                CommandManager.InvalidateRequerySuggested();
            }
        }
    }
}
