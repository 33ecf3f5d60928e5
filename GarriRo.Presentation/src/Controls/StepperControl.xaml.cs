/*
 * Shows wizard steps as clickable rows, one per string in Steps, numbered from 1. The row whose
 * number equals CurrentStep is highlighted. Any change to Steps or CurrentStep makes RefreshSteps
 * rebuild every row from scratch. A click reports the row's number through StepClicked.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using GarriRo.Presentation.Services;

namespace GarriRo.Presentation.Controls;

/// <summary>
/// StepperControl - Per visualizzare step progressivi in wizard
/// </summary>
public partial class StepperControl : UserControl
{
    public static readonly DependencyProperty StepsProperty =
        DependencyProperty.Register(nameof(Steps),
            typeof(IEnumerable<string>),
            typeof(StepperControl),
            new PropertyMetadata(null, OnStepsChanged));

    /// <summary>
    /// One-based, with a default of 1. A value of 0, or one beyond the number of steps, highlights
    /// no row.
    /// </summary>
    public static readonly DependencyProperty CurrentStepProperty =
        DependencyProperty.Register(nameof(CurrentStep),
            typeof(int),
            typeof(StepperControl),
            new PropertyMetadata(1, OnCurrentStepChanged));

    /// <summary>
    /// Only reports the clicked number and leaves CurrentStep unchanged. A subscriber must set
    /// CurrentStep to move the highlight.
    /// </summary>
    public event Action<int>? StepClicked;

    public IEnumerable<string>? Steps
    {
        get => (IEnumerable<string>?)GetValue(StepsProperty);
        set => SetValue(StepsProperty, value);
    }

    public int CurrentStep
    {
        get => (int)GetValue(CurrentStepProperty);
        set => SetValue(CurrentStepProperty, value);
    }

    public StepperControl()
    {
        InitializeComponent();
        // Steps is still null here, so this call only clears the container. Rows appear once Steps
        // is set.
        RefreshSteps();
    }

    private static void OnStepsChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
    {
        if (d is StepperControl stepper)
            stepper.RefreshSteps();
    }

    private static void OnCurrentStepChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
    {
        if (d is StepperControl stepper)
            stepper.RefreshSteps();
    }

    private void RefreshSteps()
    {
        // Old rows and their click handlers are discarded before the new rows are built.
        StepContainer.Children.Clear();

        if (Steps == null) return;

        int stepNumber = 1;
        // The sequence is enumerated once per refresh, and its order sets the numbering. With
        // Steps ["A","B","C"] and CurrentStep 2, "B" gets the highlighted background, the
        // button-colored circle and the white semibold label.
        foreach (var step in Steps)
        {
            // Tag holds the one-based step number that Step_MouseLeftButtonDown reads back. The
            // current row's background is a fixed RGB color, while the other colors come from
            // ThemeBrushes.
            var border = new Border
            {
                CornerRadius = new CornerRadius(10),
                BorderThickness = new Thickness(0),
                Margin = new Thickness(0, 0, 0, 12),
                Padding = new Thickness(8, 10, 8, 10),
                Background = stepNumber == CurrentStep 
                    ? new SolidColorBrush(Color.FromRgb(46, 125, 50))
                    : ThemeBrushes.Background,
                Cursor = Cursors.Hand,
                Tag = stepNumber
            };

            border.MouseLeftButtonDown += Step_MouseLeftButtonDown;

            var stackPanel = new StackPanel { Orientation = Orientation.Horizontal };
            
            // Step number circle
            var circleBorder = new Border
            {
                Width = 28,
                Height = 28,
                CornerRadius = new CornerRadius(14),
                Background = stepNumber == CurrentStep
                    ? ThemeBrushes.ButtonBackground
                    : ThemeBrushes.SurfaceHover,
                Child = new TextBlock
                {
                    Text = stepNumber.ToString(),
                    HorizontalAlignment = HorizontalAlignment.Center,
                    VerticalAlignment = VerticalAlignment.Center,
                    Foreground = stepNumber == CurrentStep 
                        ? ThemeBrushes.ButtonForeground
                        : ThemeBrushes.SecondaryText,
                    FontWeight = FontWeights.Bold
                }
            };
            stackPanel.Children.Add(circleBorder);

            // Step label
            var label = new TextBlock
            {
                Text = step,
                Margin = new Thickness(12, 0, 0, 0),
                VerticalAlignment = VerticalAlignment.Center,
                Foreground = stepNumber == CurrentStep 
                    ? Brushes.White 
                    : ThemeBrushes.SecondaryText,
                FontWeight = stepNumber == CurrentStep 
                    ? FontWeights.SemiBold 
                    : FontWeights.Normal,
                FontSize = 12
            };
            stackPanel.Children.Add(label);

            border.Child = stackPanel;
            StepContainer.Children.Add(border);

            // Incremented after each row, so each number matches its position counting from 1.
            stepNumber++;
        }
    }

    private void Step_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
    {
        // Rows whose Tag is not an int are ignored.
        if (sender is Border border && border.Tag is int step)
        {
            StepClicked?.Invoke(step);
        }
    }
}
