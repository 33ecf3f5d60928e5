/*
 * A card with a title, a description and an IsSelected flag. Releasing the left mouse button on
 * the card border raises Selected, and changes to IsSelected are routed through
 * OnIsSelectedChanged to UpdateVisualState. Raising Selected does not change IsSelected, so the
 * owner must set it.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace GarriRo.Presentation.Controls;

public partial class SelectionCard : UserControl
{
    /// <summary>
    /// Title and Description default to an empty string, not null.
    /// </summary>
    public static readonly DependencyProperty TitleProperty =
        DependencyProperty.Register(nameof(Title), typeof(string), typeof(SelectionCard), new PropertyMetadata(string.Empty));
    
    public static readonly DependencyProperty DescriptionProperty =
        DependencyProperty.Register(nameof(Description), typeof(string), typeof(SelectionCard), new PropertyMetadata(string.Empty));
    
    public static readonly DependencyProperty IsSelectedProperty =
        DependencyProperty.Register(nameof(IsSelected), typeof(bool), typeof(SelectionCard), 
            new PropertyMetadata(false, OnIsSelectedChanged));

    public static readonly DependencyProperty CommandParameterProperty =
        DependencyProperty.Register(nameof(CommandParameter), typeof(object), typeof(SelectionCard), new PropertyMetadata(null));

    public string Title
    {
        get => (string)GetValue(TitleProperty);
        set => SetValue(TitleProperty, value);
    }

    public string Description
    {
        get => (string)GetValue(DescriptionProperty);
        set => SetValue(DescriptionProperty, value);
    }

    public bool IsSelected
    {
        get => (bool)GetValue(IsSelectedProperty);
        set => SetValue(IsSelectedProperty, value);
    }

    public object CommandParameter
    {
        get => GetValue(CommandParameterProperty);
        set => SetValue(CommandParameterProperty, value);
    }

    /// <summary>
    /// Raised with this card as the sender and a RoutedEventArgs that carries no routed event. It
    /// is a plain CLR event and does not bubble through the element tree.
    /// </summary>
    public event RoutedEventHandler Selected;

    public SelectionCard()
    {
        InitializeComponent();
    }

    /// <summary>
    /// WPF calls this only when the effective value changes, whether it is set in code, by a
    /// binding or by a style.
    /// </summary>
    private static void OnIsSelectedChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
    {
        if (d is SelectionCard card)
        {
            card.UpdateVisualState();
        }
    }

    private void CardBorder_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
    {
        Selected?.Invoke(this, new RoutedEventArgs());
    }

    private void UpdateVisualState()
    {
    }
}
