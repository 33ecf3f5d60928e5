using System;
using System.IO;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Media.Animation;
using System.Windows.Shapes;
using Microsoft.Extensions.DependencyInjection;
using GarriRo.Application.Services;
using GarriRo.Domain.Entities;
using GarriRo.Domain.Enums;
using GarriRo.Presentation.Services;

namespace GarriRo.Presentation.Views
{
    /// <summary>
    /// Ventana de revelación de SpaceKO: muestra el premio del ganador en
    /// tres fases (suspense, misterio y premio) y, si existe, reproduce el
    /// video de la rareza del premio en el centro.
    ///
    /// El video es opcional: si el premio no tiene video o el archivo no
    /// existe, se muestra el aviso en su lugar. La ventana se cierra al
    /// terminar el video, con Enter, Espacio o Escape, o con un clic.
    /// </summary>
    public partial class SpaceKORevealWindow : Window
    {
        private readonly SpaceKOGift _gift;
        private readonly string? _winnerName;
        private readonly ILocalizationService _loc;
        private bool _closing;

        public SpaceKORevealWindow(SpaceKOGift gift, string? winnerName = null)
        {
            InitializeComponent();

            _gift = gift;
            _winnerName = winnerName;
            _loc = App.ServiceProvider.GetRequiredService<ILocalizationService>();

            GiftName.Text = string.IsNullOrWhiteSpace(gift.Name)
                ? _loc.T("spaceKoReveal.surpriseGift")
                : gift.Name.ToUpperInvariant();
            GiftDescription.Text = gift.Description ?? string.Empty;
            GiftDescription.Visibility = string.IsNullOrWhiteSpace(gift.Description)
                ? Visibility.Collapsed : Visibility.Visible;

            WinnerName.Text = string.IsNullOrWhiteSpace(winnerName)
                ? string.Empty : _loc.T("spaceKoReveal.forWinner", winnerName);
            WinnerName.Visibility = string.IsNullOrWhiteSpace(winnerName)
                ? Visibility.Collapsed : Visibility.Visible;

            ConfigureRarityVisuals(gift.Rarity);

            // The sequence starts on Loaded, not in the constructor, so the animations run only
            // once the window and its named elements are on screen.
            Loaded += async (_, _) => await PlaySequenceAsync();
        }

        /// <summary>
        /// Configura la paleta de colores y textos segun la rareza del premio.
        /// </summary>
        private void ConfigureRarityVisuals(SpaceKORarity rarity)
        {
            // Unknown rarity values fall back to a localized label and the same gold as Legend, so
            // the banner always gets a colour.
            var (text, color) = rarity switch
            {
                SpaceKORarity.Common => ("COMMON", Color.FromRgb(158, 158, 158)), // Gris acero
                SpaceKORarity.Rare => ("RARE", Color.FromRgb(66, 165, 245)),    // Azul electrico
                SpaceKORarity.Epic => ("EPIC", Color.FromRgb(171, 71, 188)),    // Violeta
                SpaceKORarity.Legend => ("LEGEND", Color.FromRgb(255, 215, 0)),  // Oro amarillo puro
                _ => (_loc.T("spaceKoReveal.rarity.default"), Color.FromRgb(255, 215, 0))                     // Por defecto oro
            };

            RarityText.Text = text;

            // The banner uses a translucent brush while the video border uses the solid colour.
            // Each gets its own brush instance so the opacity applies to the banner only.
            RarityBanner.Background = new SolidColorBrush(color) { Opacity = 0.85 };
            VideoBorder.BorderBrush = new SolidColorBrush(color);

            var halo = new RadialGradientBrush();
            halo.GradientStops.Add(new GradientStop(Color.FromArgb(102, color.R, color.G, color.B), 0.0)); // 40%
            halo.GradientStops.Add(new GradientStop(Color.FromArgb(34, color.R, color.G, color.B), 0.5));  // 13%
            halo.GradientStops.Add(new GradientStop(Color.FromArgb(0, 0, 0, 0), 1.0));                     // Transparente
            RarityHalo.Fill = halo;
        }

