/*
 * Turns one ClockLayoutCell into a WPF element tree for the clock display. Create picks a builder
 * from the cell's DataType, and for timers from its TimerStyle, then wraps the result in a Border
 * when a border colour and a positive edge thickness are set. Static cells bind TextBlocks by
 * property name to the DataContext inherited from the parent. The rings, bars and top-bounty list
 * instead subscribe to that DataContext's PropertyChanged on Loaded, filter for one property,
 * redraw through the Dispatcher and unsubscribe on Unloaded. Builders that place shapes by
 * coordinates rebuild them on every SizeChanged, because ActualWidth and ActualHeight are zero
 * until layout. Services come from App.ServiceProvider and are guarded by null checks or
 * try/catch.
 */
using System.ComponentModel;
using System.IO;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Media;
using System.Windows.Media.Animation;
using System.Windows.Media.Effects;
using System.Windows.Shapes;
using GarriRo.Domain.Entities;
using GarriRo.Domain.Enums;
using GarriRo.Domain.Helpers;
using GarriRo.Infrastructure.Network;
using Microsoft.Extensions.DependencyInjection;
using GarriRo.Application.Services;
using GarriRo.Presentation.ViewModels;
using Media = System.Windows.Media;
using Shapes = System.Windows.Shapes;
using Primitives = System.Windows.Controls.Primitives;

namespace GarriRo.Presentation.Services;

/// <summary>
/// Builds a WPF FrameworkElement for a single ClockLayoutCell.
/// The element is bound to the current ClockDisplayViewModel via the parent
/// DataContext.
/// </summary>
public static class ClockCellFactory
{
    /// <summary>
    /// Public entry : construit le visuel interne du cellule puis l'enveloppe
    /// dans un Border si des bordures sont configurées.
    /// </summary>
    public static FrameworkElement Create(ClockLayoutCell cell)
    {
        // Builds the content first so WrapWithBorder can either return it unchanged or nest it as
        // the Child of a new Border.
        var inner = CreateInner(cell);
        return WrapWithBorder(cell, inner);
    }

    /// <summary>
    /// Wrap le cellule avec bordures visibles (couleur configurable). Permet notamment de
    /// construire des formes L/Cross/Plus (4 cellules aux bordures andjantes).
    ///
    /// Si BorderColorHex est vide ou toutes les epaisseurs sont 0, retourne l'element
    /// inner tel quel (no overhead).
    /// </summary>
    private static FrameworkElement WrapWithBorder(ClockLayoutCell cell, FrameworkElement inner)
    {
        // A colour and at least one positive edge are both required. A colour with all four
        // thicknesses at 0 yields no Border, and neither does a top thickness of 2 with an empty
        // colour.
        bool hasBorder = !string.IsNullOrEmpty(cell.BorderColorHex) &&
                         (cell.BorderTopPx > 0 || cell.BorderRightPx > 0 ||
                          cell.BorderBottomPx > 0 || cell.BorderLeftPx > 0);

        if (!hasBorder)
        {
            return inner;
        }

        // Thickness takes left, top, right, bottom, so the cell's fields are reordered here. An
        // edge left at 0 draws nothing, which lets single sides be drawn on their own.
        var border = new Border
        {
            BorderThickness = new Thickness(cell.BorderLeftPx, cell.BorderTopPx,
                                              cell.BorderRightPx, cell.BorderBottomPx),
            BorderBrush = ParseBrush(cell.BorderColorHex),
            Child = inner,
        };
        return border;
    }

    /// <summary>
    /// Tests DataType in a fixed order and the first match wins. CustomText with ScrollText gets
    /// the scrolling canvas; without it, CustomText falls through to CreateStandardCell like every
    /// unmatched type.
    /// </summary>
    private static FrameworkElement CreateInner(ClockLayoutCell cell)
    {
        // 0 = Empty
        if (cell.DataType == ClockDataType.Empty)
        {
            // A Border with no background or child keeps the grid slot occupied, and can still be
            // wrapped by WrapWithBorder, while drawing nothing itself.
            return new Border(); // empty container
        }

        // 25 = Marquee Container
        if (cell.DataType == ClockDataType.PayoutMarquee)
        {
            return CreateMarqueeContainer(cell);
        }

        // 1 = Timer : styling par cell
        if (cell.DataType == ClockDataType.Timer)
        {
            return CreateTimerCell(cell);
        }

        // 27 = Qrcode joueur, 28 = Qrcode dealer : rendu d'une image bitmap
        if (cell.DataType == ClockDataType.PlayerQRCode ||
            cell.DataType == ClockDataType.DealerQRCode)
        {
            return CreateQrCodeCell(cell);
        }

        // 29 = Chips : rangée de jetons configurables (image + valeur superposée)
        if (cell.DataType == ClockDataType.ChipsRow)
        {
            return CreateChipsCell(cell);
        }

        // 30 = TopBounties : classement triés (nom — montant) du tournoi actif
        if (cell.DataType == ClockDataType.TopBounties)
        {
            return CreateTopBountiesCell(cell);
        }

        // 31 = LevelsSchedule : grille synthétique des niveaux du tournoi actif
        if (cell.DataType == ClockDataType.LevelsSchedule)
        {
            // CurrentLang is passed as a method group, not called, so the renderer receives the
            // lookup itself rather than a language string fixed at this moment.
            return LevelsScheduleRenderer.Create(cell, CurrentLang);
        }

        // 26 = CustomText : supporte l'auto-scroll horizontal si ScrollText=true
        if (cell.DataType == ClockDataType.CustomText && cell.ScrollText)
        {
            return CreateScrollingCustomText(cell);
        }

        // Standard text cell (Label + Value)
        return CreateStandardCell(cell);
    }

    private static FrameworkElement CreateScrollingCustomText(ClockLayoutCell cell)
    {
        // A Canvas does not constrain its children, so the TextBlock keeps its natural unwrapped
        // width. StartMarqueeScroll relies on this to measure the full string.
        var tb = new TextBlock
        {
            Text = cell.CustomText ?? "",
            FontFamily = ResolveFontFamily(cell, "Consolas"),
            FontWeight = cell.Bold ? FontWeights.Bold : FontWeights.Normal,
            FontStyle = cell.Italic ? FontStyles.Italic : FontStyles.Normal,
            FontSize = ResolveFontSize(cell, 28),
            Foreground = ParseBrush(cell.ForegroundHex),
            VerticalAlignment = MapVerticalAlignment(cell.VerticalAlign),
        };

        // The render transform is animated instead of Canvas.Left, so the sliding text moves
        // without triggering a new layout pass each frame.
        var transform = new Media.TranslateTransform();
        tb.RenderTransform = transform;

        // Clipping hides the parts of the text outside the cell while it enters from the right and
        // leaves to the left.
        var canvas = new Canvas
        {
            ClipToBounds = true,
        };
        canvas.Children.Add(tb);

        // Animation démarrée au Loaded pour avoir les dimensions réelles
        canvas.Loaded += (_, _) => StartMarqueeScroll(canvas, tb, transform);

        // Re-démarre l'animation si la taille change (resize de fenêtre)
        canvas.SizeChanged += (_, _) =>
        {
            // Passing null to BeginAnimation removes the running animation. The new one then
            // starts with the new canvas width, so stale start and end positions do not survive a
            // resize.
            transform.BeginAnimation(Media.TranslateTransform.XProperty, null);
            StartMarqueeScroll(canvas, tb, transform);
        };

        return canvas;
    }

    /// <summary>
    /// Défilement horizontal en boucle du texte, de la droite vers la gauche,
    /// à environ 60 px/s (2 s minimum par passage).
    /// </summary>
    private static void StartMarqueeScroll(Canvas canvas, TextBlock tb, Media.TranslateTransform transform)
    {
        // Measuring with infinite space puts the single-line width of the text in DesiredSize,
        // whatever the canvas size.
        tb.Measure(new Size(double.PositiveInfinity, double.PositiveInfinity));
        var textWidth = tb.DesiredSize.Width;
        var canvasWidth = canvas.ActualWidth;
        // Before the first layout ActualWidth is 0, and an empty string measures 0 wide. In either
        // case no animation starts, and the SizeChanged handler tries again once a real width
        // exists.
        if (canvasWidth <= 0 || textWidth <= 0) return;

        // The text travels from just off the right edge to just off the left edge, so the path is
        // both widths added. Example: text 400 px and canvas 800 px give 1200 px, and 1200 / 60 =
        // 20 s per pass. A 60 px text in a 40 px canvas would give 1.67 s and is raised to the 2 s
        // floor.
        var distance = textWidth + canvasWidth;
        var seconds = Math.Max(2, distance / 60);
        // From and To are absolute X offsets. RepeatBehavior.Forever jumps back to From after each
        // pass, so the text re-enters from the right.
        var animation = new DoubleAnimation(canvasWidth, -textWidth, TimeSpan.FromSeconds(seconds))
        {
            RepeatBehavior = RepeatBehavior.Forever,
        };
        transform.BeginAnimation(Media.TranslateTransform.XProperty, animation);
    }

