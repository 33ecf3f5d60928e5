/*
 * Lists the .mp4 clips in each rarity folder under the output directory's Assets/SpaceKO and lets
 * the user add, replace, delete, preview and full-screen them, keeping database gift records in
 * step. On Loaded, the catalog syncer reconciles the folder with the database, Refresh rebuilds
 * every rarity section from disk, and the preloader warms the folder in the background. Add and
 * replace write through CopyToBoth, which copies into the runtime folder and a mirror in the
 * project source tree; add and delete then update the record through UpsertGiftAsync. Preview
 * clicks ask MediaPlaybackCoordinator what to do, and MediaOpened and MediaFailed report back to
 * it, with one automatic retry per failed path tracked in _failRetryCount. Language changes
 * rebuild the list, because every label is read from _loc when the list is built.
 */
using GarriRo.Application.Interfaces;
using GarriRo.Application.Services;
using GarriRo.Domain.Entities;
using GarriRo.Domain.Enums;
using GarriRo.Infrastructure.Storage;
using GarriRo.Presentation.Services;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Win32;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Threading.Tasks;

namespace GarriRo.Presentation.Views;

public partial class SpaceKoMediaManagerView : UserControl
{
    /// <summary>
    /// The order here sets the section order on screen, and each name is also a folder name.
    /// UpsertGiftAsync parses the name into SpaceKORarity and does nothing when parsing fails, so a
    /// new entry needs both a matching folder and an enum member.
    /// </summary>
    private static readonly string[] Rarities = { "Common", "Rare", "Epic", "Legend" };
    private readonly VideoPreloader _preloader;
    private readonly SpaceKoVideoWarmUpService _warmer;
    private readonly Mp4FaststartCacheService _faststart;   // may be null in design surface
    private readonly ISpaceKORepository _spaceKORepo;
    private readonly SpaceKOCatalogSyncer _syncer;
    private readonly Application.Services.ILocalizationService _loc;

    /// <summary>
    /// The runtime folder next to the executable, recomputed on each access; every Tag path and the
    /// player's Source point inside it, or at a fast-start cache path.
    /// </summary>
    private string AssetsRoot => Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Assets", "SpaceKO");

    /// <summary>
    /// Source assets directory in project root (three levels up from the output directory).
    /// Used to keep source assets in sync for build copies.
    /// </summary>
    private string SourceAssetsRoot
    {
        get
        {
            // GetFullPath collapses the three ".." segments, so a base directory of
            // Proj\bin\Debug\net8.0\ yields Proj\Assets\SpaceKO.
            return Path.GetFullPath(Path.Combine(
                AppDomain.CurrentDomain.BaseDirectory, "..", "..", "..", "Assets", "SpaceKO"));
        }
    }

    // ── DEBUG trace helper ─────────────────────────────────────────────────
    // Writes timestamped diagnostic lines to Debug Output window, so a dev
    // can see the exact sequence of events even when the UI looks blank.
    // Free in Release builds (compiled out).
    private static void Log(string msg)
        => System.Diagnostics.Debug.WriteLine($"[SpaceKO @{System.DateTime.Now:HH:mm:ss.fff}] {msg}");

    // ── State ───────────────────────────────────────────────────────────────
    private readonly MediaPlaybackCoordinator _coord = new();

    /// <summary>Tracks per-file retry attempts for auto-recovery from OS-locked files.</summary>
    private readonly Dictionary<string, int> _failRetryCount = new();

