// Small stand-in for the MaterialDesignThemes PackIcon, covering only what OnboardingWindow uses,
// drawing Material.Icons geometry.
using System.Windows.Markup;

// Lets XAML reach PackIcon through the MaterialDesignThemes namespace URI that OnboardingWindow.xaml
// declares (xmlns:materialDesign="http://materialdesigninxaml.net/winfx/xaml/themes").
[assembly: XmlnsDefinition("http://materialdesigninxaml.net/winfx/xaml/themes", "MaterialDesignThemes.Wpf")]