    /// <summary>
    /// 27 (Qrcode joueur) / 28 (Qrcode dealer) : génère dynamiquement le QR pointant vers
    /// la page joueur ou dealer du serveur web embarqué, avec l'id du tournoi actif.
    /// Si le serveur est arrêté ou qu'aucun tournoi n'est actif, affiche un placeholder ⚠.
    /// Avec ShowLabel=true : label au-dessus du QR.
    /// </summary>
    private static FrameworkElement CreateQrCodeCell(ClockLayoutCell cell)
    {
        // Stacks an optional label, the QR Viewbox and a placeholder message. After GenerateQr
        // runs, only one of the last two is visible.
        var panel = new StackPanel
        {
            VerticalAlignment = MapVerticalAlignment(cell.VerticalAlign),
            HorizontalAlignment = MapAlignment(cell.Alignment),
            Margin = new Thickness(4),
        };

        // Label optionnel
        if (cell.ShowLabel)
        {
            // Only null falls back to the localized label for the DataType; an empty LabelOverride
            // is used as is and shows a blank label.
            var labelText = cell.LabelOverride ?? ClockDataTypeLabels.GetLabel(cell.DataType, CurrentLang());
            // LabelFontSizePoints null means 10 points. Without LabelForegroundHex the label takes
            // the fixed gold tone shared with the other labelled cells.
            var label = new TextBlock
            {
                Text = labelText.ToUpperInvariant(),
                FontSize = cell.LabelFontSizePoints ?? 10,
                FontWeight = FontWeights.Bold,
                Foreground = !string.IsNullOrWhiteSpace(cell.LabelForegroundHex) ? ParseBrush(cell.LabelForegroundHex) : new SolidColorBrush(Media.Color.FromRgb(0xC5, 0xA0, 0x59)),
                HorizontalAlignment = HorizontalAlignment.Center,
                Margin = new Thickness(0, 0, 0, 4),
            };
            panel.Children.Add(label);
        }

        // QR Image (placeholder pendant génération)
        var qrImage = new Image
        {
            Stretch = Stretch.Uniform,
            HorizontalAlignment = HorizontalAlignment.Center,
            VerticalAlignment = VerticalAlignment.Center,
        };

        // The Viewbox scales the bitmap uniformly to the space the StackPanel gives it, so the
        // code keeps square proportions whatever its pixel size.
        var box = new Viewbox
        {
            Stretch = Stretch.Uniform,
            Child = qrImage,
            Margin = new Thickness(2),
        };
        panel.Children.Add(box);

        // Message explicatif si serveur KO
        var placeholder = new TextBlock
        {
            Text = "⚠ Serveur PWA arrêté",
            FontSize = 11,
            FontStyle = FontStyles.Italic,
            Foreground = new SolidColorBrush(Media.Color.FromRgb(0x80, 0x80, 0x80)),
            HorizontalAlignment = HorizontalAlignment.Center,
            TextWrapping = TextWrapping.Wrap,
            TextAlignment = TextAlignment.Center,
            Visibility = Visibility.Collapsed,
        };
        // Starts collapsed. It is the single element GenerateQr uses to report a stopped server, a
        // missing tournament or an exception.
        panel.Children.Add(placeholder);

        // A local function, so it can run once now and again from the ActiveChanged handler. Every
        // run updates the same image, box and placeholder captured from this cell.
        void GenerateQr()
        {
            try
            {
                // Both services are resolved on every call rather than once. A null provider
                // leaves both null and takes the stopped-server branch.
                var serverWeb = App.ServiceProvider?.GetService<EmbeddedWebServer>();
                var ctx = App.ServiceProvider?.GetService<ActiveTournamentContext>();
                // The server is checked before the tournament id, so a stopped server is reported
                // even while a tournament is active.
                if (serverWeb is null || !serverWeb.IsRunning)
                {
                    box.Visibility = Visibility.Collapsed;
                    placeholder.Text = "⚠ Serveur PWA arrêté";
                    placeholder.Visibility = Visibility.Visible;
                    return;
                }

                var qrService = new QRCodeGeneratorService();
                var port = serverWeb.Options.Port;
                // DealerQRCode is the only other type CreateInner routes here, so any type that is
                // not the player type builds the dealer URL.
                var url = cell.DataType == ClockDataType.PlayerQRCode
                    ? qrService.BuildPlayerUrl(port)
                    : qrService.BuildDealerUrl(port);

                // Embed active tournament id in the URL as ?t=N so the phone client can
                // verify the id matches before trusting anything. Required by the phone pages.
                if (ctx?.CurrentId is { } tid)
                {
                    // Example: with an active id of 42 the URL gains the suffix ?t=42.
                    url += $"?t={tid}";
                }
                else
                {
                    // Without a tournament no new image is generated. A bitmap from an earlier run
                    // stays in qrImage, but the box is collapsed so it is not shown.
                    box.Visibility = Visibility.Collapsed;
                    placeholder.Text = "⚠ Aucun tournoi actif";
                    placeholder.Visibility = Visibility.Visible;
                    return;
                }

                // Ten pixels per module sets the bitmap's source resolution; the size on screen is
                // still decided by the Viewbox.
                var pngBytes = qrService.GeneratePngBytes(url, pixelsPerModule: 10);
                var bitmap = new System.Windows.Media.Imaging.BitmapImage();
                using (var ms = new MemoryStream(pngBytes))
                {
                    bitmap.BeginInit();
                    // OnLoad makes EndInit decode the whole stream at once. That is what allows
                    // the MemoryStream to be disposed at the end of the using block while the
                    // image survives.
                    bitmap.CacheOption = System.Windows.Media.Imaging.BitmapCacheOption.OnLoad;
                    bitmap.StreamSource = ms;
                    bitmap.EndInit();
                }
                // Freezing makes the decoded bitmap immutable, which lets WPF share it across
                // threads and skip change tracking.
                bitmap.Freeze();
                qrImage.Source = bitmap;
                placeholder.Visibility = Visibility.Collapsed;
                box.Visibility = Visibility.Visible;
            }
            catch (Exception ex)
            {
                // Any failure here, from building the URL to decoding the PNG, collapses the image
                // and shows the exception message as the placeholder text.
                box.Visibility = Visibility.Collapsed;
                placeholder.Text = "QR error: " + ex.Message;
                placeholder.Visibility = Visibility.Visible;
            }
        }

        // Génération immédiate à la création de la cellule
        GenerateQr();

        // Re-generate the QR whenever the active tournament id changes, so the embedded
        // `?t=<id>` always matches the tournament currently displayed.
        try
        {
            // This lookup is separate from the one inside GenerateQr. A null context means no
            // automatic regeneration, so the cell keeps whatever the first GenerateQr call
            // produced.
            var ctx = App.ServiceProvider?.GetService<ActiveTournamentContext>();
            if (ctx is not null)
            {
                // Declared before it is assigned, so the Unloaded lambda captures this same
                // delegate instance and can remove exactly it.
                EventHandler<Tournament?>? onChanged = null;
                // BeginInvoke queues GenerateQr on the panel's dispatcher. The handler returns at
                // once, and all UI changes happen on the thread that owns the panel, whichever
                // thread raises ActiveChanged.
                onChanged = (_, _) =>
                    panel.Dispatcher.BeginInvoke(new Action(GenerateQr));
                ctx.ActiveChanged += onChanged;
                // Unsubscribing on Unloaded stops the context from keeping this panel reachable
                // and regenerating its QR after the panel has been removed.
                panel.Unloaded += (_, _) =>
                {
                    if (onChanged is not null) ctx.ActiveChanged -= onChanged;
                };
            }
        }
        catch { /* service provider unavailable in design mode */ }

        return panel;
    }

    private static FrameworkElement CreateTimerCell(ClockLayoutCell cell)
    {
        // Every listed ClockTimerStyle maps to a builder with fixed colours or a fixed mode. Any
        // value not listed ends in CreateDefaultTimer.
        return cell.TimerStyle switch
        {
            // 7-Segment LED — Red with glow
            ClockTimerStyle.RedLed => CreateLedTimer(cell, Media.Color.FromRgb(0xFF, 0x1A, 0x1A), glow: true),
            ClockTimerStyle.GreenLed => CreateLedTimer(cell, Media.Color.FromRgb(0x00, 0xFF, 0x66), glow: true),
            // Ring Gold-on-Black
            ClockTimerStyle.BlackRing => CreateRingTimer(
                cell,
                Media.Color.FromRgb(0x0A, 0x0A, 0x0A),
                Media.Color.FromRgb(0xC5, 0xA0, 0x59),
                Media.Color.FromRgb(0xF5, 0xF5, 0xF5)),
            // Ring White-on-White
            ClockTimerStyle.WhiteRing => CreateRingTimer(
                cell,
                Media.Color.FromRgb(0xF5, 0xF1, 0xE8),
                Media.Color.FromRgb(0xD4, 0x90, 0x0F),
                Media.Color.FromRgb(0x1A, 0x1A, 0x1A)),
            // Ring Rainbow
            ClockTimerStyle.RainbowRing => CreateRainbowRingTimer(cell),
            // Level Progress dots
            ClockTimerStyle.LevelDotsFill => CreateLevelProgressRing(cell, LevelProgressMode.Dots, glow: false),
            // Level Progress arc
            ClockTimerStyle.LevelArc => CreateLevelProgressRing(cell, LevelProgressMode.Arc, glow: false),
            // Level Progress pointer
            ClockTimerStyle.LevelPointer => CreateLevelProgressRing(cell, LevelProgressMode.Pointer, glow: true),
            // Level Progress double ring
            ClockTimerStyle.LevelDualRing => CreateLevelProgressRing(cell, LevelProgressMode.DualRing, glow: false),
            // Combo 7-Segment + Level Progress
            ClockTimerStyle.LevelGlow => CreateLevelProgressRing(cell, LevelProgressMode.Dots, glow: true),

            // === 10 originaux (WPF natif) ===
            ClockTimerStyle.BarRed => CreateBarTimer(cell, BarStyle.SolidRed),
            ClockTimerStyle.BarGreenRed => CreateBarTimer(cell, BarStyle.GradientGreenRed),
            ClockTimerStyle.BarRainbow => CreateBarTimer(cell, BarStyle.GradientRainbow),
            ClockTimerStyle.BarGlow => CreateBarTimer(cell, BarStyle.GlowRed),
            ClockTimerStyle.BarSegmentedMinute => CreateBarTimer(cell, BarStyle.SegmentedMinute),
            ClockTimerStyle.BarPulse => CreateBarTimer(cell, BarStyle.PulseLast5),
            ClockTimerStyle.BarEqualizer => CreateBarTimer(cell, BarStyle.Equalizer),
            ClockTimerStyle.BarMirror => CreateBarTimer(cell, BarStyle.Mirror),
            ClockTimerStyle.BarNeon => CreateBarTimer(cell, BarStyle.Neon),
            ClockTimerStyle.BarVU => CreateBarTimer(cell, BarStyle.VuMeter),

            // Default : monospace bold
            _ => CreateDefaultTimer(cell),
        };
    }

    /// <summary>
    /// Plain bound text. Unlike CreateStandardCell it ignores FontSizePercent and ShowLabel: it
    /// uses either a fixed point size or scaling to fill the cell.
    /// </summary>
    private static FrameworkElement CreateDefaultTimer(ClockLayoutCell cell)
    {
        var tb = new TextBlock
        {
            FontFamily = ResolveFontFamily(cell, "Consolas"),
            FontWeight = FontWeights.Bold,
            FontStyle = cell.Italic ? FontStyles.Italic : FontStyles.Normal,
            Foreground = ParseBrush(cell.ForegroundHex),
            HorizontalAlignment = MapAlignment(cell.Alignment),
            VerticalAlignment = MapVerticalAlignment(cell.VerticalAlign),
        };
        // TimeText is resolved on the inherited DataContext. A context without that property
        // leaves the text empty instead of throwing.
        tb.SetBinding(TextBlock.TextProperty, new Binding("TimeText"));

        // The pattern is false for null as well as for 0 or negative sizes, so only a positive
        // explicit size skips the Viewbox.
        if (cell.FontSizePoints is > 0)
        {
            tb.FontSize = cell.FontSizePoints.Value;
            return tb;
        }

        // Without a fixed size the Viewbox scales the text uniformly to the largest size that
        // fits, so the digits grow and shrink with the cell.
        var viewbox = new Viewbox
        {
            Stretch = Stretch.Uniform,
            Child = tb,
            Margin = new Thickness(4),
        };
        return viewbox;
    }

