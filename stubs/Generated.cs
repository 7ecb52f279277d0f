// Stand-in for the Windows Phone host: what its build generates from App.xaml and MainPage.xaml.
using System;
using System.Windows;
using System.Windows.Controls;

namespace renrovex
{
    public partial class App
    {
        private bool _contentLoaded;

        public void InitializeComponent()
        {
            if (_contentLoaded) return;
            _contentLoaded = true;
            Application.LoadComponent(this, new Uri("/renrovex;component/App.xaml", UriKind.Relative));
        }
    }

    public partial class MainPage
    {
        internal TextBox txtLu;
        internal TextBlock txtbLu;
        private bool _contentLoaded;

        public void InitializeComponent()
        {
            if (_contentLoaded) return;
            _contentLoaded = true;
            Application.LoadComponent(this, new Uri("/renrovex;component/MainPage.xaml", UriKind.Relative));
            txtLu = (TextBox)FindName("txtLu");
            txtbLu = (TextBlock)FindName("txtbLu");
        }
    }
}
