/*
 * Five hotkey actions, numbered 0 to 4 in declared order.
 */
namespace GarriRo.Domain.ValueObjects;

public enum HotkeyAction { StartStop, NextLevel, PrevLevel, OpenDisplay, ToggleFullScreen }