    /// <summary>
    /// 7-Segment LED : texte couleur LED sur fond noir quasi profond, glow optionnel.
    /// </summary>
    private static FrameworkElement CreateLedTimer(ClockLayoutCell cell, Media.Color ledColor, bool glow)
    {
        // The brush is used for the text, while the glow reuses the raw colour because
        // DropShadowEffect takes a Color, not a Brush.
        var ledBrush = new SolidColorBrush(ledColor);

        // WPF reads the comma-separated string as a fallback list in the given order. Consolas is
        // used where it is installed, and the later families only where it is not.
        var timerText = new TextBlock
        {
            FontFamily = new FontFamily("Consolas, DS-Digital, Arial Black"),
            FontWeight = FontWeights.Black,
            Foreground = ledBrush,
            HorizontalAlignment = HorizontalAlignment.Center,
            VerticalAlignment = VerticalAlignment.Center,
            TextAlignment = TextAlignment.Center,
        };
        timerText.SetBinding(TextBlock.TextProperty, new Binding("TimeText"));

        if (glow)
        {
            // ShadowDepth 0 centres the shadow under the glyphs, which turns the drop shadow into
            // a halo in the LED colour.
            timerText.Effect = new DropShadowEffect
            {
                Color = ledColor,
                BlurRadius = 24,
                ShadowDepth = 0,
                Opacity = 0.85,
            };
        }

        FrameworkElement content;
        // Null or non-positive sizes get the Viewbox. Its 8 px margin keeps scaled digits clear of
        // the rounded container edge.
        if (cell.FontSizePoints is null or <= 0)
        {
            content = new Viewbox
            {
                Stretch = Stretch.Uniform,
                Child = timerText,
                Margin = new Thickness(8),
            };
        }
        else
        {
            // Apply sets the size and returns the same TextBlock, so content can be assigned in a
            // single expression.
            content = Apply(timerText, t => t.FontSize = cell.FontSizePoints.Value);
        }

        // Conteneur noir pur avec léger arrondi (pas de bordure)
        var container = new Border
        {
            Background = new SolidColorBrush(Media.Color.FromRgb(0x05, 0x05, 0x05)),
            CornerRadius = new CornerRadius(8),
            Padding = new Thickness(12, 6, 12, 6),
            Child = content,
        };
        return container;
    }

    /// <summary>
    /// Ring Timer : cercle style DS-Digital avec ring accent + digits.
    /// 2 variantes via couleurs : Dark (gold ring + white digits sur noir)
    /// vs Light (orange ring + black digits sur white).
    /// </summary>
    private static FrameworkElement CreateRingTimer(
        ClockLayoutCell cell,
        Media.Color bg,
        Media.Color ringColor,
        Media.Color textColor)
    {
        // Starts empty. All children are created by BuildDots once the canvas has a size, on
        // Loaded and on every resize.
        var canvas = new Canvas
        {
            Background = Media.Brushes.Transparent,
        };

        // 60 LED dots dynamiques
        var dots = new List<Ellipse>(BarLedCount);
        // Unlit dots use the ring colour at low alpha. The three brushes are frozen because all 60
        // dots share them and every update reuses them.
        var dimBrush = new SolidColorBrush(Media.Color.FromArgb(0x50, ringColor.R, ringColor.G, ringColor.B));
        var greenBrush = new SolidColorBrush(Media.Color.FromRgb(0x2E, 0xC4, 0x4E));
        var redBrush = new SolidColorBrush(Media.Color.FromRgb(0xE5, 0x39, 0x35));
        dimBrush.Freeze();
        greenBrush.Freeze();
        redBrush.Freeze();

        // Treats the ring like a seconds hand: the lit count is the number of seconds already
        // elapsed in the current minute of remaining time.
        void UpdateLeds()
        {
            // Does nothing until BuildDots has produced exactly BarLedCount dots. That covers the
            // time before the first sized layout and any rebuild on a zero-sized canvas.
            if (dots.Count != BarLedCount || canvas.DataContext is not ClockDisplayViewModel vm) return;
            var remaining = vm.RemainingSeconds;
            var lastFiveSeconds = remaining <= 5 && remaining > 0;
            // Secondes écoulées dans la minute courante (tout allumé quand le temps est écoulé).
            var secondsInMinute = remaining % BarLedCount;
            // Remaining 125 gives 125 % 60 = 5 and 60 − 5 = 55 lit dots. Remaining 120 falls
            // exactly on a minute and lights none, and remaining 0 lights all 60. From 5 down to 1
            // second, the lit dots turn red.
            var filledCount = secondsInMinute == 0
                ? (remaining > 0 ? 0 : BarLedCount)
                : BarLedCount - secondsInMinute;
            var active = lastFiveSeconds ? redBrush : greenBrush;
            for (int i = 0; i < BarLedCount; i++)
            {
                // Dots are indexed clockwise from twelve o'clock, so lighting the first
                // filledCount indices grows an arc clockwise.
                dots[i].Fill = i < filledCount ? active : dimBrush;
            }
        }

        // Ignores every property except RemainingSeconds and defers the repaint to the canvas
        // dispatcher, so a notification raised on another thread never touches the dots directly.
        void OnCtx(object? s, PropertyChangedEventArgs e)
        {
            if (e.PropertyName != nameof(ClockDisplayViewModel.RemainingSeconds)) return;
            canvas.Dispatcher.BeginInvoke(new Action(UpdateLeds));
        }

        PropertyChangedEventHandler? handler = null;

        // Rebuilds every child from the current ActualWidth and ActualHeight, then repaints the
        // LEDs at once so a resize never leaves all dots dim until the next tick.
        void BuildDots()
        {
            canvas.Children.Clear();
            dots.Clear();
            var w = canvas.ActualWidth;
            var h = canvas.ActualHeight;
            // A zero-sized canvas leaves the children and the dot list empty, which also turns
            // UpdateLeds into a no-op until the next size change.
            if (w <= 0 || h <= 0) return;

            // The shorter side is used so the ring stays circular in a non-square cell. Example
            // 400×300: s = 300, centre (200,150), radius 144, dot radius 3.6 and orbit 136.8. A
            // marker of radius 6.48 then reaches 143.28 and stays inside the radius.
            var s = Math.Min(w, h);
            var cx = w / 2;
            var cy = h / 2;
            var radius = s * 0.48;
            var dotRadius = s * 0.012;
            var orbit = radius - dotRadius * 2;

            // Fond circulaire
            var backgroundBg = new Ellipse
            {
                Width = s * 0.94,
                Height = s * 0.94,
                Fill = new SolidColorBrush(bg),
            };
            // Canvas positions are top-left corners, so half the size is subtracted to centre the
            // shape. Every dot and the Viewbox use the same pattern.
            Canvas.SetLeft(backgroundBg, cx - backgroundBg.Width / 2);
            Canvas.SetTop(backgroundBg, cy - backgroundBg.Height / 2);
            canvas.Children.Add(backgroundBg);

            // LED dots : vert allumé / rouges pendant les 5 dernieres secondes.
            for (int i = 0; i < BarLedCount; i++)
            {
                // Subtracting π/2 puts index 0 at twelve o'clock. Screen Y grows downward, so
                // larger angles go clockwise and index 15 lands at three o'clock.
                var angle = ((double)i / BarLedCount) * 2 * Math.PI - (Math.PI / 2); // 12 o'clock start
                var dx = cx + orbit * Math.Cos(angle);
                var dy = cy + orbit * Math.Sin(angle);
                // Indices 0, 5, 10 … 55 are drawn 1.8 times larger, giving twelve evenly spaced
                // markers.
                var r = (i % 5 == 0) ? dotRadius * 1.8 : dotRadius;   // marker every 5
                var dot = new Ellipse
                {
                    Width = r * 2,
                    Height = r * 2,
                    Fill = dimBrush,
                };
                Canvas.SetLeft(dot, dx - r);
                Canvas.SetTop(dot, dy - r);
                canvas.Children.Add(dot);
                dots.Add(dot);
            }

            // Digits
            var timerText = new TextBlock
            {
                FontFamily = ResolveFontFamily(cell, "Consolas"),
                FontWeight = FontWeights.Black,
                Foreground = new SolidColorBrush(textColor),
                TextAlignment = TextAlignment.Center,
            };
            // The digits are a new TextBlock on each rebuild. Its binding resolves through the
            // canvas's inherited DataContext, like the static cells.
            timerText.SetBinding(TextBlock.TextProperty, new Binding("TimeText"));

            // The text box is fixed at 55 % × 35 % of s. Its half-width of 0.275·s stays inside
            // the dot orbit, about 0.456·s, at any size.
            var viewbox = new Viewbox
            {
                Stretch = Stretch.Uniform,
                Width = s * 0.55,
                Height = s * 0.35,
                Child = timerText,
            };
            Canvas.SetLeft(viewbox, cx - viewbox.Width / 2);
            Canvas.SetTop(viewbox, cy - viewbox.Height / 2);
            canvas.Children.Add(viewbox);

            // Painting right after building shows the current remaining time without waiting for
            // the next RemainingSeconds notification.
            UpdateLeds();
        }

        // Subscribes to whatever DataContext the canvas has when it loads. A context that does not
        // implement INotifyPropertyChanged leaves the ring static after its first paint.
        canvas.Loaded += (_, _) =>
        {
            BuildDots();
            if (canvas.DataContext is INotifyPropertyChanged source)
            {
                handler = OnCtx;
                source.PropertyChanged += handler;
            }
        };

        // Removes the handler from the DataContext present at unload and clears the handler, so a
        // later Loaded can subscribe again without doubling it.
        canvas.Unloaded += (_, _) =>
        {
            if (handler is not null && canvas.DataContext is INotifyPropertyChanged source)
            {
                source.PropertyChanged -= handler;
                handler = null;
            }
        };

        // Every resize discards and recreates all shapes, the digits included, because every
        // position is computed from the canvas size.
        canvas.SizeChanged += (_, _) => BuildDots();
        return canvas;
    }

    /// <summary>
    /// Runs the mutation on the object and returns that same object, so a setup step with side
    /// effects can be used inside an expression.
    /// </summary>
    private static T Apply<T>(T obj, Action<T> mutate)
    {
        mutate(obj);
        return obj;
    }

