/*
 * Holds five double values, Altitude, Latitude, Longitude, Velocidade and Sentido, each starting
 * at 0.0 and exposed through a public read-write property.
 */
namespace DAO
{
    public class GPS
    {
        private double altitude = 0.0;
        private double latitude = 0.0;
        private double longitude = 0.0;
        private double velocidade = 0.0;
        private double sentido = 0.0;


        /// <summary>
        /// Every setter stores the value as given, with no range check, so negative, NaN or
        /// infinite values pass through unchanged.
        /// </summary>
        public double Altitude
        {
            get { return altitude; }
            set { altitude = value; }
        }

        public double Latitude
        {
            get { return latitude; }
            set { latitude = value; }
        }

        public double Longitude
        {
            get { return longitude; }
            set { longitude = value; }
        }

        public double Velocidade
        {
            get { return velocidade; }
            set { velocidade = value; }
        }

        public double Sentido
        {
            get { return sentido; }
            set { sentido = value; }
        }

    }
}
