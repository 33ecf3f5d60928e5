/*
 * Models one step of a blind structure, giving its blinds, optional antes, duration and break
 * status, and raises PropertyChanged whenever a property really changes so that bound views can
 * refresh. Each setter compares with the stored value first, so assigning an equal value raises no
 * event. LevelNumber and IsBreak also raise a change for the name IsOrangeTimer, and Ante also
 * raises one for EffectiveAnte, which is derived from it.
 */
using System.ComponentModel;
using System.Runtime.CompilerServices;
using GarriRo.Domain.Enums;

namespace GarriRo.Domain.Entities;

public class BlindLevel : INotifyPropertyChanged
{
    private int _id;
    private int _templateId;
    private BlindTemplate? _template;
    private int _levelNumber;
    private int _smallBlind;
    private int _bigBlind;
    private int? _ante;
    private int? _bbAnte;
    private int _durationMinutes;
    private bool _isBreak;

    public int Id
    {
        get => _id;
        set { if (_id != value) { _id = value; OnPropertyChanged(); } }
    }

    public int TemplateId
    {
        get => _templateId;
        set { if (_templateId != value) { _templateId = value; OnPropertyChanged(); } }
    }

    public BlindTemplate? Template
    {
        get => _template;
        // BlindTemplate defines no equality operator, so this compares by reference.
        set { if (_template != value) { _template = value; OnPropertyChanged(); } }
    }

    public int LevelNumber
    {
        get => _levelNumber;
        set { if (_levelNumber != value) { _levelNumber = value; OnPropertyChanged(); OnPropertyChanged("IsOrangeTimer"); } }
    }

    public int SmallBlind
    {
        get => _smallBlind;
        set { if (_smallBlind != value) { _smallBlind = value; OnPropertyChanged(); } }
    }

    public int BigBlind
    {
        get => _bigBlind;
        set { if (_bigBlind != value) { _bigBlind = value; OnPropertyChanged(); } }
    }

    public int? Ante
    {
        get => _ante;
        set { if (_ante != value) { _ante = value; OnPropertyChanged(); OnPropertyChanged(nameof(EffectiveAnte)); } }
    }

    public int? BBAnte
    {
        get => _bbAnte;
        set { if (_bbAnte != value) { _bbAnte = value; OnPropertyChanged(); } }
    }

    public int DurationMinutes
    {
        get => _durationMinutes;
        set { if (_durationMinutes != value) { _durationMinutes = value; OnPropertyChanged(); } }
    }

    public bool IsBreak
    {
        get => _isBreak;
        set { if (_isBreak != value) { _isBreak = value; OnPropertyChanged(); OnPropertyChanged("IsOrangeTimer"); } }
    }

    /// <summary>
    /// For example, IsBreak true with LevelNumber 3 gives "Break 3", otherwise "Level 3".
    /// </summary>
    public string Label => IsBreak ? $"Break {LevelNumber}" : $"Level {LevelNumber}";

    /// <summary>
    /// A null Ante counts as 0; BBAnte plays no part here.
    /// </summary>
    public int EffectiveAnte => Ante ?? 0;

    public event PropertyChangedEventHandler? PropertyChanged;

    protected void OnPropertyChanged([CallerMemberName] string? name = null)
        => PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(name));
}