    /// <summary>
    /// Ring Rainbow : 60 dots en dégradé de teinte vert → rouge.
    /// Animation par offset cyclique: tous les colors glissent d'une position à chaque seconde.
    /// </summary>
    private static FrameworkElement CreateRainbowRingTimer(ClockLayoutCell cell)
    {
        // Built like the plain ring, but no dot is ever dim: every dot always shows a palette
        // colour, and only the mapping from dot to colour rotates.
        var canvas = new Canvas
        {
            Background = Media.Brushes.Transparent,
        };

        // 60 dots dynamiques
        var dots = new List<Ellipse>(BarLedCount);
        // Built once per cell: 60 frozen brushes running from green at index 0 to red at index 59,
        // reused by every rebuild of this cell.
        var palette = BuildRainbowPalette(BarLedCount);
        PropertyChangedEventHandler? handler = null;

        void UpdateLeds()
        {
            if (dots.Count != BarLedCount || canvas.DataContext is not ClockDisplayViewModel vm) return;
            var remaining = vm.RemainingSeconds;
            // Décalage cyclique : la palette tourne d'un cran par seconde.
            var offset = (BarLedCount - remaining % BarLedCount) % BarLedCount;
            for (int i = 0; i < BarLedCount; i++)
            {
                // Only Fill rotates; each dot's glow keeps the colour it was given in BuildDots.
                dots[i].Fill = palette[(i + offset) % BarLedCount];
            }
        }

        void OnCtx(object? s, PropertyChangedEventArgs e)
        {
            if (e.PropertyName != nameof(ClockDisplayViewModel.RemainingSeconds)) return;
            canvas.Dispatcher.BeginInvoke(new Action(UpdateLeds));
        }

        void BuildDots()
        {
            canvas.Children.Clear();
            dots.Clear();
            var w = canvas.ActualWidth;
            var h = canvas.ActualHeight;
            if (w <= 0 || h <= 0) return;

            var s = Math.Min(w, h);
            var cx = w / 2;
            var cy = h / 2;
            var radius = s * 0.48;
            // Dots are slightly larger than on the plain ring (1.4 % instead of 1.2 % of s), and
            // markers are 1.6 times the base size instead of 1.8.
            var dotRadius = s * 0.014;
            var orbit = radius - dotRadius * 2;

            // Dark background
            var bgEl = new Ellipse
            {
                Width = s * 0.94,
                Height = s * 0.94,
                Fill = new SolidColorBrush(Media.Color.FromRgb(0x05, 0x05, 0x05)),
            };
            Canvas.SetLeft(bgEl, cx - bgEl.Width / 2);
            Canvas.SetTop(bgEl, cy - bgEl.Height / 2);
            canvas.Children.Add(bgEl);

            // 60 LED dots rainbow
            for (int i = 0; i < BarLedCount; i++)
            {
                var angle = ((double)i / BarLedCount) * 2 * Math.PI - (Math.PI / 2);
                var dx = cx + orbit * Math.Cos(angle);
                var dy = cy + orbit * Math.Sin(angle);
                var r = (i % 5 == 0) ? dotRadius * 1.6 : dotRadius;   // marker every 5
                // Effects belong to single elements, so each dot gets its own shadow in its
                // starting palette colour, and 60 effects are created on every rebuild.
                var dot = new Ellipse
                {
                    Width = r * 2,
                    Height = r * 2,
                    Fill = palette[i],
                    Effect = new DropShadowEffect
                    {
                        Color = ((SolidColorBrush)palette[i]).Color,
                        BlurRadius = 8,
                        ShadowDepth = 0,
                        Opacity = 0.7,
                    },
                };
                Canvas.SetLeft(dot, dx - r);
                Canvas.SetTop(dot, dy - r);
                canvas.Children.Add(dot);
                dots.Add(dot);
            }

            // Central timer
            var timerText = new TextBlock
            {
                FontFamily = ResolveFontFamily(cell, "Consolas"),
                FontWeight = FontWeights.Black,
                Foreground = new SolidColorBrush(Media.Color.FromRgb(0xF5, 0xF5, 0xF5)),
                TextAlignment = TextAlignment.Center,
            };
            timerText.SetBinding(TextBlock.TextProperty, new Binding("TimeText"));

            var viewbox = new Viewbox
            {
                Stretch = Stretch.Uniform,
                Width = s * 0.55,
                Height = s * 0.35,
                Child = timerText,
            };
            Canvas.SetLeft(viewbox, cx - viewbox.Width / 2);
            Canvas.SetTop(viewbox, cy - viewbox.Height / 2);
            canvas.Children.Add(viewbox);

            UpdateLeds();
        }

        // The subscription lifetime matches the plain ring: subscribe on Loaded, remove on
        // Unloaded, rebuild on SizeChanged.
        canvas.Loaded += (_, _) =>
        {
            BuildDots();
            if (canvas.DataContext is INotifyPropertyChanged source)
            {
                handler = OnCtx;
                source.PropertyChanged += handler;
            }
        };

        canvas.Unloaded += (_, _) =>
        {
            if (handler is not null && canvas.DataContext is INotifyPropertyChanged source)
            {
                source.PropertyChanged -= handler;
                handler = null;
            }
        };

        canvas.SizeChanged += (_, _) => BuildDots();
        return canvas;
    }

    /// <summary>
    /// Construit la palette fixe du Ring Rainbow : n brushes gelées en dégradé de teinte
    /// de 120° à 0° (vert → rouge).
    /// </summary>
    private static List<Media.Brush> BuildRainbowPalette(int n)
    {
        // t runs from 0 to 1 inclusive, so the first brush has hue 120 (pure green) and the last
        // hue 0 (pure red). For n = 60 each step lowers the hue by about 2.03 degrees. n − 1 is
        // the divisor, and this class only calls the method with BarLedCount.
        var palette = new List<Media.Brush>(n);
        for (int i = 0; i < n; i++)
        {
            var t = (double)i / (n - 1);
            var brush = new SolidColorBrush(HsvToRgb(120.0 * (1 - t), 1.0, 1.0));
            // Frozen so the same brush objects can be shared by many ellipses and kept across
            // rebuilds.
            brush.Freeze();
            palette.Add(brush);
        }
        return palette;
    }

    /// <summary>
    /// HSV → RGB conversion (Wikipedia algorithm).
    /// hue in [0, 360), sat & val in [0, 1].
    /// </summary>
    private static Media.Color HsvToRgb(double hue, double sat, double val)
    {
        // c is the chroma, h is the hue sector from 0 to 6, and x is the second-largest channel
        // within that sector.
        var c = val * sat;
        var h = hue / 60.0;
        var x = c * (1.0 - Math.Abs(h % 2.0 - 1.0));
        double r1 = 0, g1 = 0, b1 = 0;

        // Each branch puts c and x on the two channels of its 60-degree sector and leaves the
        // third at 0. Hue 60 gives h = 1 and x = 1; the second branch sets r = 1 and g = 1, giving
        // yellow (255,255,0). Hue 120 gives h = 2, x = 0 and pure green.
        if (h < 1) { r1 = c; g1 = x; }
        else if (h < 2) { r1 = x; g1 = c; }
        else if (h < 3) { g1 = c; b1 = x; }
        else if (h < 4) { g1 = x; b1 = c; }
        else if (h < 5) { r1 = x; b1 = c; }
        else { r1 = c; b1 = x; }

        // m raises all channels to the requested value. With saturation 0.95 and value 1, m =
        // 0.05, so no channel drops below 13 (0.05 × 255, rounded).
        var m = val - c;
        return Media.Color.FromRgb(
            (byte)Math.Round((r1 + m) * 255),
            (byte)Math.Round((g1 + m) * 255),
            (byte)Math.Round((b1 + m) * 255));
    }

    /// <summary>
    /// Modes du progress ring (sous-formes du même cadran).
    /// </summary>
    private enum LevelProgressMode
    {
        Dots,       // progress incrémental via les 60 dots
        Arc,        // arc circulaire seul (pas de dots)
        Pointer,    // dot glissant le long de l'orbite
        DualRing,   // outer dots progress + inner dots per-second
    }

