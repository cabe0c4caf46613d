/*
 * Holds settings that clsXML saves and loads as XML through XmlSerializer.
 */
namespace DAO
{
    public class GPS_XML
    {
        private string email = string.Empty;
        private double velMax = 0.0;
        /// <summary>
        /// Ler returns a new instance with these defaults, including Kmh_Mph true, when no file
        /// exists.
        /// </summary>
        private bool kmh_mph = true;

        public bool Kmh_Mph
        {
            get { return kmh_mph; }
            set { kmh_mph = value; }
        }

        public double VelMax
        {
            get { return velMax; }
            set { velMax = value; }
        }

        public string Email
        {
            get { return email; }
            set { email = value; }
        }
    }
}
