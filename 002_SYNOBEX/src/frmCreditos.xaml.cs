/*
 * Credits page whose two buttons hand off to phone tasks: one runs a store search for the
 * publisher's other apps, the other opens the publisher's site in the browser.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Ink;
using System.Windows.Media.Animation;
using Microsoft.Phone.Controls;
using Microsoft.Phone.Tasks;

namespace SYNOBEX
{
    public partial class frmCreditos : PhoneApplicationPage
    {
        public frmCreditos()
        {
            InitializeComponent();
        }

        private void PhoneApplicationPage_Loaded(object sender, RoutedEventArgs e)
        {

        }

        /// <summary>
        /// The search terms are fixed, so what the user sees depends entirely on the store's search
        /// results.
        /// </summary>
        private void btnOthersApp_Click(object sender, RoutedEventArgs e)
        {
            MarketplaceSearchTask market = new MarketplaceSearchTask();
            market.SearchTerms = "DranoTro.com";
            market.Show();
        }

        private void btnLink_Click(object sender, RoutedEventArgs e)
        {
            WebBrowserTask webBrowserTask = new WebBrowserTask();
            webBrowserTask.Uri = new Uri("http://www.dranotro.com");
            webBrowserTask.Show();
        }
    }
}