    /// <summary>
    /// Level Progress Ring : cercle dont la progression traduit la position dans le niveau courant.
    /// Modes : Dots / Arc / Pointer / DualRing.
    /// </summary>
    private static FrameworkElement CreateLevelProgressRing(
        ClockLayoutCell cell,
        LevelProgressMode mode,
        bool glow)
    {
        var canvas = new Canvas
        {
            Background = Media.Brushes.Transparent,
        };

        // The unlit colour is a fixed dark grey, independent of the progress colour.
        var dimBrush = new SolidColorBrush(Media.Color.FromRgb(0x40, 0x40, 0x40));
        dimBrush.Freeze();

        var dots = new List<Ellipse>(BarLedCount);
        var innerDots = new List<Ellipse>(BarLedCount);
        // arcPath and pointerDot exist only in their own modes. BuildDots resets them to null
        // first, so UpdateProgress never draws into shapes from an older layout.
        Shapes.Path? arcPath = null;
        Ellipse? pointerDot = null;

        // Geometry cached for UpdateProgress
        double cachedCx = 0, cachedCy = 0, cachedOrbit = 0, cachedInnerOrbit = 0;

        // Maps the position in the level to a fraction from 0, just started, to 1, finished, and
        // paints it according to the mode. Unlike the plain ring it needs LevelDurationSeconds and
        // skips painting entirely when the duration is 0 or negative.
        void UpdateProgress()
        {
            var vm = canvas.DataContext as ClockDisplayViewModel;
            if (vm is null) return;

            var remaining = vm.RemainingSeconds;
            var duration = vm.LevelDurationSeconds;
            if (duration <= 0) return;

            // Example: duration 900 and remaining 600 give 1 − 600/900 ≈ 0.333. A remaining time
            // above the duration, or below zero, is clamped to 0 or 1.
            var progressFrac = 1.0 - (double)remaining / duration;
            if (progressFrac < 0) progressFrac = 0;
            if (progressFrac > 1) progressFrac = 1;

            // Couleur dynamique : green-to-amber-to-red
            var hue = 120.0 * (1.0 - progressFrac);
            // The overall colour moves from hue 120 (green) through 60 (yellow) to 0 (red) as the
            // level progresses; 0.333 gives hue 80. The inner ring, the arc and the pointer use
            // it.
            var color = HsvToRgb(hue, 0.95, 1.0);
            var brush = new SolidColorBrush(color);
            brush.Freeze();

            if (mode == LevelProgressMode.Dots || mode == LevelProgressMode.DualRing)
            {
                // Outer dots progress
                int filledCount = (int)Math.Round(progressFrac * dots.Count);

                // Lit dots are coloured by their own index, not by the current progress, so the
                // lit arc always shows the same green-to-red gradient from twelve o'clock. At
                // 0.333 with 60 dots, round(20) dots light, and dot 19 gets hue 120 × (1 − 19/59)
                // ≈ 81.
                for (int i = 0; i < dots.Count; i++)
                {
                    if (i < filledCount)
                    {
                        var localT = (double)i / Math.Max(1, dots.Count - 1);
                        var localColor = HsvToRgb(120.0 * (1.0 - localT), 0.95, 1.0);
                        var localBrush = new SolidColorBrush(localColor);
                        localBrush.Freeze();
                        dots[i].Fill = localBrush;
                        if (glow)
                        {
                            // In the glow variant each lit dot gets its own shadow. Unlit dots
                            // have Effect reset to null below, so a dot that goes out also loses
                            // its glow.
                            dots[i].Effect = new DropShadowEffect
                            {
                                Color = localColor,
                                BlurRadius = 16,
                                ShadowDepth = 0,
                                Opacity = 0.9,
                            };
                        }
                    }
                    else
                    {
                        dots[i].Fill = dimBrush;
                        dots[i].Effect = null;
                    }
                }

                // DualRing : inner dots run per-second (60 seconds per ring period)
                if (mode == LevelProgressMode.DualRing && innerDots.Count == BarLedCount)
                {
                    // The inner ring repeats the plain ring's per-second logic. Remaining 615
                    // gives 15, so 45 inner dots light; remaining 600 sits on a minute boundary
                    // and lights none. Remaining 0 gives 0 without being above 0, so all 60 light.
                    int innerSecondsRemaining = remaining % BarLedCount;
                    // At an exact minute boundary the inner ring is empty
                    int innerFilled = (innerSecondsRemaining == 0 && remaining > 0)
                        ? 0
                        : BarLedCount - innerSecondsRemaining;

                    for (int i = 0; i < BarLedCount; i++)
                    {
                        // Inner dots use the single progress colour, not the index gradient of the
                        // outer ring.
                        innerDots[i].Fill = i < innerFilled ? brush : dimBrush;
                    }
                }
            }
            else if (mode == LevelProgressMode.Arc && arcPath is not null)
            {
                // The arc is recomputed from the cached centre and orbit, so UpdateProgress never
                // reads the canvas size itself.
                UpdateArcPath(arcPath, cachedCx, cachedCy, cachedOrbit, progressFrac, brush);
            }
            else if (mode == LevelProgressMode.Pointer && pointerDot is not null)
            {
                // Same angle convention as the dots: fraction 0 at twelve o'clock, 0.25 at three,
                // 0.5 at six. In Pointer mode the outer dots are built but this branch never
                // repaints them, so they stay dim as a track.
                var angle = progressFrac * 2 * Math.PI - (Math.PI / 2);
                var dx = cachedCx + cachedOrbit * Math.Cos(angle);
                var dy = cachedCy + cachedOrbit * Math.Sin(angle);
                Canvas.SetLeft(pointerDot, dx - pointerDot.Width / 2);
                Canvas.SetTop(pointerDot, dy - pointerDot.Height / 2);
                pointerDot.Fill = brush;
                // A new effect object is created on every tick to carry the new colour.
                pointerDot.Effect = new DropShadowEffect
                {
                    Color = color,
                    BlurRadius = 28,
                    ShadowDepth = 0,
                    Opacity = 1.0,
                };
            }
        }

        void OnCtx(object? s, PropertyChangedEventArgs e)
        {
            if (e.PropertyName != nameof(ClockDisplayViewModel.RemainingSeconds)) return;
            canvas.Dispatcher.BeginInvoke(new Action(UpdateProgress));
        }

        PropertyChangedEventHandler? handler = null;

        // Builds only the shapes the mode uses: outer dots for Dots, DualRing and Pointer, an
        // inner ring for DualRing, a path for Arc and a large dot for Pointer. The timer text is
        // added last, so it draws on top of them.
        void BuildDots()
        {
            canvas.Children.Clear();
            dots.Clear();
            innerDots.Clear();
            arcPath = null;
            pointerDot = null;

            var w = canvas.ActualWidth;
            var h = canvas.ActualHeight;
            if (w <= 0 || h <= 0) return;

            var s = Math.Min(w, h);
            var cx = w / 2;
            var cy = h / 2;
            var radius = s * 0.48;
            var dotRadius = s * 0.014;
            var orbit = radius - dotRadius * 2;

            // Cached for UpdateProgress, which runs between rebuilds and needs the latest layout's
            // geometry. Before the first non-empty layout these values stay 0.
            cachedCx = cx;
            cachedCy = cy;
            cachedOrbit = orbit;

            // Background
            var bgEl = new Ellipse
            {
                Width = s * 0.94,
                Height = s * 0.94,
                Fill = new SolidColorBrush(Media.Color.FromRgb(0x07, 0x07, 0x07)),
            };
            Canvas.SetLeft(bgEl, cx - bgEl.Width / 2);
            Canvas.SetTop(bgEl, cy - bgEl.Height / 2);
            canvas.Children.Add(bgEl);

            // Outer dots (60, dim initial)
            if (mode == LevelProgressMode.Dots
                || mode == LevelProgressMode.DualRing
                || mode == LevelProgressMode.Pointer)
            {
                for (int i = 0; i < BarLedCount; i++)
                {
                    var angle = ((double)i / BarLedCount) * 2 * Math.PI - (Math.PI / 2);
                    var dx = cx + orbit * Math.Cos(angle);
                    var dy = cy + orbit * Math.Sin(angle);
                    // markers legerement plus gros toutes les 5 secondes
                    var r = (i % 5 == 0) ? dotRadius * 1.6 : dotRadius;
                    var dot = new Ellipse
                    {
                        Width = r * 2,
                        Height = r * 2,
                        Fill = dimBrush,
                    };
                    Canvas.SetLeft(dot, dx - r);
                    Canvas.SetTop(dot, dy - r);
                    canvas.Children.Add(dot);
                    dots.Add(dot);
                }
            }

            // DualRing mode : ADD inner dots at smaller orbit
            if (mode == LevelProgressMode.DualRing)
            {
                // The inner ring sits at 65 % of the outer orbit with dots 0.6 times the base
                // radius, and it has no enlarged markers.
                var innerOrbit = orbit * 0.65;
                cachedInnerOrbit = innerOrbit;
                for (int i = 0; i < BarLedCount; i++)
                {
                    var angle = ((double)i / BarLedCount) * 2 * Math.PI - (Math.PI / 2);
                    var dx = cx + innerOrbit * Math.Cos(angle);
                    var dy = cy + innerOrbit * Math.Sin(angle);
                    var r = dotRadius * 0.6;
                    var dot = new Ellipse
                    {
                        Width = r * 2,
                        Height = r * 2,
                        Fill = dimBrush,
                    };
                    Canvas.SetLeft(dot, dx - r);
                    Canvas.SetTop(dot, dy - r);
                    canvas.Children.Add(dot);
                    innerDots.Add(dot);
                }
            }

            // Arc mode : create path
            if (mode == LevelProgressMode.Arc)
            {
                // Created without geometry or stroke; UpdateArcPath supplies both. The stroke is 4
                // % of s wide, with round caps at both ends.
                arcPath = new Shapes.Path
                {
                    StrokeThickness = s * 0.04,
                    StrokeStartLineCap = Media.PenLineCap.Round,
                    StrokeEndLineCap = Media.PenLineCap.Round,
                    SnapsToDevicePixels = true,
                };
                canvas.Children.Add(arcPath);
            }

            // Pointer mode : create dot
            if (mode == LevelProgressMode.Pointer)
            {
                // Its diameter is five dot radii, 2.5 times a plain dot's diameter. Its position
                // is set only by UpdateProgress.
                pointerDot = new Ellipse
                {
                    Width = dotRadius * 5,
                    Height = dotRadius * 5,
                    Fill = Media.Brushes.White,
                };
                canvas.Children.Add(pointerDot);
            }

            // Central timer
            var timerText = new TextBlock
            {
                FontFamily = ResolveFontFamily(cell, "Consolas"),
                FontWeight = FontWeights.Black,
                Foreground = new SolidColorBrush(Media.Color.FromRgb(0xF5, 0xF5, 0xF5)),
                TextAlignment = TextAlignment.Center,
            };
            timerText.SetBinding(TextBlock.TextProperty, new Binding("TimeText"));

            // DualRing shrinks the text box to 40 % × 25 % of s. Its half-width of 0.2·s then
            // stays inside the inner orbit, about 0.294·s.
            var viewbox = new Viewbox
            {
                Stretch = Stretch.Uniform,
                Width = s * (mode == LevelProgressMode.DualRing ? 0.4 : 0.55),
                Height = s * (mode == LevelProgressMode.DualRing ? 0.25 : 0.35),
                Child = timerText,
            };
            Canvas.SetLeft(viewbox, cx - viewbox.Width / 2);
            Canvas.SetTop(viewbox, cy - viewbox.Height / 2);
            canvas.Children.Add(viewbox);

            // Applies the current progress at once, so a freshly built ring does not sit blank
            // until the next tick.
            UpdateProgress();
        }

        // Same subscription lifetime as the other rings: subscribe on Loaded, remove on Unloaded.
        canvas.Loaded += (_, _) =>
        {
            BuildDots();
            if (canvas.DataContext is INotifyPropertyChanged source)
            {
                handler = OnCtx;
                source.PropertyChanged += handler;
            }
        };

        canvas.Unloaded += (_, _) =>
        {
            if (handler is not null && canvas.DataContext is INotifyPropertyChanged source)
            {
                source.PropertyChanged -= handler;
                handler = null;
            }
        };

        canvas.SizeChanged += (_, _) => BuildDots();
        return canvas;
    }

    /// <summary>
    /// Met à jour le Path d'un arc progressif : ArcSegment de start_angle → end_angle.
    /// </summary>
    private static void UpdateArcPath(
        Shapes.Path path,
        double cx, double cy, double radius,
        double progress, Media.Brush stroke)
    {
        // Arc commence en haut (-90°), se déroule clockwise selon progress
        const double startAngle = -Math.PI / 2;
        // At zero progress the path gets no geometry, so nothing is drawn, not even a round-cap
        // dot.
        if (progress <= 0)
        {
            path.Data = null;
            return;
        }

        // The 0.9999 cap keeps the end point just short of the start. A full circle would make
        // both points equal, and an ArcSegment between identical points draws nothing. Example:
        // progress 0.25 gives an endAngle of 0, the three o'clock point.
        double endAngle = Math.Min(progress, 0.9999) * 2 * Math.PI - Math.PI / 2;
        var p1 = new Point(cx + radius * Math.Cos(startAngle), cy + radius * Math.Sin(startAngle));
        var p2 = new Point(cx + radius * Math.Cos(endAngle), cy + radius * Math.Sin(endAngle));
        // ArcSegment: Point = end de l'arc, Size = radii, IsLargeArc selon angle>180°, SweepDirection clockwise
        var isLargeArc = progress > 0.5;

        // IsLargeArc must be true once the arc spans more than 180 degrees, that is progress above
        // 0.5. Otherwise WPF would take the short arc between the same two points.
        var figure = new Media.PathFigure
        {
            StartPoint = p1,
            IsClosed = false,
        };
        figure.Segments.Add(new Media.ArcSegment
        {
            Point = p2,
            Size = new Size(radius, radius),
            IsLargeArc = isLargeArc,
            SweepDirection = Media.SweepDirection.Clockwise,
        });

        var geometry = new Media.PathGeometry();
        geometry.Figures.Add(figure);

        // A new PathGeometry is assigned on every update instead of changing the previous one.
        path.Data = geometry;
        path.Stroke = stroke;
    }

    // Nombre de LEDs par anneau et par barre.
    private const int BarLedCount = 60;

    /// <summary>
    /// Bar LED WPF natif : rangée de rectangles en grille, style configurable via BarStyle.
    /// </summary>
    private enum BarStyle
    {
        SolidRed,
        GradientGreenRed,
        GradientRainbow,
        GlowRed,
        /// <summary>
        /// One LED per whole minute of level duration instead of a fixed 60; UpdateLeds sets the
        /// count.
        /// </summary>
        SegmentedMinute,
        PulseLast5,
        Equalizer,
        /// <summary>
        /// Lights symmetrically from the centre outward instead of left to right.
        /// </summary>
        Mirror,
        Neon,
        VuMeter,
    }

