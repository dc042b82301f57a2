using System;
using System.Windows;

namespace MELSALIX.Themes
{
    /// <summary>
    /// Merges a theme's resource dictionary, Themes/&lt;name&gt;.xaml of the given assembly, into the
    /// application resources.
    /// </summary>
    public class ThemeManager
    {
        private readonly string assembly_name;

        public ThemeManager(string _assembly_name)
        {
            assembly_name = _assembly_name;
        }

        public void SetTheme(string name)
        {
            var uri = new Uri(string.Format("pack://application:,,,/{0};component/Themes/{1}.xaml", assembly_name, name), UriKind.Absolute);
            var dictionary = new ResourceDictionary { Source = uri };
            Application.Current.Resources.MergedDictionaries.Clear();
            Application.Current.Resources.MergedDictionaries.Add(dictionary);
        }
    }
}
