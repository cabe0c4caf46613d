/*
 * Map page that shows the latest fix as one labelled pin in aerial view. Its constructor stores
 * the page in frmMain.frmMap, through which the main page's position handler calls MapChanged
 * while frmMain.trackingOn is set; loading the page also draws once. Losing focus clears the flag
 * and stops further redraws.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Ink;
using System.Windows.Media;
using System.Windows.Media.Animation;
using System.Device.Location;
using Microsoft.Phone.Controls;
using Microsoft.Phone.Controls.Maps;
using Microsoft.Phone.Controls.Maps.Core;

namespace SYNOBEX
{
    public partial class frmMapa : PhoneApplicationPage
    {

        string bingKey = "YOUR_BING_MAPS_KEY";

        public frmMapa()
        {
            InitializeComponent();
            frmMain.frmMap = this;
        }

        private void PhoneApplicationPage_Loaded(object sender, RoutedEventArgs e)
        {
            // The credentials are set at load, before the first draw.
            map1.CredentialsProvider = new ApplicationIdCredentialsProvider(bingKey);

            map1.ZoomLevel = 17;
            map1.Mode = new AerialMode();

            // Queued rather than called, so the first pin is drawn after the load handler has
            // finished.
            Dispatcher.BeginInvoke(MapChanged);

        }

        public void MapChanged()
        {
            if (frmMain.trackingOn)
            {
                // A new pin is built on every call and all map children are cleared before it is
                // added, so exactly one pin remains. The map centre and the pin both come from the
                // same App.gps values.
                Pushpin _pushpin = new Pushpin();
                _pushpin.Content = new TextBox
                {
                    Text = string.Format("You is here:{0}{1},{2}", System.Environment.NewLine, App.gps.Latitude, App.gps.Longitude),
                    FontSize = 10,
                    Background = new SolidColorBrush(Colors.Red),
                    BorderBrush = new SolidColorBrush(Colors.Red),
                    Foreground = new SolidColorBrush(Colors.White),
                    Width = 150,
                    Height = 70
                };

                map1.Center = new GeoCoordinate(App.gps.Latitude, App.gps.Longitude);
                _pushpin.Location = new GeoCoordinate(App.gps.Latitude, App.gps.Longitude);

                //Adding my pushpin into the map
                map1.Children.Clear();
                map1.Children.Add(_pushpin);
            }
        }


       

        /// <summary>
        /// Clearing the flag stops the main page from pushing further redraws to this page.
        /// </summary>
        private void PhoneApplicationPage_LostFocus(object sender, RoutedEventArgs e)
        {
            frmMain.trackingOn = false;
        }

    }
}