    /// <summary>
    /// Places the bound digits above a single row of LED rectangles. The lit count follows progress
    /// through the current level, and the style sets colour, glow, height and blinking.
    /// </summary>
    private static FrameworkElement CreateBarTimer(
        ClockLayoutCell cell,
        BarStyle style)
    {
        // Layout : texte horloge au-dessus de la bar (comme les autres variantes)
        var grid = new Grid();
        // Rows split 7:3, so the digits take 70 % of the height and the bar 30 %.
        grid.RowDefinitions.Add(new RowDefinition { Height = new GridLength(7, GridUnitType.Star) });
        grid.RowDefinitions.Add(new RowDefinition { Height = new GridLength(3, GridUnitType.Star) });

        var timerText = new TextBlock
        {
            FontFamily = ResolveFontFamily(cell, "Consolas"),
            FontWeight = FontWeights.Black,
            Foreground = new SolidColorBrush(Media.Color.FromRgb(0xF5, 0xF5, 0xF5)),
            TextAlignment = TextAlignment.Center,
        };
        timerText.SetBinding(TextBlock.TextProperty, new Binding("TimeText"));

        var viewbox = new Viewbox
        {
            Stretch = Stretch.Uniform,
            Child = timerText,
            Margin = new Thickness(20, 12, 20, 4),
        };
        Grid.SetRow(viewbox, 0);
        grid.Children.Add(viewbox);

        // Host : LEDs distribued evenly (UniformGrid avec 1 row x N columns).
        var barHost = new Primitives.UniformGrid
        {
            Rows = 1,
            HorizontalAlignment = HorizontalAlignment.Stretch,
            VerticalAlignment = VerticalAlignment.Stretch,
            Margin = new Thickness(8, 4, 8, 8),
        };

        // For SegmentedMinute mode keep the natural minute count (e.g. 15 min) and let UniformGrid
        // distribute the columns evenly across the whole bar width — no centering / wrapping.
        int ledCount = style == BarStyle.SegmentedMinute ? 0 : BarLedCount; // 0 = build lazily from level duration
        // ledCount 0 marks the segmented mode. Loaded still builds 60 LEDs first, and the
        // UpdateLeds call right after replaces them with the per-minute count.
        Grid.SetRow(barHost, 1);
        grid.Children.Add(barHost);

        // Conteneur global : background noir
        var rootBorder = new Border
        {
            Background = new SolidColorBrush(Media.Color.FromRgb(0x05, 0x05, 0x05)),
            Child = grid,
        };

        // Liste des rectangles segments pour pouvoir les updater sans recreer
        // tout l'arbre au tick
        var leds = new List<Shapes.Rectangle>();
        // One frozen brush shared by every unlit LED in every style.
        var dimBrush = new SolidColorBrush(Media.Color.FromRgb(0x35, 0x35, 0x35));
        dimBrush.Freeze();

        // Setting Columns to the count gives each LED an equal share of the bar width, so 15
        // segments are each four times wider than 60.
        void BuildLeds(int count)
        {
            barHost.Columns = count;
            barHost.Children.Clear();
            leds.Clear();
            for (int i = 0; i < count; i++)
            {
                var rect = new Shapes.Rectangle
                {
                    Fill = dimBrush,
                    RadiusX = 1,
                    RadiusY = 1,
                    Margin = new Thickness(1, 2, 1, 2),
                };

                // Pour Equalizer : amplifier la hauteur per-bar
                if (style == BarStyle.Equalizer)
                {
                    // Variation de hauteur selon la position
                    var heightFactor = 0.4 + 0.6 * EqualizerHeight(i, count);
                    // Bottom alignment plus a transform origin at the bottom centre makes each bar
                    // shrink toward the baseline, like an equalizer column.
                    rect.VerticalAlignment = VerticalAlignment.Bottom;
                    // NaN is WPF's automatic height, so the rectangle fills its Border before the
                    // ScaleTransform shrinks it visually.
                    rect.Height = double.NaN; // auto, sized via ScaleTransform

                    // Wrap dans un border pour pouvoir appliquer ScaleY
                    var scaler = new Border { VerticalAlignment = VerticalAlignment.Bottom, Child = rect };
                    rect.RenderTransformOrigin = new Point(0.5, 1.0);
                    // The factor 0.4 + 0.6 × EqualizerHeight lies between 0.55 and 1.0. Being a
                    // render transform, it changes the drawn height without affecting layout.
                    rect.RenderTransform = new Media.ScaleTransform(1.0, heightFactor);
                    // The Border goes into the grid while leds keeps the inner rectangle, so
                    // colour updates reach the scaled shape.
                    barHost.Children.Add(scaler);
                }
                else
                {
                    barHost.Children.Add(rect);
                }
                leds.Add(rect);
            }
        }

        // Recomputes every LED on each RemainingSeconds change, and for blinking styles every 200
        // ms as well. Each lit LED gets a new brush and effect every time.
        void UpdateLeds()
        {
            if (rootBorder.DataContext is not ClockDisplayViewModel vm) return;
            var remaining = vm.RemainingSeconds;
            var duration = vm.LevelDurationSeconds;
            if (duration <= 0) return;

            // Example: duration 900 and remaining 675 give 1 − 0.75 = 0.25. Values outside the
            // level are clamped to the 0–1 range.
            var progress = Math.Clamp(1.0 - (double)remaining / duration, 0.0, 1.0);

            // Rebuild LED count if level duration changed (e.g. new tournament / switching to segmented mode).
            if (style == BarStyle.SegmentedMinute)
            {
                // Integer division: 900 s gives 15 segments, 930 s also gives 15, and anything
                // under 60 s gives 1 through the Math.Max floor. Rebuilding only when the count
                // differs keeps the existing rectangles from tick to tick.
                var needed = Math.Max(1, duration / BarLedCount);
                if (leds.Count != needed) BuildLeds(needed);
            }

            // At progress 0.25 with 15 segments, 3.75 rounds to 4 lit; with 60 LEDs, 15 light.
            int filled = (int)Math.Round(progress * leds.Count);
            // True during the first half of each wall-clock second (milliseconds 0–499), and only
            // while 1 to 5 seconds remain. PulseLast5 is the style that reads it.
            var blinkOn = remaining <= 5 && remaining > 0 && (DateTime.Now.Millisecond / 500) % 2 == 0;

            for (int i = 0; i < leds.Count; i++)
            {
                var isFilled = i < filled;

                if (!isFilled)
                {
                    leds[i].Fill = dimBrush;
                    leds[i].Effect = null;
                    continue;
                }

                Media.Color color;
                bool applyGlow = false;
                double glowBlur = 12, glowOpacity = 0.8;

                // Only lit LEDs reach this switch; unlit ones already have the dim brush and no
                // effect.
                switch (style)
                {
                    case BarStyle.SolidRed:
                    case BarStyle.SegmentedMinute:
                    case BarStyle.Mirror:
                        color = Media.Color.FromRgb(0xE5, 0x29, 0x29);
                        break;

                    case BarStyle.GradientGreenRed:
                        // The colour follows the LED's position, so the lit part is green at the
                        // left and only turns red as it nears the right end.
                        color = HsvToRgb(
                            120.0 * (1 - (double)i / Math.Max(1, leds.Count - 1)),
                            0.95,
                            1.0);
                        break;

                    case BarStyle.GradientRainbow:
                        // Rainbow : red → violet
                        color = HsvToRgb(280.0 * i / Math.Max(1, leds.Count - 1), 0.95, 1.0);
                        break;

                    case BarStyle.GlowRed:
                        color = Media.Color.FromRgb(0xFF, 0x2A, 0x2A);
                        applyGlow = true;
                        glowBlur = 16;
                        glowOpacity = 1.0;
                        break;

                    case BarStyle.PulseLast5:
                        // Outside the last five seconds this matches SolidRed. Inside them it
                        // switches between bright and dark red with blinkOn.
                        color = (remaining <= 5 && remaining > 0)
                            ? (blinkOn
                                ? Media.Color.FromRgb(0xFF, 0x30, 0x30)
                                : Media.Color.FromRgb(0x55, 0x10, 0x10))
                            : Media.Color.FromRgb(0xE5, 0x29, 0x29);
                        // Glow turns on whenever remaining is 5 or less, which includes 0.
                        applyGlow = remaining <= 5;
                        break;

                    // New styles
                    case BarStyle.Equalizer:
                        // Couleur par zone : vert, jaune a partir de 70 %, rouge a partir de 90 %
                        var equalRatio = (double)i / Math.Max(1, leds.Count - 1);
                        // Thresholds are relative positions. With 60 LEDs, indices 0–41 are green,
                        // 42–53 yellow and 54–59 red.
                        if (equalRatio < 0.7)
                            color = Media.Color.FromRgb(0x2E, 0xC4, 0x4E);  // vert
                        else if (equalRatio < 0.9)
                            color = Media.Color.FromRgb(0xFF, 0xC1, 0x07);  // jaune
                        else
                            color = Media.Color.FromRgb(0xE5, 0x29, 0x29);  // rouge
                        break;

                    case BarStyle.Neon:
                        // Hue runs from 180 at the left end to 300 at the right end.
                        color = HsvToRgb(180 + 120.0 * i / Math.Max(1, leds.Count - 1), 0.95, 1.0);
                        applyGlow = true;
                        glowBlur = 14;
                        glowOpacity = 0.9;
                        break;

                    case BarStyle.VuMeter:
                        // The last five LEDs flash whenever they are lit, whatever the remaining
                        // time. Millisecond / 300 gives 0 to 3 within a second, and 0 and 2 are
                        // the bright phases.
                        var lastFive = i >= leds.Count - 5;
                        if (lastFive && (DateTime.Now.Millisecond / 300) % 2 == 0)
                            color = Media.Color.FromRgb(0xE5, 0x29, 0x29);
                        else if (lastFive)
                            color = Media.Color.FromRgb(0x55, 0x10, 0x10);
                        else
                            color = Media.Color.FromRgb(0xFF, 0xA8, 0x1E);  // amber standard
                        break;

                    default:
                        color = Media.Color.FromRgb(0xE5, 0x29, 0x29);
                        break;
                }

                // A fresh frozen brush for each lit LED, plus a new effect when it glows.
                var brush = new SolidColorBrush(color);
                brush.Freeze();
                leds[i].Fill = brush;
                leds[i].Effect = applyGlow
                    ? new DropShadowEffect
                    {
                        Color = color,
                        BlurRadius = glowBlur,
                        ShadowDepth = 0,
                        Opacity = glowOpacity,
                    }
                    : null;
            }

            // Mirror mode : effet miroir central
            if (style == BarStyle.Mirror)
            {
                // On désactive d'abord tout puis on allume en mode miroir
                for (int i = 0; i < leds.Count; i++)
                {
                    leds[i].Fill = dimBrush;
                    leds[i].Effect = null;
                }
                // Mirror first discards the left-to-right fill above, then lights pairs outward
                // from the middle. With 60 LEDs at progress 0.5, half is 30 and h is 15, so
                // indices 15–29 and 30–44 light.
                var half = leds.Count / 2;
                var h = (int)Math.Round(progress * half);
                var mirrorBrush = new SolidColorBrush(Media.Color.FromRgb(0xE5, 0x29, 0x29));
                mirrorBrush.Freeze();
                for (int i = 0; i < h; i++)
                {
                    var leftIdx = half - 1 - i;
                    var rightIdx = half + i;
                    if (leftIdx >= 0) leds[leftIdx].Fill = mirrorBrush;
                    if (rightIdx < leds.Count) leds[rightIdx].Fill = mirrorBrush;
                }
            }
        }

        // Created on Loaded only for blinking styles and dropped on Unloaded, so no timer keeps
        // running for an unloaded bar.
        System.Windows.Threading.DispatcherTimer? blinkTimer = null;
        // Only these two styles change within a second, so the 200 ms timer repaints them between
        // RemainingSeconds notifications.
        var needsBlink = style == BarStyle.PulseLast5 || style == BarStyle.VuMeter;
        PropertyChangedEventHandler? handler = null;

        rootBorder.Loaded += (_, _) =>
        {
            // Use the LED count chosen at creation (0 = lazy / segmented → built later per level duration).
            BuildLeds(ledCount > 0 ? ledCount : BarLedCount);
            UpdateLeds();
            // The handler is kept in a local so Unloaded can remove the same delegate from the
            // same interface.
            if (rootBorder.DataContext is INotifyPropertyChanged ctx)
            {
                handler = (_, e) =>
                {
                    if (e.PropertyName == nameof(ClockDisplayViewModel.RemainingSeconds))
                        rootBorder.Dispatcher.BeginInvoke(new Action(UpdateLeds));
                };
                ctx.PropertyChanged += handler;
            }

            // Pour PulseLast5 + VuMeter : backup pulse timer
            if (needsBlink)
            {
                // A DispatcherTimer ticks on the UI thread, so Tick can call UpdateLeds directly
                // without BeginInvoke.
                blinkTimer = new System.Windows.Threading.DispatcherTimer
                {
                    Interval = TimeSpan.FromMilliseconds(200),
                };
                blinkTimer.Tick += (_, _) => UpdateLeds();
                blinkTimer.Start();
            }
        };

        rootBorder.Unloaded += (_, _) =>
        {
            if (handler is not null && rootBorder.DataContext is INotifyPropertyChanged ctx)
            {
                ctx.PropertyChanged -= handler;
                handler = null;
            }

            blinkTimer?.Stop();
            blinkTimer = null;
        };

        return rootBorder;
    }

