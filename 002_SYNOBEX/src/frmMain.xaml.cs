/*
 * Main page that runs the location watcher, shows each fix and keeps the recorded top speed.
 * InicializaGPS checks for location consent or asks for it, then starts a high-accuracy watcher
 * from a separate thread. Each position event copies the fix into the shared App.gps object,
 * refreshes the readouts and the direction arrow, and updates the speed and the stored maximum.
 * While map tracking is on, it also redraws the map page, which it reaches through the static
 * frmMap field. The e-mail builder is static so the settings page can reuse it for its preview.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Ink;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Media.Animation;
using Microsoft.Phone.Controls;

using System.Device.Location;
using Microsoft.Phone.Tasks;
using System.Text;
using DAO;
using System.Threading;

namespace SYNOBEX
{
    public partial class frmMain : PhoneApplicationPage
    {
        /// <summary>
        /// Created only when location use is accepted; it stays null otherwise.
        /// </summary>
        GeoCoordinateWatcher watcher;
        SolidColorBrush corAtivo = new SolidColorBrush(Color.FromArgb(255, 255, 0, 0));
        SolidColorBrush corInativo = new SolidColorBrush(Color.FromArgb(255, 75, 75, 75));
        /// <summary>
        /// Receives the stored maximum speed, parsed as km/h.
        /// </summary>
        double dtry = 0;

        /// <summary>
        /// Factor from the watcher's metres per second to the unit on screen, chosen in
        /// AtualizaVelocidade.
        /// </summary>
        double dFatorKM = 1;

        /// <summary>
        /// Set by the map button and cleared when the map page loses focus. It gates both the push
        /// from here and the drawing inside frmMapa.MapChanged.
        /// </summary>
        public static bool trackingOn = false;

        /// <summary>
        /// Assigned by frmMapa's constructor.
        /// </summary>
        public static frmMapa frmMap;
        
        public frmMain()
        {
            InitializeComponent();

            try
            {
                // Any exception thrown during setup ends in this single generic message box.
                InicializaGPS();
            }
            catch
            {
                MessageBox.Show("Erro in Initialization.");
            }
        }

        public void InicializaGPS()
        {
            bool bUsingLocationService = false;

            MessageBoxResult result = MessageBoxResult.Cancel;

            // A null or true stored flag counts as consent; only a stored false brings up the
            // prompt.
            if ((App.Settings["LOCATION"] == null) || ((bool)App.Settings["LOCATION"] == true))
                bUsingLocationService = true;

            // result stays Cancel when no prompt is shown, so the next test then rests on the flag
            // alone.
            if (!bUsingLocationService) result = MessageBox.Show("Application uses Location Services, accept?" + "\n" + "Can be disabled on: Settings => Location Services", "Location Services", MessageBoxButton.OKCancel);

            if (bUsingLocationService || (result == MessageBoxResult.OK) )
            {

                // Calling the unit handler applies the highlight and rewrites the same unit to the
                // settings.
                if ((string)App.Settings["KMH_MPH"] == "KMH")
                    txtKilometros_MouseEnter(null, null);
                else
                    txtMilhas_MouseEnter(null, null);

                // Sets the pivot at the image centre so the arrow turns in place.
                img_Rotate.CenterX = imgSentido.Width / 2;
                img_Rotate.CenterY = imgSentido.Height / 2;

                watcher = new GeoCoordinateWatcher(GeoPositionAccuracy.High);
                // Position events are raised only after the reported location has moved at least
                // 10 metres.
                watcher.MovementThreshold = 10; // move 10 mts
                watcher.StatusChanged += new EventHandler<GeoPositionStatusChangedEventArgs>(watcher_statusChanged);
                watcher.PositionChanged += new EventHandler<GeoPositionChangedEventArgs<GeoCoordinate>>(watcher_PositionChanged);
                txtStatus.Text = "Starting Location...";
                // TryStart with true waits up to 60 seconds for a first fix; running it on another
                // thread keeps that wait off the UI thread.
                new Thread(startLocServInBackground).Start();
                // An accepted prompt is stored, so later launches skip the question.
                App.Settings["LOCATION"] = true;

            }
            else
                App.Settings["LOCATION"] = false;

        }

        private void startLocServInBackground()
        {
            watcher.TryStart(true, TimeSpan.FromSeconds(60));
        }

        private void watcher_statusChanged(object sender, GeoPositionStatusChangedEventArgs e)
        {
            switch (e.Status)
            {
                case GeoPositionStatus.Disabled:
                    // Disabled with Denied permission means location was switched off; any other
                    // permission in this state is reported as missing hardware.
                    if (watcher.Permission == GeoPositionPermission.Denied)
                    {

                        txtStatus.Text = "Location Off.";

                    }
                    else
                        txtStatus.Text = "Device does not have this feature.";
                    break;
                case GeoPositionStatus.Initializing:
                    txtStatus.Text = "Initializing...";
                    break;
                case GeoPositionStatus.NoData:
                    txtStatus.Text = "Location not Available.";
                    break;
                case GeoPositionStatus.Ready:
                    txtStatus.Text = "Ready!";
                    break;
            }
        }

        private void watcher_PositionChanged(object sender, GeoPositionChangedEventArgs<GeoCoordinate> e)
        {

            // The fix is copied into the shared App.gps so the e-mail body, the settings preview
            // and the map page all read the latest values.
            App.gps.Latitude = e.Position.Location.Latitude;
            App.gps.Longitude = e.Position.Location.Longitude;
            App.gps.Velocidade = e.Position.Location.Speed;
            App.gps.Sentido = e.Position.Location.Course;
            App.gps.Altitude = e.Position.Location.Altitude;

            txtLatitude.Text = App.gps.Latitude.ToString("0.000");
            txtLongitude.Text = App.gps.Longitude.ToString("0.000");
            // The 'm' in the format is printed literally: 123.45 shows as "123.5m".
            txtAltitude.Text = App.gps.Altitude.ToString("0.0m");

            AtualizaVelocidade();

            // Course is NaN when no heading is available; the arrow and text then keep their last
            // values.
            if (!double.IsNaN(App.gps.Sentido))
            {
                // Turns the arrow against the heading: a course of 90 gives an angle of 270.
                img_Rotate.Angle = 360 - App.gps.Sentido;
                txtSentido.Text = App.gps.Sentido.ToString("0.0º");
            }

            if (trackingOn && frmMap != null)
            {
                frmMap.MapChanged();
            }

        }

        /// <summary>
        /// Converts the watcher's m/s to the chosen unit: 10 m/s shows 36 in KMH and 22 in MPH. A
        /// NaN speed shows 0 and leaves the maximum untouched.
        /// </summary>
        private void AtualizaVelocidade()
        {
            if (!double.IsNaN(App.gps.Velocidade))
            {
                if ((string)App.Settings["KMH_MPH"] == "KMH")
                    dFatorKM = 3.6;
                else if ((string)App.Settings["KMH_MPH"] == "MPH")
                    dFatorKM = 2.2369362920544;

                txtVelocimetro.Text = (App.gps.Velocidade * dFatorKM).ToString("0");

                // VEL_MAX fica sempre em km/h, qualquer que seja a unidade mostrada
                if (double.TryParse(App.Settings["VEL_MAX"].ToString(), out dtry))
                {
                    // The comparison is always made in km/h. With "50" stored and a speed of 15
                    // m/s, 54 > 50, so "54" is stored and saved at once, and the box shows 54 in
                    // KMH or 34 in MPH.
                    if (App.gps.Velocidade * 3.6 > dtry)
                    {
                        App.Settings["VEL_MAX"] = (App.gps.Velocidade * 3.6).ToString("0");
                        App.Settings.Save();
                        txtVelMax.Text = (App.gps.Velocidade * dFatorKM).ToString("0");
                    }
                }

            }
            else
                txtVelocimetro.Text = "0";
        }

        private void startStop_Click(object sender, RoutedEventArgs e)
        {

        }

        private void btnSendMail_Click(object sender, System.EventArgs e)
        {
            // validaEmail shows its own message on failure, so nothing else is needed here.
            if (frmConfig.validaEmail((string)App.Settings["EMAIL"]))
            {

                EmailComposeTask email = new EmailComposeTask();
                email.To = (string)App.Settings["EMAIL"];
                email.Subject = "Data Location GPS - WP7";
                email.Body = aux_MontaMsgEmail();

                email.Show();
            }
        }

        private void btnMapa_Click(object sender, System.EventArgs e)
        {
            NavigationService.Navigate(new Uri("/frmMapa.xaml", UriKind.Relative));
            // Navigate returns before the map page is built, so the flag is already true when that
            // page's Loaded handler draws the first pin.
            trackingOn = true;
        }

        private void btnConfig_Click(object sender, System.EventArgs e)
        {
            NavigationService.Navigate(new Uri("/frmConfig.xaml", UriKind.Relative));
        }

        private void btnCreditos_Click(object sender, System.EventArgs e)
        {
            NavigationService.Navigate(new Uri("/frmCreditos.xaml", UriKind.Relative));
        }

        public static string aux_MontaMsgEmail()
        {

            // The two coordinates are joined by a marker token instead of a comma, because in
            // cultures that use a comma as decimal separator the formatted numbers contain commas
            // themselves. Below, every comma is first turned into a dot and then the token into
            // the one separating comma, so "-23,5<token>-46,6" becomes "-23.5,-46.6".
            string strGoogleHyperLink = string.Format("http://maps.google.com/maps/api/staticmap?center={0}DRANOTRO{1}&zoom=19&size=480x800&markers=color:red|color:red|label:x|{0}DRANOTRO{1}&maptype=hybrid&sensor=false", App.gps.Latitude, App.gps.Longitude);

            var strMsg = new StringBuilder();

            strMsg.AppendLine("Data Location GPS:");

            strMsg.AppendLine("");
            // trataDouble turns NaN into 0 so missing values print as 0. Velocity is printed in
            // raw m/s, not in the unit shown on screen.
            strMsg.AppendLine("Latitude: " + trataDouble(App.gps.Latitude).ToString("0.0000000000"));
            strMsg.AppendLine("Longitude: " + trataDouble(App.gps.Longitude).ToString("0.0000000000"));
            strMsg.AppendLine("Velocity: " + trataDouble(App.gps.Velocidade).ToString("0"));
            strMsg.AppendLine("Altitude: " + trataDouble(App.gps.Altitude).ToString("0 m"));
            strMsg.AppendLine("Direction: " + trataDouble(App.gps.Sentido).ToString("0º"));
            strMsg.AppendLine("");
            strMsg.AppendLine("Map:");
            strMsg.AppendLine(strGoogleHyperLink.Replace(",", ".").Replace("DRANOTRO", ","));

            return strMsg.ToString();
        }

        private static double trataDouble(double Numero)
        {
            double xReturn = 0;
            if (!double.IsNaN(Numero))
                xReturn = Numero;
            return xReturn;
        }

        /// <summary>
        /// Selecting miles highlights this label in bold red, greys out the other, stores the unit
        /// and redisplays the speed at once.
        /// </summary>
        private void txtMilhas_MouseEnter(object sender, MouseEventArgs e)
        {
            txtKilometros.Foreground = corInativo;
            txtKilometros.FontWeight = FontWeights.Normal;

            txtMilhas.Foreground = corAtivo;
            txtMilhas.FontWeight = FontWeights.ExtraBold;

            App.Settings["KMH_MPH"] = "MPH";

            AtualizaVelocidade();

        }

        private void txtKilometros_MouseEnter(object sender, MouseEventArgs e)
        {
            txtKilometros.Foreground = corAtivo;
            txtKilometros.FontWeight = FontWeights.ExtraBold;

            txtMilhas.Foreground = corInativo;
            txtMilhas.FontWeight = FontWeights.Normal;

            App.Settings["KMH_MPH"] = "KMH";
            AtualizaVelocidade();
        }
    }
}