        private async Task PlaySequenceAsync()
        {
            await PlayPhase1SuspenseAsync();
            // Phase 1 returns at once, so this delay is what keeps the suspense on screen. Its
            // longest animation ends at 300 + 700 = 1000 ms, which is inside the 1500 ms wait.
            await Task.Delay(1500);

            PhaseSuspense.Visibility = Visibility.Collapsed;
            PhaseMystery.Visibility = Visibility.Visible;
            await PlayPhase2MysteryAsync();
            // Phase 2 also returns immediately. The pulse never ends, so this delay alone decides
            // when the mystery phase gives way.
            await Task.Delay(1500);

            PhaseMystery.Visibility = Visibility.Collapsed;
            PhaseDisplay.Visibility = Visibility.Visible;
            await PlayPhase3DisplayAsync();

            // With a video, the window closes from MediaEnded. Without one, the display phase is
            // held for another 6 seconds here.
            if (!HasVideo())
            {
                await Task.Delay(6000);
            }
        }

        /// <summary>Fase 1: halo de suspense y las dos líneas de texto.</summary>
        private Task PlayPhase1SuspenseAsync()
        {
            var fade = new DoubleAnimation(0, 1, TimeSpan.FromMilliseconds(800));
            HaloSuspense.BeginAnimation(OpacityProperty, fade);

            var fadeTitle = new DoubleAnimation(0, 1, TimeSpan.FromMilliseconds(400));
            SuspenseLine1.BeginAnimation(OpacityProperty, fadeTitle);

            var moveUp = new DoubleAnimation(20, 0, TimeSpan.FromMilliseconds(500));
            ((TranslateTransform)SuspenseLine1.RenderTransform).BeginAnimation(TranslateTransform.YProperty, moveUp);

            // Line 2 starts 300 ms after line 1 and holds its final opacity, so the second text
            // follows the first.
            var fadeInLine2 = new DoubleAnimation(0, 1, TimeSpan.FromMilliseconds(500), FillBehavior.HoldEnd)
            {
                BeginTime = TimeSpan.FromMilliseconds(300)
            };
            SuspenseLine2.BeginAnimation(OpacityProperty, fadeInLine2);

            var scaleAnim = new DoubleAnimation(0.8, 1, TimeSpan.FromMilliseconds(700), FillBehavior.HoldEnd)
            {
                BeginTime = TimeSpan.FromMilliseconds(300),
                EasingFunction = new ElasticEase { Oscillations = 1, Springiness = 6 }
            };

            // The cast relies on the XAML declaring a ScaleTransform on SuspenseLine2. Changing
            // that transform type throws here.
            var transform = (ScaleTransform)SuspenseLine2.RenderTransform;
            transform.BeginAnimation(ScaleTransform.ScaleXProperty, scaleAnim);
            transform.BeginAnimation(ScaleTransform.ScaleYProperty, scaleAnim);

            return Task.CompletedTask;
        }

        /// <summary>Fase 2: interrogante que aparece y luego pulsa sin fin.</summary>
        private Task PlayPhase2MysteryAsync()
        {
            var fadeIn = new DoubleAnimation(0, 1, TimeSpan.FromMilliseconds(300));
            MysteryQuestion.BeginAnimation(OpacityProperty, fadeIn);

            var scaleIn = new DoubleAnimation(0.2, 1, TimeSpan.FromMilliseconds(800))
            {
                EasingFunction = new ElasticEase { Oscillations = 2, Springiness = 4 }
            };

            var transform = (ScaleTransform)MysteryQuestion.RenderTransform;
            transform.BeginAnimation(ScaleTransform.ScaleXProperty, scaleIn);
            transform.BeginAnimation(ScaleTransform.ScaleYProperty, scaleIn);

            // The pulse goes from scale 1 to 1.1 and back every 1.2 s, starting 900 ms after this
            // call, and repeats for as long as the phase is visible.
            var pulsarAnim = new DoubleAnimation(1, 1.1, TimeSpan.FromMilliseconds(600))
            {
                AutoReverse = true,
                RepeatBehavior = RepeatBehavior.Forever,
                BeginTime = TimeSpan.FromMilliseconds(900)
            };

            transform.BeginAnimation(ScaleTransform.ScaleXProperty, pulsarAnim);
            transform.BeginAnimation(ScaleTransform.ScaleYProperty, pulsarAnim);

            return Task.CompletedTask;
        }