    /// <summary>
    /// Hauteur per-bar pour l'Equalizer : sinusoïde + random léger (déterministe par index).
    /// Retourne une valeur [0.25, 1.0].
    /// </summary>
    private static double EqualizerHeight(int index, int total)
    {
        // Adds a smooth sine wave to an offset taken from the index alone, so the same index
        // always gives the same height. Index 0 gives 0.5. Index 1 gives a phase of about 0.193
        // plus a jitter of 0.61 × 0.3 = 0.183, about 0.876.
        var phase = Math.Sin((double)index * 0.7) * 0.3;
        var jitter = ((int)((index * 2654435761L) % 100)) / 100.0 * 0.3;
        // Before clamping, the sum can range from about 0.2 to 1.097, so both bounds of [0.25,
        // 1.0] can apply.
        return Math.Clamp(0.5 + phase + jitter, 0.25, 1.0);
    }

    // =================================================================
    //  Chips (29) — rangée auto-dimensionnée de jetons configurables
    // =================================================================

    /// <summary>
    /// Cellule "Chips" : affiche les jetons configurés (Settings → Jetons) dans une rangée
    /// qui s'adapte à la largeur/hauteur de la cellule : plus d'espace → plus gros,
    /// plus de jetons → plus petits. Image du jeton + valeur superposée (bandeau semi-transparent en bas).
    /// </summary>
    private static FrameworkElement CreateChipsCell(ClockLayoutCell cell)
    {
        // Relayout subtracts this padding to find the space actually left for the chips.
        var host = new Border
        {
            Background = Media.Brushes.Transparent,
            Padding = new Thickness(8),
        };

        // Inner host (StackPanel recreated on size changes).
        // Re-layout quand la place disponible change.
        void Relayout()
        {
            // Runs on Loaded and on each SizeChanged. Every run replaces the child panel and
            // reloads the chips, sized for the current width and height.
            double w = host.ActualWidth - host.Padding.Left - host.Padding.Right;
            double h = host.ActualHeight - host.Padding.Top - host.Padding.Bottom;
            if (w <= 0 || h <= 0) return;

            // Direction de la pile : horizontale si plus large que haute, sinon verticale
            // (cellule verticale (ex. 5:9) → jetons superposes verticalement).
            bool horizontal = w >= h;

            // A new panel per run becomes the host's child at once. The async load below fills
            // only this panel, so a load started by an earlier run fills a panel that is no longer
            // shown.
            var panel = new StackPanel
            {
                Orientation = horizontal ? Orientation.Horizontal : Orientation.Vertical,
                HorizontalAlignment = HorizontalAlignment.Center,
                VerticalAlignment = VerticalAlignment.Center,
            };
            host.Child = panel;

            var sp = App.ServiceProvider;
            // Without a service provider the panel stays empty.
            if (sp is null) return;

            // Async load — Dispatcher handles UI thread marshaling
            host.Dispatcher.InvokeAsync(async () =>
            {
                try
                {
                    // A new scope for each load, disposed when the async lambda finishes, so
                    // scoped dependencies of IChipService live only for this query.
                    using var scope = sp.CreateScope();
                    var chipService = scope.ServiceProvider.GetService<GarriRo.Application.Interfaces.IChipService>();
                    if (chipService is null) return;

                    var chips = await chipService.GetAllAsync();
                    panel.Children.Clear();

                    // An empty list shows a localized hint instead of chips; any language other
                    // than "fr" gets the English text.
                    if (chips.Count == 0)
                    {
                        panel.Children.Add(new TextBlock
                        {
                            Text = CurrentLang() == "fr" ? "Aucun jeton configuré.\nParamètres → JETONS" : "No chips configured.\nSettings → CHIPS",
                            Foreground = new SolidColorBrush(Media.Color.FromRgb(0x70, 0x70, 0x70)),
                            FontStyle = FontStyles.Italic,
                            TextAlignment = TextAlignment.Center,
                            HorizontalAlignment = HorizontalAlignment.Center,
                        });
                        return;
                    }

                    // Taille par jeton bornée par la longueur de la pile et par l'axe transverse
                    double availSlot = horizontal ? w : h;   // longueur utile sur l'axe de la pile
                    // Example: a 600×150 cell with 4 chips is horizontal, so 600 − 32 = 568 and
                    // 568 / 4 = 142. The cap of 150 × 0.95 = 142.5 leaves 142 px per chip. The 40
                    // px floor comes before the cross-axis cap, so a very short cell can still
                    // make chips smaller than 40.
                    double maxPerChip = availSlot - chips.Count * 8;       // 8px gap entre jetons
                    double size = Math.Max(40, maxPerChip / chips.Count);
                    // Pas plus grand que la place disponible sur l'autre axe pour ne pas couper
                    double crossAxis = horizontal ? h : w;
                    size = Math.Min(size, crossAxis * 0.95);

                    // Afficher les jetons dans l'ordre du service
                    foreach (var chip in chips)
                    {
                        // BuildChipVisual adds a 4 px margin on each side, which is the 8 px per
                        // chip reserved above.
                        panel.Children.Add(BuildChipVisual(chip, size));
                    }
                }
                catch { /* ignore */ }
            });
        }

        // Both events rerun the whole layout and the service query.
        host.Loaded += (_, _) => Relayout();
        host.SizeChanged += (_, _) => Relayout();
        return host;
    }

    /// <summary>Construit un visuel " jeton " : image + label valeur superposé en bandeau.</summary>
    private static FrameworkElement BuildChipVisual(ChipDenomination chip, double size)
    {
        // The Grid overlays the image and the value band in the same square.
        var container = new Grid
        {
            Width = size,
            Height = size,
            Margin = new Thickness(4),
        };

        // Image du jeton (vide si aucun fichier)
        var image = new Media.Imaging.BitmapImage();
        var visual = new Image { Stretch = Stretch.Uniform };

        try
        {
            // Only an existing file is loaded. A missing, empty or unreadable path leaves the
            // Image without a source, so the chip shows only its value band.
            if (!string.IsNullOrEmpty(chip.ImagePath) && File.Exists(chip.ImagePath))
            {
                image.BeginInit();
                // OnLoad reads the whole file during EndInit, so the file is not kept open
                // afterwards.
                image.CacheOption = Media.Imaging.BitmapCacheOption.OnLoad;
                image.UriSource = new Uri(chip.ImagePath, UriKind.Absolute);
                image.EndInit();
                image.Freeze();
                visual.Source = image;
            }
        }
        catch { /* image invalide : pas de visuel */ }

        container.Children.Add(visual);

        // Bandeau valeur (bas du jeton)
        var valueLabel = new Border
        {
            Background = new SolidColorBrush(Media.Color.FromArgb(0xB0, 0x0A, 0x0A, 0x0A)),
            CornerRadius = new CornerRadius(0, 0, 6, 6),
            VerticalAlignment = VerticalAlignment.Bottom,
            Padding = new Thickness(4, 2, 4, 2),
            Child = new TextBlock
            {
                Text = chip.Value.ToString("0.##", System.Globalization.CultureInfo.InvariantCulture),
                Foreground = new SolidColorBrush(Media.Color.FromRgb(0xFF, 0xD7, 0x00)),
                FontWeight = FontWeights.Black,
                FontFamily = new FontFamily("Consolas"),
                FontSize = Math.Max(11, size * 0.18),
                TextAlignment = TextAlignment.Center,
                HorizontalAlignment = HorizontalAlignment.Center,
            },
        };
        // Added after the image so it draws on top, along the chip's bottom edge. The value is
        // formatted with invariant culture and at most two decimals, so 25 shows as "25" and 0.5
        // as "0.5" in any locale. Its font is 18 % of the chip size with an 11 px floor.
        container.Children.Add(valueLabel);

        return container;
    }
    /// <summary>Text or Custom Text (standard label + value).</summary>
    private static FrameworkElement CreateStandardCell(ClockLayoutCell cell)
    {
        // Puts a label above a value. The value is bound when the DataType maps to a view-model
        // property, shows CustomText literally for CustomText, and is empty for any other unmapped
        // type.
        var panel = new StackPanel
        {
            VerticalAlignment = MapVerticalAlignment(cell.VerticalAlign),
            HorizontalAlignment = MapAlignment(cell.Alignment),
            Margin = new Thickness(6, 2, 6, 2),
        };

        // Label optional
        if (cell.ShowLabel)
        {
            // Same label rules as the QR cell: LabelOverride unless it is null, text upper-cased
            // with invariant rules, and the gold default colour.
            var labelText = cell.LabelOverride ?? ClockDataTypeLabels.GetLabel(cell.DataType, CurrentLang());
            var label = new TextBlock
            {
                Text = labelText.ToUpperInvariant(),
                FontSize = cell.LabelFontSizePoints ?? 10,
                FontWeight = FontWeights.Bold,
                Foreground = !string.IsNullOrWhiteSpace(cell.LabelForegroundHex) ? ParseBrush(cell.LabelForegroundHex) : new SolidColorBrush(Media.Color.FromRgb(0xC5, 0xA0, 0x59)),
                HorizontalAlignment = MapAlignment(cell.Alignment),
            };
            panel.Children.Add(label);
        }

        // Value
        var valueText = new TextBlock
        {
            FontFamily = ResolveFontFamily(cell, "Consolas"),
            FontWeight = cell.Bold ? FontWeights.Bold : FontWeights.Bold,
            FontStyle = cell.Italic ? FontStyles.Italic : FontStyles.Normal,
            FontSize = ResolveFontSize(cell, 28),
            Foreground = ParseBrush(cell.ForegroundHex),
            HorizontalAlignment = MapAlignment(cell.Alignment),
            TextAlignment = MapTextAlignment(cell.Alignment),
            TextTrimming = TextTrimming.CharacterEllipsis,
        };

        // Binding by DataType (except for CustomText and special types qui non-bindees)
        var bindingPath = DataTypeToBindingPath(cell.DataType);
        // DataTypeToBindingPath returns null for unmapped types, which is how CustomText and the
        // other unbound types skip the binding.
        if (bindingPath is not null)
        {
            // The binding resolves against the DataContext inherited from the parent, so the value
            // follows each PropertyChanged the view model raises for that name.
            valueText.SetBinding(TextBlock.TextProperty, new Binding(bindingPath));
        }
        else if (cell.DataType == ClockDataType.CustomText)
        {
            // A null CustomText shows as empty text.
            valueText.Text = cell.CustomText ?? "";
        }

        panel.Children.Add(valueText);

        return panel;
    }