    /// <summary>
    /// Every service except localization is resolved with ?. and GetService, so a missing provider
    /// or registration leaves that field null, and the code that uses it checks for null.
    /// Localization uses ! and GetRequiredService, so construction throws without it.
    /// </summary>
    public SpaceKoMediaManagerView()
    {
        InitializeComponent();
        // Only the preloader has a fallback instance, because preview, full-screen and the Loaded
        // handler call it without a null check.
        _preloader = App.ServiceProvider?.GetService<VideoPreloader>() ?? new VideoPreloader();
        _spaceKORepo = App.ServiceProvider?.GetService<ISpaceKORepository>()!;
        _syncer = App.ServiceProvider?.GetService<SpaceKOCatalogSyncer>()!;
        _warmer   = App.ServiceProvider?.GetService<SpaceKoVideoWarmUpService>()!;
        _faststart = App.ServiceProvider?.GetService<Mp4FaststartCacheService>()!;
        _loc = App.ServiceProvider!.GetRequiredService<Application.Services.ILocalizationService>();

        // WPF raises Loaded each time the control enters a visual tree, so every re-entry syncs
        // the database and rebuilds the list again.
        Loaded += async (_, _) =>
        {
            Log("Loaded — sync syncer + refresh");
            // Sync folder contents to DB first, then render UI.
            if (_syncer is not null)
                await _syncer.SyncAsync(AssetsRoot);
            // Runs after the sync has been awaited, so the database reflects the folder before the
            // sections are drawn.
            Refresh();
            // The folder preload is started and not awaited, so the list shows at once and byte
            // warming continues on a pool thread.
            _ = Task.Run(() => _preloader.PreloadFolderAsync(AssetsRoot, "*.mp4"));
        };

        // Stop playback and clear media source when the view is removed from the visual tree.
        Unloaded += (_, _) =>
        {
            // LocalizationProxy.Instance is shared, so this handler is removed here; otherwise the
            // shared instance would keep this view reachable and keep calling Refresh on it.
            GarriRo.Presentation.Services.LocalizationProxy.Instance.PropertyChanged -= LocalizationProxy_PropertyChanged;
            // Stop or Source may throw if the player was never initialized; such errors are
            // swallowed, since the view is being torn down.
            try
            {
                Player.Stop();
                Player.Source = null;
            }
            catch { }
        };

        GarriRo.Presentation.Services.LocalizationProxy.Instance.PropertyChanged += LocalizationProxy_PropertyChanged;
    }

    private void LocalizationProxy_PropertyChanged(object? sender, System.ComponentModel.PropertyChangedEventArgs e)
    {
        // "Item[]" is the property name WPF bindings use for indexer changes, so both a changed
        // string table and a language switch trigger a rebuild.
        if (e.PropertyName == "Item[]" || e.PropertyName == nameof(GarriRo.Presentation.Services.LocalizationProxy.Language))
        {
            // BeginInvoke queues Refresh on this control's dispatcher, so the rebuild runs on the
            // UI thread even when the event comes from elsewhere, and after the current handler
            // returns.
            Dispatcher.BeginInvoke(new Action(Refresh));
        }
    }

    /// <summary>
    /// Discards and rebuilds every section, which re-reads file sizes and re-attaches fresh click
    /// handlers; the Player and the coordinator state are left untouched.
    /// </summary>
    private void Refresh()
    {
        RarityList.Children.Clear();
        foreach (var rarity in Rarities)
            RarityList.Children.Add(BuildRaritySection(rarity));
    }

