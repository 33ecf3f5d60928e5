namespace GarriRo.Application.Services;

using GarriRo.Application.Interfaces;
using GarriRo.Domain.ValueObjects;

/// <summary>
/// Conversão pura do chord de teclado (<see cref="HotkeyBinding"/>) para a
/// AÇÃO do timer correspondente — testável sem WPF, handler de evento nem
/// estado de janela.
///
/// Duas superfícies:
///  - <see cref="FindAction"/>: resolve o chord já montado contra o mapa de
///    atalhos ATIVO (custom > pessoal > default). É a resolução usada no
///    keydown ao vivo, depois que o ViewModel monta o chord a partir do
///    <c>KeyEventArgs</c> (passo que continua na View — o built-in do WPF).
///  - <see cref="DispatchAsync"/>: executa a ação contra o contrato real de
///    <see cref="IClockService"/>. DI simples (injetável) para testar com mock.
/// </summary>
public class HotkeyDispatcher
{
    private readonly IClockService _clock;
    private readonly IHotkeyDisplayTarget _display;

    public HotkeyDispatcher(IClockService clock, IHotkeyDisplayTarget display)
    {
        _clock = clock ?? throw new ArgumentNullException(nameof(clock));
        _display = display ?? throw new ArgumentNullException(nameof(display));
    }

    /// <summary>
    /// Executa <paramref name="action"/> no <see cref="IClockService"/>:
    /// Play/Pause (alterna), NextLevel, PrevLevel, OpenDisplay,
    /// StopDisplay (alterna tela cheia do display, se aberto). Devolve
    /// <c>false</c> para uma ação fora do conjunto conhecido (nenhum efeito).
    /// </summary>
    public async Task<bool> DispatchAsync(HotkeyAction action)
    {
        switch (action)
        {
            case HotkeyAction.StartStop:
                // IsRunning is checked first: a clock that is not running starts, and a running
                // one resumes when paused or pauses otherwise.
                if (_clock.IsRunning)
                {
                    if (_clock.IsPaused)
                        _clock.Resume();
                    else
                        await _clock.PauseAsync();
                }
                else
                {
                    await _clock.StartAsync();
                }

                // Every known action returns true once it is reached, even when, as with
                // StopDisplay on a closed display, nothing changes.
                return true;

            case HotkeyAction.NextLevel:
                _clock.GoToNextLevel();
                return true;

            case HotkeyAction.PrevLevel:
                _clock.GoToPreviousLevel();
                return true;

            case HotkeyAction.OpenDisplay:
                _display.OpenDisplay();
                return true;

            case HotkeyAction.ToggleFullScreen:
                // With no display open this action does nothing, instead of opening a window or
                // touching the timer.
                if (_display.IsDisplayOpen)
                    _display.ToggleFullScreen();
                return true;

            // Actions outside the handled set return false with no effect, so the caller can let
            // the key fall through.
            default:
                return false;
        }
    }

    /// <summary>
    /// Procura, entre os bindings de um mapa (ex.: os efetivos do
    /// <c>HotkeysViewModel</c>), a ação cujo chord é <paramref name="candidate"/>.
    /// Devolve <c>null</c> se o chord não está mapeado a nenhuma ação (tecla
    /// nova ainda não atribuída) ou se o candidato é vazio/nulo.
    /// Ordem de iteração do mapa é a do dicionário recebido — o chamador que
    /// precise de "custom vence pessoal" trata isso fora daqui com dois
    /// lookups encadeados.
    /// </summary>
    public static HotkeyAction? FindAction(
        IReadOnlyDictionary<HotkeyAction, HotkeyBinding> bindings,
        HotkeyBinding candidate)
    {
        // An empty chord never matches, even if some binding in the map is empty too.
        if (candidate is null || candidate.IsEmpty)
            return null;

        // The first match in the dictionary's enumeration order wins; if two actions share a
        // chord, which one is returned depends on that order.
        foreach (var kvp in bindings)
        {
            // Null bindings are skipped; matching relies on HotkeyBinding's == operator.
            if (kvp.Value is not null && kvp.Value == candidate)
                return kvp.Key;
        }

        return null;
    }
}
