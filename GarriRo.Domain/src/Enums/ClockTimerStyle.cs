namespace GarriRo.Domain.Enums;

/// <summary>
/// Controls how the countdown timer is drawn on the clock.
/// </summary>
public enum ClockTimerStyle
{
    /// <summary>The design's default appearance is used.</summary>
    Default = 0,

    /// <summary>Red LED-style digits.</summary>
    RedLed = 1,

    /// <summary>Green LED-style digits.</summary>
    GreenLed = 2,

    /// <summary>A black ring around the timer.</summary>
    BlackRing = 3,

    /// <summary>A white ring around the timer.</summary>
    WhiteRing = 4,

    /// <summary>A rainbow ring around the timer.</summary>
    RainbowRing = 5,

    /// <summary>
    /// Styles from 6 to 10 are drawn around levels rather than as digits.
    /// </summary>
    LevelDotsFill = 6,

    LevelArc = 7,

    LevelPointer = 8,

    LevelDualRing = 9,

    LevelGlow = 10,

    /// <summary>
    /// Styles from 11 to 20 draw the countdown as a bar; keep the numbers fixed, since stored
    /// settings depend on them.
    /// </summary>
    BarRed = 11,

    BarGreenRed = 12,

    BarRainbow = 13,

    BarGlow = 14,

    BarSegmentedMinute = 15,

    BarPulse = 16,

    BarEqualizer = 17,

    BarMirror = 18,

    BarNeon = 19,

    BarVU = 20
}