    /// <summary>
    /// 30 TopBounties : liste des x premières primes du tournoi actif (x = 10 par defaut,
    /// borné a 1..50), format "Rang. Nom — Montant" (montant en entiers).
    /// Message "aucune prime active" si la liste est vide.
    /// </summary>
    private static FrameworkElement CreateTopBountiesCell(ClockLayoutCell cell)
    {
        // Non-positive counts default to 10, and the result is clamped: 0 or −3 give 10, 80 gives
        // 50, and 7 stays 7.
        int count = Math.Clamp(cell.TopBountiesCount <= 0 ? 10 : cell.TopBountiesCount, 1, 50);

        var stack = new StackPanel
        {
            Orientation = Orientation.Vertical,
            HorizontalAlignment = MapAlignment(cell.Alignment),
            VerticalAlignment = MapVerticalAlignment(cell.VerticalAlign),
            Margin = new Thickness(6, 2, 6, 2),
        };

        if (cell.ShowLabel)
        {
            var labelText = cell.LabelOverride ?? ClockDataTypeLabels.GetLabel(cell.DataType, CurrentLang());
            var label = new TextBlock
            {
                Text = labelText.ToUpperInvariant(),
                FontSize = cell.LabelFontSizePoints ?? 10,
                FontWeight = FontWeights.Bold,
                Foreground = !string.IsNullOrWhiteSpace(cell.LabelForegroundHex) ? ParseBrush(cell.LabelForegroundHex) : new SolidColorBrush(Media.Color.FromRgb(0xC5, 0xA0, 0x59)),
                HorizontalAlignment = MapAlignment(cell.Alignment),
                Margin = new Thickness(0, 0, 0, 6),
            };
            stack.Children.Add(label);
        }

        // A separate panel, so Update can clear and refill the rows without touching the label.
        var rows = new StackPanel
        {
            Orientation = Orientation.Vertical,
        };
        stack.Children.Add(rows);

        // Police de référence de la cellule, appliquée à chaque ligne.
        var fontFamily = ResolveFontFamily(cell, "Consolas");
        // A base of 16 px scaled by FontSizePercent unless a fixed size is set; 150 % gives 24.
        double fontSize = ResolveFontSize(cell, 16);
        var baseFontWeight = FontWeights.Bold;
        var baseFontStyle = cell.Italic ? FontStyles.Italic : FontStyles.Normal;
        // These values are computed once and reused for every row Update builds.
        var fg = ParseBrush(cell.ForegroundHex);
        var hAlign = MapAlignment(cell.Alignment);

        GarriRo.Presentation.ViewModels.ClockDisplayViewModel? boundVm = null;
        PropertyChangedEventHandler? handler = null;

        void Update(IReadOnlyList<GarriRo.Presentation.ViewModels.TopBountyEntry> entries)
        {
            // Rebuilds every row from the entries in the order given and keeps only the first
            // count, so the ranking is whatever order the view model supplies.
            rows.Children.Clear();
            var top = entries.Take(count).ToList();
            if (top.Count == 0)
            {
                // The hint text is 70 % of the row font with an 11 px floor; 16 px rows give 11.2
                // px.
                rows.Children.Add(new TextBlock
                {
                    Text = CurrentLang() == "fr" ? "Aucune prime active" : "No active bounty",
                    FontFamily = fontFamily,
                    FontStyle = FontStyles.Italic,
                    FontSize = Math.Max(11, fontSize * 0.7),
                    Foreground = new SolidColorBrush(Media.Color.FromRgb(0x70, 0x70, 0x70)),
                    HorizontalAlignment = hAlign,
                });
                return;
            }

            foreach (var entry in top)
            {
                var bountyText = GarriRo.Application.Services.MoneyFormat.WholeEuros(entry.Amount);
                // Each row reads "rank. name — amount", with the amount formatted by
                // MoneyFormat.WholeEuros. Long lines are cut with an ellipsis.
                var line = $"{entry.Rank}. {entry.Name} — {bountyText}";
                rows.Children.Add(new TextBlock
                {
                    Text = line,
                    FontFamily = fontFamily,
                    FontWeight = baseFontWeight,
                    FontStyle = baseFontStyle,
                    FontSize = fontSize,
                    Foreground = fg,
                    HorizontalAlignment = hAlign,
                    TextTrimming = TextTrimming.CharacterEllipsis,
                });
            }
        }

        stack.Loaded += (_, _) =>
        {
            // Prevents a second subscription if Loaded fires again while still bound. Unloaded
            // resets boundVm, so a later load binds afresh.
            if (boundVm is not null) return;
            // A DataContext of any other type leaves the rows empty.
            boundVm = stack.DataContext as GarriRo.Presentation.ViewModels.ClockDisplayViewModel;
            if (boundVm is null) return;
            handler = (_, args) =>
            {
                if (args.PropertyName == nameof(GarriRo.Presentation.ViewModels.ClockDisplayViewModel.TopBounties))
                {
                    // The list is read from the view model inside the dispatched action, so the
                    // rows show the value current when the dispatcher runs it.
                    stack.Dispatcher.BeginInvoke(new Action(() => Update(boundVm.TopBounties)));
                }
            };
            boundVm.PropertyChanged += handler;
            // Fills the rows at once without waiting for a change notification.
            Update(boundVm.TopBounties);
        };

        stack.Unloaded += (_, _) =>
        {
            if (boundVm is not null && handler is not null)
            {
                boundVm.PropertyChanged -= handler;
                boundVm = null;
                handler = null;
            }
        };

        return stack;
    }

    /// <summary>25 - Marquee container : conteneur sombre tagué pour le runner d'animation.</summary>
    private static FrameworkElement CreateMarqueeContainer(ClockLayoutCell cell)
    {
        // Dark, clipped and empty. ClipToBounds keeps anything placed inside from drawing outside
        // the cell. The Tag holds the exact string "MarqueeContainer", the only property that sets
        // this Border apart from other containers.
        var container = new Border
        {
            Background = new SolidColorBrush(Media.Color.FromRgb(0x0D, 0x0D, 0x0D)),
            ClipToBounds = true,
            Tag = "MarqueeContainer", // signal pour le runner d'animation
        };
        return container;
    }

    // === Helpers ===

    private static string? DataTypeToBindingPath(ClockDataType dt) => dt switch
    {
        ClockDataType.Timer => "TimeText",
        ClockDataType.LevelName => "LevelLabel",
        ClockDataType.LevelNumber => "LevelNumber",
        ClockDataType.CurrentBlinds => "BlindsText",
        ClockDataType.NextBlinds => "NextBlindsText",
        ClockDataType.PlayersRemaining => "PlayersCountText",
        ClockDataType.AverageStack => "AverageStackText",
        ClockDataType.StartingStack => "StartingStackText",
        ClockDataType.TournamentName => "TournamentName",
        ClockDataType.TournamentFormat => "FormatText",
        ClockDataType.BubblePlace => "BubbleText",
        ClockDataType.TotalPrizePool => "PrizePoolText",
        ClockDataType.FirstPlacePrize => "FirstPlaceText",
        ClockDataType.TotalEntries => "TotalEntriesText",
        ClockDataType.NextBreakCountdown => "NextBreakText",
        ClockDataType.NextBreakLevelsCount => "NextBreakLevelsText",
        ClockDataType.LargestStack => "LargestStackText",
        ClockDataType.SmallestStack => "SmallestStackText",
        ClockDataType.LargestStackBB => "LargestStackBBText",
        ClockDataType.AverageStackBB => "AverageStackBBText",
        ClockDataType.SmallestStackBB => "SmallestStackBBText",
        ClockDataType.CurrentPlacePrize => "CurrentPlacePrizeText",
        ClockDataType.NextPlacePrize => "NextPlacePrizeText",
        ClockDataType.MoneyJump => "MoneyJumpText",
        _ => null,
    };

    /// <summary>
    /// Unknown enum values fall back to centre, as in the two mappings below.
    /// </summary>
    private static HorizontalAlignment MapAlignment(CellTextAlignment a) => a switch
    {
        CellTextAlignment.Left => HorizontalAlignment.Left,
        CellTextAlignment.Center => HorizontalAlignment.Center,
        CellTextAlignment.Right => HorizontalAlignment.Right,
        _ => HorizontalAlignment.Center,
    };

    private static TextAlignment MapTextAlignment(CellTextAlignment a) => a switch
    {
        CellTextAlignment.Left => TextAlignment.Left,
        CellTextAlignment.Center => TextAlignment.Center,
        CellTextAlignment.Right => TextAlignment.Right,
        _ => TextAlignment.Center,
    };

    private static VerticalAlignment MapVerticalAlignment(CellVerticalAlignment v) => v switch
    {
        CellVerticalAlignment.Top => VerticalAlignment.Top,
        CellVerticalAlignment.Center => VerticalAlignment.Center,
        CellVerticalAlignment.Bottom => VerticalAlignment.Bottom,
        _ => VerticalAlignment.Center,
    };

    /// <summary>
    /// Blank names use the fallback, and so does any exception thrown while constructing the named
    /// family.
    /// </summary>
    private static Media.FontFamily ResolveFontFamily(ClockLayoutCell cell, string fallback)
    {
        if (string.IsNullOrWhiteSpace(cell.FontFamily))
        {
            return new Media.FontFamily(fallback);
        }
        try
        {
            return new Media.FontFamily(cell.FontFamily);
        }
        catch
        {
            return new Media.FontFamily(fallback);
        }
    }

    /// <summary>
    /// A positive FontSizePoints wins outright; otherwise the base size is scaled by
    /// FontSizePercent.
    /// </summary>
    private static double ResolveFontSize(ClockLayoutCell cell, double basePx)
    {
        // En priorité, FontSizePoints absolue du cell
        if (cell.FontSizePoints is > 0)
        {
            return cell.FontSizePoints.Value;
        }
        return ScaleFontSize(cell.FontSizePercent, basePx);
    }

    private static double ScaleFontSize(int fontSizePercent, double basePx)
    {
        // The percent is clamped to 50–200. 150 % of 28 gives 42, 300 % is treated as 200 and
        // gives 56, and 0 becomes 50 % and gives 14.
        var clamped = Math.Clamp(fontSizePercent, 50, 200);
        return basePx * clamped / 100.0;
    }

    private static Media.Brush ParseBrush(string hex)
    {
        try
        {
            // Any exception from the conversion or the cast yields the near-white default, so a
            // malformed colour string never stops the cell from being built.
            var color = (Media.Color)Media.ColorConverter.ConvertFromString(hex);
            return new SolidColorBrush(color);
        }
        catch
        {
            return new SolidColorBrush(Media.Color.FromRgb(0xF5, 0xF5, 0xF5));
        }
    }

    /// <summary>
    /// Helper statique : récupère la langue courante via ILocalizationService (Singleton),
    /// avec fallback "fr" si pas dispo (design-time).
    /// </summary>
    private static string CurrentLang()
    {
        try
        {
            // A missing provider, service or Language value, or any exception, yields "fr";
            // callers compare against "fr" to choose French text.
            var loc = App.ServiceProvider?.GetService<GarriRo.Application.Services.ILocalizationService>();
            return loc?.Language ?? "fr";
        }
        catch
        {
            return "fr";
        }
    }
}