    /// <summary>
    /// Creates the rarity folder if it is missing, so an empty rarity still shows a header with its
    /// Add button. Each file row carries the full runtime path in its Tag and in every button's
    /// Tag.
    /// </summary>
    private UIElement BuildRaritySection(string rarity)
    {
        var folder = Path.Combine(AssetsRoot, rarity);
        Directory.CreateDirectory(folder);
        // Only .mp4 files directly in the folder are listed, not subfolders, in the order the file
        // system returns them; ToList takes the snapshot once.
        var files = Directory.EnumerateFiles(folder, "*.mp4").ToList();

        // The default arm only covers a name outside the Rarities list.
        var color = rarity switch
        {
            "Common"  => ThemeBrushes.SecondaryText,
            "Rare"    => (System.Windows.Media.Brush)new System.Windows.Media.BrushConverter().ConvertFromString("#42A5F5")!,
            "Epic"    => (System.Windows.Media.Brush)new System.Windows.Media.BrushConverter().ConvertFromString("#AB47BC")!,
            "Legend"  => ThemeBrushes.BrightGold,
            _         => ThemeBrushes.Text
        };

        var stack = new StackPanel { Margin = new Thickness(0, 0, 0, 16) };

        // Header row: rarity title + Add button
        var headerGrid = new Grid();
        headerGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(1, GridUnitType.Star) });
        headerGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Auto });

        var title = new TextBlock
        {
            Text = $"● {rarity.ToUpperInvariant()}",
            FontWeight = FontWeights.Bold,
            FontSize = 13,
            Foreground = color
        };
        Grid.SetColumn(title, 0);
        headerGrid.Children.Add(title);

        // AddVideo_Click reads the rarity back from this Tag to choose the target folder.
        var addBtn = new Button
        {
            Content = _loc.T("spaceKoMedia.btn.add"),
            Style = (Style)FindResource("SecondaryButtonStyle"),
            Width = 130,
            Height = 38,
            FontSize = 12,
            Padding = new Thickness(10, 6, 10, 6),
            Tag = rarity
        };
        addBtn.Click += AddVideo_Click;
        Grid.SetColumn(addBtn, 1);
        headerGrid.Children.Add(addBtn);

        stack.Children.Add(headerGrid);

        // With no files the section ends after the header and an italic placeholder.
        if (files.Count == 0)
        {
            stack.Children.Add(new TextBlock
            {
                Text = _loc.T("spaceKoMedia.noVideos"),
                FontSize = 11,
                FontStyle = FontStyles.Italic,
                Foreground = ThemeBrushes.MutedText,
                Margin = new Thickness(0, 6, 0, 0)
            });
            return stack;
        }

        foreach (var file in files)
        {
            var name = Path.GetFileName(file);
            // Bytes are divided by 1024 twice: 5,242,880 bytes gives 5.0, shown with F1 as "5.0
            // MB".
            var sizeMb = new FileInfo(file).Length / 1024.0 / 1024.0;

            var row = new Border
            {
                Background        = ThemeBrushes.Background,
                BorderBrush       = ThemeBrushes.Border,
                BorderThickness   = new Thickness(1),
                CornerRadius      = new CornerRadius(6),
                Padding           = new Thickness(10, 6, 10, 6),
                Margin            = new Thickness(0, 6, 0, 0),
                Tag               = file
            };

            var grid = new Grid();
            grid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(1, GridUnitType.Star) });
            grid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Auto });
            grid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Auto });
            grid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Auto });

            var nameStack = new StackPanel();
            nameStack.Children.Add(new TextBlock { Text = name, FontWeight = FontWeights.Bold, Foreground = ThemeBrushes.Text });
            nameStack.Children.Add(new TextBlock { Text = $"{sizeMb:F1} MB", FontSize = 10, FontFamily = new System.Windows.Media.FontFamily("Consolas"), Foreground = ThemeBrushes.MutedText });
            Grid.SetColumn(nameStack, 0);
            grid.Children.Add(nameStack);
            var btnStyle = (Style)FindResource("SecondaryButtonStyle");
            var iconPadding = new Thickness(0);

            // The Tag holds the runtime path; PreviewVideo_Click may swap it for a fast-start
            // cache path before playing.
            var preview = new Button { Content = "▶", Width = 38, Height = 38, Tag = file, Margin = new Thickness(4, 0, 0, 0), Style = btnStyle, Padding = iconPadding, FontSize = 14, ToolTip = _loc.T("spaceKoMedia.tooltip.preview") };
            preview.Click += PreviewVideo_Click;
            Grid.SetColumn(preview, 1);
            grid.Children.Add(preview);

            var replace = new Button { Content = "↻", Width = 38, Height = 38, Tag = file, Margin = new Thickness(4, 0, 0, 0), Style = btnStyle, Padding = iconPadding, FontSize = 14, ToolTip = _loc.T("spaceKoMedia.tooltip.replace") };
            replace.Click += ReplaceVideo_Click;
            Grid.SetColumn(replace, 2);
            grid.Children.Add(replace);

            var delete = new Button { Content = "✕", Width = 38, Height = 38, Tag = file, Margin = new Thickness(4, 0, 0, 0), Style = btnStyle, Padding = iconPadding, FontSize = 14, Foreground = ThemeBrushes.DangerText, ToolTip = _loc.T("spaceKoMedia.tooltip.delete") };
            delete.Click += DeleteVideo_Click;
            Grid.SetColumn(delete, 3);
            grid.Children.Add(delete);

            row.Child = grid;
            stack.Children.Add(row);
        }

        return stack;
    }

    // ── Add / Replace / Delete ──────────────────────────────────────────────

    private async void AddVideo_Click(object sender, RoutedEventArgs e)
    {
        // Ignores clicks from anything but a Button whose Tag is a rarity string.
        if (sender is not Button { Tag: string rarity }) return;

        var dlg = new OpenFileDialog { Filter = _loc.T("spaceKoMedia.fileFilter"), Multiselect = false };
        if (dlg.ShowDialog() != true) return;

        try
        {
            var fileName = Path.GetFileName(dlg.FileName);
            // The picked file keeps its own name. If that name already exists in the rarity
            // folder, CopyToBoth replaces the file without asking.
            CopyToBoth(dlg.FileName, rarity, fileName);
            // If a record with this rarity and file name was deactivated by an earlier delete, it
            // is switched back to active instead of being created again.
            await UpsertGiftAsync(rarity, fileName, isActive: true);
            // Kick off the fast-start cache warm-up in the background so the
            // next preview of this file opens faster.
            if (_faststart is not null)
            {
                var dest = Path.Combine(AssetsRoot, rarity, fileName);
                // The cache warm-up is started and not awaited; Refresh does not wait for it.
                _ = _faststart.EnsureCachedAsync(dest);
            }
            Refresh();
        }
        catch (Exception ex)
        {
            GarriRoDialog.ShowInfo(_loc.T("spaceKoMedia.error.copy", ex.Message));
        }
    }

    /// <summary>
    /// New content is copied under the old file name, so the record keyed by rarity and file name
    /// stays valid and the repository is not touched.
    /// </summary>
    private void ReplaceVideo_Click(object sender, RoutedEventArgs e)
    {
        if (sender is not Button { Tag: string path }) return;

        var dlg = new OpenFileDialog { Filter = _loc.T("spaceKoMedia.fileFilter") };
        if (dlg.ShowDialog() != true) return;

        try
        {
            // Stops the player and clears its Source first, releasing any OS lock the player holds
            // on the file before it is overwritten.
            StopPlayer();
            // The rarity is the parent folder's name, so ...\SpaceKO\Epic\nova.mp4 yields "Epic".
            var rarity = Path.GetFileName(Path.GetDirectoryName(path))!;
            var fileName = Path.GetFileName(path);
            CopyToBoth(dlg.FileName, rarity, fileName, overwrite: true);
            // Replacing a file under the same path makes the old fast-start
            // cache entry stale; refresh it eagerly so the next preview is fast.
            if (_faststart is not null)
            {
                _ = _faststart.EnsureCachedAsync(path);
            }
            Refresh();
        }
        catch (Exception ex)
        {
            GarriRoDialog.ShowInfo(_loc.T("spaceKoMedia.error.replace", ex.Message));
        }
    }

    private async void DeleteVideo_Click(object sender, RoutedEventArgs e)
    {
        if (sender is not Button { Tag: string path }) return;

        // A declined confirmation leaves files and records unchanged.
        if (!GarriRoDialog.ShowQuestion(_loc.T("spaceKoMedia.delete.confirm", Path.GetFileName(path)), _loc.T("common.confirm"))) return;

        try
        {
            // The player is stopped even when it shows a different file, so no open handle blocks
            // the delete.
            StopPlayer();
            var rarity = Path.GetFileName(Path.GetDirectoryName(path))!;
            var fileName = Path.GetFileName(path);

            // Delete actual file
            if (System.IO.File.Exists(path))
                System.IO.File.Delete(path);

            // Delete mirror copy in source directory
            var relativePath = Path.GetRelativePath(AssetsRoot, path);
            // GetRelativePath gives a path such as Epic\nova.mp4, which is joined to the
            // source-tree root to find the mirror copy.
            var sourcePath = Path.Combine(SourceAssetsRoot, relativePath);
            if (File.Exists(sourcePath))
                System.IO.File.Delete(sourcePath);

            // Deactivate gift record in database
            await DeactivateGiftAsync(rarity, fileName);

            // Refresh runs only if both deletes and the database update succeed; any exception
            // goes to the error dialog instead.
            Refresh();
        }
        catch (Exception ex)
        {
            GarriRoDialog.ShowInfo(_loc.T("spaceKoMedia.error.delete", ex.Message));
        }
    }

    // ── Preview controls ────────────────────────────────────────────────────
    // The full lifecycle (Stop → init → SetSource → wait) is driven by
    // MediaPlaybackCoordinator so SetSource into a non-initialized MediaPlayer
    // is impossible. The View simply executes the action returned by the
    // coordinator.

    private async void PreviewVideo_Click(object sender, RoutedEventArgs e)
    {
        // The Tag holds the runtime path of the row's file.
        if (sender is not Button { Tag: string path }) return;

        // Resolve to fast-start cache path (falls back to original if cache missing).
        string resolved = path;
        if (_faststart is not null)
        {
            // ResolvePath returns either a cache path or the input path; a case-insensitive
            // mismatch counts as a hit, and an equal path counts as a miss.
            var cachePath = _faststart.ResolvePath(path);
            if (!string.Equals(cachePath, path, StringComparison.OrdinalIgnoreCase))
            {
                resolved = cachePath;
                Log($"PreviewVideo_Click  fast-start cache HIT → {Path.GetFileName(resolved)}");
            }
            else
            {
                Log("PreviewVideo_Click  fast-start cache MISS → background ensure");
                // On a miss the original plays now, and the cache is built in the background for
                // the next click.
                _ = _faststart.EnsureCachedAsync(path);
            }
        }

        Log($"PreviewVideo_Click ENTRY  path={Path.GetFileName(resolved)}  " +
            $"current={Path.GetFileName(_coord.CurrentPath ?? "<null>")}  busy={_coord.IsBusy}");

        // The coordinator gets the resolved path, so a cached and an uncached open of the same
        // clip are compared as different paths.
        var action = _coord.RequestPreview(resolved);
        Log($"→ action = {action}");

        try
        {
            switch (action)
            {
                // The coordinator reports nothing to do, so the player is not touched.
                case MediaPlaybackCoordinator.PreviewAction.Ignore:
                    return;

                // Replay rewinds and plays the already-open media without reopening it.
                case MediaPlaybackCoordinator.PreviewAction.Replay:
                    Player.Position = TimeSpan.Zero;
                    Player.Play();
                    return;

                case MediaPlaybackCoordinator.PreviewAction.OpenNew:
                    EmptyHint.Visibility = Visibility.Collapsed;

                    // Step 1: Stop + clear Source. This releases the OS file lock
                    //         on the previously-opened video (and on any leftover
                    //         pending open target).
                    try { Player.Stop(); }
                    catch (Exception ex) { Log("  Stop() threw: " + ex.Message); }
                    // With Source null, the preload below reads the file while no MediaPlayer
                    // holds it.
                    Player.Source = null;

                    // Step 2: Preload bytes into OS cache if not already loaded.
                    // Safe now because Source is null (no MediaPlayer holds the
                    // file).
                    if (!_preloader.IsLoaded(resolved))
                    {
                        Log($"→ preloading bytes into OS cache…");
                        // The await yields to the UI thread, so other clicks can be handled before
                        // Source is set.
                        await _preloader.PreloadAsync(resolved);
                    }

                    // Step 3: Set Source. MediaOpened/Failed handlers own any
                    //         further state transitions.
                    var fileUri = BuildFileUri(resolved);
                    Log($"→ setting Player.Source = {fileUri}");
                    // Opening is asynchronous; the outcome arrives in Player_MediaOpened or
                    // Player_MediaFailed, which report it to the coordinator.
                    Player.Source = fileUri;
                    return;
            }
        }
        catch (Exception ex)
        {
            Log("PreviewVideo_Click EXCEPTION: " + ex.GetType().Name + ": " + ex.Message);
            // Reports the failure so the coordinator does not stay waiting on an open that will
            // never complete.
            _coord.OnMediaFailed();
            GarriRoDialog.ShowInfo(_loc.T("spaceKoMedia.error.play", ex.Message));
        }
    }

    // ── MediaElement event handlers ─────────────────────────────────────────

    /// <summary>
    /// Fires when MediaOpened runs — including the *first* one that signals
    /// MediaElement is fully initialized (internal MediaPlayer ready). Only
    /// after this can we safely call Play(), Stop(), or change Source again.
    /// </summary>
    private void Player_MediaOpened(object sender, RoutedEventArgs e)
    {
        Log($"Player_MediaOpened  NatVidWxH={Player.NaturalVideoWidth}x{Player.NaturalVideoHeight}  " +
            $"HasVideo={Player.HasVideo}  HasAudio={Player.HasAudio}  Duration={Player.NaturalDuration}");

        // Returns the path the coordinator was waiting on, or null when no open was pending, so
        // stray MediaOpened events start nothing.
        var openedPath = _coord.OnMediaOpened();
        if (openedPath is null)
        {
            Log("→ MediaOpened but no pending — ignored");
            return;
        }
        // Reset retry counter — file opened successfully.
        _failRetryCount.Remove(openedPath);
        // Play failures are only logged; the coordinator has already recorded the open.
        try
        {
            Player.Play();
            Log("→ Play() called");
        }
        catch (Exception ex)
        {
            Log($"Play() EXCEPTION: {ex.GetType().Name}: {ex.Message} HResult=0x{ex.HResult:X8}");
        }
    }

    /// <summary>
    /// Transport buttons swallow errors from a player that has no media yet.
    /// </summary>
    private void Play_Click(object sender, RoutedEventArgs e)
    {
        try { Player.Play(); } catch { }
    }

    private void Pause_Click(object sender, RoutedEventArgs e)
    {
        try { Player.Pause(); } catch { }
    }

    private void Stop_Click(object sender, RoutedEventArgs e)
    {
        // Shares StopPlayer with replace and delete, so the empty hint and the coordinator are
        // reset too.
        StopPlayer();
    }

    /// <summary>
    /// Shows the current Source in a separate modal window with its own MediaElement; the inline
    /// Player is not paused.
    /// </summary>
    private async void Fullscreen_Click(object sender, RoutedEventArgs e)
    {
        if (Player.Source is null)
        {
            GarriRoDialog.ShowInfo(_loc.T("spaceKoMedia.noVideoLoaded"));
            return;
        }

        // Preload file bytes so the fullscreen MediaElement's first MediaOpened
        // fires quickly.
        var path = Player.Source.LocalPath;
        // LocalPath turns the file URI back into a path, which may be the fast-start cache copy
        // instead of the asset.
        if (!_preloader.IsLoaded(path))
            await _preloader.PreloadAsync(path);

        var win = new Window
        {
            Title           = _loc.T("spaceKoMedia.fullscreen.title"),
            Background      = System.Windows.Media.Brushes.Black,
            WindowStyle     = WindowStyle.None,
            WindowState     = WindowState.Maximized,
            Topmost         = true,
            Owner           = Window.GetWindow(this),
        };

        // Manual LoadedBehavior keeps the element idle until win.Loaded calls Play.
        var media = new MediaElement
        {
            Source          = Player.Source,
            LoadedBehavior  = MediaState.Manual,
            Stretch         = System.Windows.Media.Stretch.Uniform,
            ScrubbingEnabled= true,
        };

        win.Content = media;
        // The window has no chrome, so Escape is the keyboard way to close it.
        win.KeyDown += (_, ke) =>
        {
            if (ke.Key == System.Windows.Input.Key.Escape) win.Close();
        };
        win.Loaded += (_, _) => media.Play();
        // ShowDialog blocks this handler until the full-screen window closes.
        win.ShowDialog();
    }

    /// <summary>
    /// Plays the preview in a loop; a clip that ends after Stop has cleared Source is not
    /// restarted.
    /// </summary>
    private void Player_MediaEnded(object sender, RoutedEventArgs e)
    {
        if (Player.Source == null)
        {
            Log("MediaEnded ignored: Source is null");
            return;
        }

        // Loop preview playback until the user picks a different file or presses Stop.
        try
        {
            Player.Position = TimeSpan.Zero;
            Player.Play();
        }
        catch (Exception ex)
        {
            Log("MediaEnded loop failed: " + ex.Message);
        }
    }

    private async void Player_MediaFailed(object sender, ExceptionRoutedEventArgs e)
    {
        // MediaFailed fires when MediaElement cannot decode the file OR when
        // the OS blocks access to it. Surface the full HResult; commonly seen:
        //   0x80004004 (E_ABORT) — operation aborted, often I/O cancel
        //   0x80070020 (ERROR_SHARING_VIOLATION) — another process has the file locked
        //   0x80070005 (E_ACCESSDENIED) — insufficient permission
        //   0x80070002 (ERROR_FILE_NOT_FOUND) — stale path
        // Each failed file gets one auto-retry after a short delay,
        // since OS file locks are often transient.
        var failedPath = _coord.PendingPath ?? _coord.CurrentPath;
        // The HResult is used only for the log line.
        var hr = e.ErrorException.HResult;
        Log($"Player_MediaFailed : {e.ErrorException.GetType().Name}: {e.ErrorException.Message} " +
            $"(HResult=0x{hr:X8})  failedPath={Path.GetFileName(failedPath ?? "<null>")}");

        // The failure is reported before any retry, so the later RequestPreview sees the
        // coordinator with no open pending.
        _coord.OnMediaFailed();

        if (failedPath is null)
        {
            Log("→ ignored: no path was being opened");
            return;
        }

        // Check retry budget — max 1 auto-retry per file to avoid infinite loops.
        _failRetryCount.TryGetValue(failedPath, out var retries);
        // TryGetValue yields 0 for an unseen path. The first failure stores 1 and retries; a
        // second failure finds 1, removes the entry and shows the dialog, so a later click gets
        // one retry again.
        if (retries < 1)
        {
            _failRetryCount[failedPath] = retries + 1;
            Log($"→ auto-retry #{retries + 1} for {Path.GetFileName(failedPath)}");

            // Delay gives the OS time to release whatever handle caused the lock.
            try
            {
                // 150 ms before and 50 ms after clearing Source; the retry sets Source again
                // without preloading.
                await Task.Delay(150);
                Player.Stop();
                Player.Source = null;
                await Task.Delay(50);
                // Asks the coordinator again so the retry is tracked as pending; any action other
                // than OpenNew leaves Source null.
                var retryAction = _coord.RequestPreview(failedPath);
                if (retryAction is MediaPlaybackCoordinator.PreviewAction.OpenNew)
                    Player.Source = BuildFileUri(failedPath);
            }
            catch (Exception retryEx)
            {
                Log("  retry failed: " + retryEx.Message);
            }
            return;
        }

        // Exhausted retries — clear count and report error.
        _failRetryCount.Remove(failedPath);

        // Shown only after the single retry has also failed.
        GarriRoDialog.ShowInfo(_loc.T("spaceKoMedia.error.play", e.ErrorException.Message));
    }

    /// <summary>Build a proper file URI even for paths containing spaces/Unicode.</summary>
    private static Uri BuildFileUri(string absolutePath)
        => new(Path.GetFullPath(absolutePath), UriKind.Absolute);

    /// <summary>
    /// Clears the player, shows the empty hint and resets the coordinator; if Stop throws, the
    /// remaining steps are skipped and the error is swallowed.
    /// </summary>
    private void StopPlayer()
    {
        try
        {
            Player.Stop();
            Player.Source = null;
            EmptyHint.Visibility = Visibility.Visible;
            _coord.OnStop();
        }
        catch { }
    }

    /// <summary>
    /// Does nothing when there is no repository or the name does not parse into SpaceKORarity.
    /// Enum.TryParse is case-sensitive here, so "epic" would be skipped.
    /// </summary>
    private async Task UpsertGiftAsync(string rarityName, string fileName, bool isActive)
    {
        if (_spaceKORepo is null) return;
        
        if (!Enum.TryParse(rarityName, out SpaceKORarity rarity)) return;

        // Loads every gift and filters in memory; records are matched on rarity plus exact,
        // case-sensitive file name.
        var gifts = await _spaceKORepo.GetAllGiftsAsync();
        var existing = gifts.FirstOrDefault(g => g.Rarity == rarity && g.VideoFileName == fileName);

        // An existing record is saved only when its active flag changes, so adding a file that is
        // already active writes nothing.
        if (existing != null)
        {
            if (existing.IsActive != isActive)
            {
                existing.IsActive = isActive;
                await _spaceKORepo.SaveGiftAsync(existing);
            }
        }
        else
        {
            // A new record takes its name from the file name without extension, so "nova.mp4"
            // becomes "nova".
            var newGift = new SpaceKOGift
            {
                Name = Path.GetFileNameWithoutExtension(fileName),
                Rarity = rarity,
                VideoFileName = fileName,
                IsActive = isActive
            };
            await _spaceKORepo.SaveGiftAsync(newGift);
        }
    }

    /// <summary>
    /// Goes through the upsert, so deleting a file that has no record creates an inactive one.
    /// </summary>
    private async Task DeactivateGiftAsync(string rarityName, string fileName)
    {
        await UpsertGiftAsync(rarityName, fileName, isActive: false);
    }

    /// <summary>
    /// Only the runtime copy can fail the operation; its exceptions reach the caller's error
    /// dialog. Any failure writing the source-tree mirror is swallowed.
    /// </summary>
    private void CopyToBoth(string source, string rarity, string targetName, bool overwrite = false)
    {
        var runtimeDest = Path.Combine(AssetsRoot, rarity, targetName);
        Directory.CreateDirectory(Path.GetDirectoryName(runtimeDest)!);
        // The flag is true whenever the target exists, so an existing file is always replaced,
        // whatever overwrite is; a missing target is simply created.
        File.Copy(source, runtimeDest, overwrite || File.Exists(runtimeDest));

        try
        {
            var sourceDest = Path.Combine(SourceAssetsRoot, rarity, targetName);
            Directory.CreateDirectory(Path.GetDirectoryName(sourceDest)!);
            File.Copy(source, sourceDest, overwrite || File.Exists(sourceDest));
        }
        catch { }
    }
}
