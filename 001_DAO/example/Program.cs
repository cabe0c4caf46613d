using System;
using System.Globalization;

namespace DAO.Example
{
    /// <summary>
    /// Exemplo de uso de clsXML: grava as configurações, lê de volta, deleta o arquivo e lê os padrões.
    /// Uso: FILE EMAIL VELMAX KMH|MPH
    /// </summary>
    public static class Program
    {
        public static int Main(string[] args)
        {
            if (args.Length != 4)
            {
                Console.Error.WriteLine("Uso: FILE EMAIL VELMAX KMH|MPH");
                return 1;
            }

            clsXML xml = new clsXML(args[0]);
            xml.Salvar(new GPS_XML
            {
                Email = args[1],
                VelMax = double.Parse(args[2], CultureInfo.InvariantCulture),
                Kmh_Mph = args[3].Equals("KMH", StringComparison.OrdinalIgnoreCase)
            });
            Imprime("Gravado", xml.Ler());

            xml.Deletar(args[0]);
            Imprime("Depois de deletar", xml.Ler());
            return 0;
        }

        /// <summary>
        /// Imprime as configurações lidas
        /// </summary>
        private static void Imprime(string titulo, GPS_XML gpsxml)
        {
            Console.WriteLine("{0}: Email={1} VelMax={2} Unidade={3}", titulo, gpsxml.Email,
                gpsxml.VelMax.ToString(CultureInfo.InvariantCulture), gpsxml.Kmh_Mph ? "KMH" : "MPH");
        }
    }
}
