/*
 * Keeps the page's input text across navigation and suspension, and fills txtbLu with the result
 * of Search.Instance.GetAddressPostcode for that text, both on each text change and on each search
 * click.
 */
using System.Windows;
using System.Windows.Controls;
using Microsoft.Phone.Controls;
using System.Windows.Navigation;
namespace renrovex
{
    public partial class MainPage : PhoneApplicationPage
    {
        /// <summary>
        /// Key for the text in this page's State dictionary.
        /// </summary>
        const string PageState = "PageState1";
        // 构造函数
        public MainPage()
        {
            InitializeComponent();
        }
        protected override void OnNavigatedFrom(NavigationEventArgs e)
        {
            // Runs on every navigation away, including suspension, so Deactivated always stores
            // the latest text, and the page's State keeps it for OnNavigatedTo.
            App.TransientData = txtLu.Text;
            State[PageState] = txtLu.Text;
            base.OnNavigatedFrom(e);
        }

        protected override void OnNavigatedTo(NavigationEventArgs e)
        {
            if (State.ContainsKey(PageState))
            {
                // The key is checked first so a fresh page keeps its default text.
                txtLu.Text = State[PageState] as string;
            }
            base.OnNavigatedTo(e);
        }

        private void txtLu_TextChanged(object sender, TextChangedEventArgs e)
        {
            QueryPostCode();
        }

        private void btnsearch_Click(object sender, RoutedEventArgs e)
        {
            QueryPostCode();
        }

        private void QueryPostCode()
        {
            // Runs on every keystroke, so each change repeats the lookup.
            txtbLu.Text = Search.Instance.GetAddressPostcode(txtLu.Text);
        }
    }
}