        /// <summary>Fase 3: revelación final (banner + video + premio).</summary>
        private Task PlayPhase3DisplayAsync()
        {
            var bannerFade = new DoubleAnimation(0, 1, TimeSpan.FromMilliseconds(500));
            RarityBanner.BeginAnimation(OpacityProperty, bannerFade);

            var areaFade = new DoubleAnimation(0, 1, TimeSpan.FromMilliseconds(700))
            {
                BeginTime = TimeSpan.FromMilliseconds(200)
            };
            VideoBorder.BeginAnimation(OpacityProperty, areaFade);

            var infoFade = new DoubleAnimation(0, 1, TimeSpan.FromMilliseconds(600))
            {
                BeginTime = TimeSpan.FromMilliseconds(600)
            };
            GiftInfo.BeginAnimation(OpacityProperty, infoFade);

            // HasVideo checks the file on disk again, so a file removed after the window was built
            // leads to the fallback instead of a load attempt.
            if (HasVideo())
            {
                // A bad path or URI throws here and is turned into the fallback, so the reveal
                // continues without a video.
                try
                {
                    // The null-forgiving operator holds because HasVideo returned true only for a
                    // non-blank VideoFileName.
                    var path = ResolveVideoPath(_gift.Rarity, _gift.VideoFileName!);
                    VideoPlayer.Source = new Uri(path, UriKind.Absolute);
                    VideoPlayer.Play();
                }
                catch
                {
                    ShowFallback();
                }
            }
            else
            {
                ShowFallback();
            }

            return Task.CompletedTask;
        }

        /// <summary>
        /// Muestra el aviso de la zona de video en lugar del video, que no
        /// está disponible.
        /// </summary>
        private void ShowFallback()
        {
            VideoPlayer.Visibility = Visibility.Collapsed;
            VideoFallback.Visibility = Visibility.Visible;
        }

        /// <summary>
        /// ¿Debemos intentar reproducir el video para este premio?
        /// Sólo si el premio tiene uno Y el archivo existe en disco
        /// (vía <see cref="ResolveVideoPath"/>).
        /// </summary>
        private bool HasVideo()
        {
            // A null, empty or whitespace file name means the gift has no video at all.
            if (string.IsNullOrWhiteSpace(_gift.VideoFileName))
            {
                return false;
            }

            // Path.Combine and File.Exists can throw on invalid characters in the file name. In
            // that case the gift is treated as having no video.
            try
            {
                return File.Exists(ResolveVideoPath(_gift.Rarity, _gift.VideoFileName!));
            }
            catch
            {
                // Ruta inválida / caracteres raros: degradamos en silencio.
                return false;
            }
        }

        /// <summary>
        /// Resuelve la ruta del video de la rareza en Assets/SpaceKO, pasando
        /// por <see cref="Mp4FaststartCacheService"/> si está registrado.
        /// </summary>
        private static string ResolveVideoPath(SpaceKORarity rarity, string fileName)
        {
            // The rarity name is the folder name. For example, Epic with "a.mp4" becomes
            // BaseDirectory\Assets\SpaceKO\Epic\a.mp4, so the folder names must match the enum
            // names.
            var sourcePath = System.IO.Path.Combine(
                System.IO.Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Assets", "SpaceKO", rarity.ToString()),
                fileName);

            // Si la cache no devuelve otra ruta, se reproduce el original.
            return App.ServiceProvider?.GetService<Mp4FaststartCacheService>()?.ResolvePath(sourcePath) ?? sourcePath;
        }

        private void VideoPlayer_MediaEnded(object sender, RoutedEventArgs e)
        {
            CloseSafely();
        }

        /// <summary>
        /// A failed video only swaps in the fallback and does not close the window. The user then
        /// closes it with a key or a click.
        /// </summary>
        private void VideoPlayer_MediaFailed(object sender, ExceptionRoutedEventArgs e)
        {
            // El video no se puede reproducir: se oculta y se muestra el aviso.
            ShowFallback();
        }

        /// <summary>
        /// Enter, Espacio o Escape cierran la ventana, haya terminado o no
        /// el video.
        /// </summary>
        private void Window_KeyDown(object sender, KeyEventArgs e)
        {
            // Other keys are ignored, so stray input during the reveal does not dismiss it.
            if (e.Key == Key.Enter || e.Key == Key.Space || e.Key == Key.Escape)
            {
                CloseSafely();
            }
        }

        /// <summary>
        /// Un clic cierra la ventana.
        /// </summary>
        private void Window_MouseDown(object sender, MouseButtonEventArgs e)
        {
            CloseSafely();
        }

        /// <summary>
        /// Evita el doble cierre y libera el video antes de cerrar.
        /// </summary>
        private void CloseSafely()
        {
            // MediaEnded, a key and a click can all arrive, and Close must run only once.
            if (_closing) return;
            _closing = true;
            try
            {
                // The player is stopped and its Source cleared before closing, so the video file
                // is released.
                VideoPlayer.Stop();
                VideoPlayer.Source = null;
            }
            catch
            {
                // Se ignora: la ventana se cierra igualmente.
            }
            Close();
        }
    }
}
