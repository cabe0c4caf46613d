using System.IO;
using System.IO.IsolatedStorage;
using System.Xml;
using System.Xml.Serialization;

namespace DAO
{
    /// <summary>
    /// Reads, writes and deletes one GPS_XML settings file in the application's isolated storage.
    /// </summary>
    public class clsXML
    {
        //Variável de caminho completo do arquivo XML a ser lido
        private string path = null;

        /// <summary>
        /// Método Construtor que recebe o caminho completo do arquivo
        /// </summary>
        /// <param name="PathFull">caminho completo</param>
        public clsXML(string PathFull)
        {
            path = PathFull;
        }


        /// <summary>
        /// Método que obtém o arquivo .XML e realiza a leitura para obter os dados
        /// de GPS_XML
        /// </summary>
        /// <returns>GPS_XML</returns>
        public GPS_XML Ler()
        {
            try
            {
                //Inicializa uma Object GPS_XML
                GPS_XML gpsxml;

                //Obtém o storage
                using (var store = IsolatedStorageFile.GetUserStoreForApplication())
                {
                    if (store.FileExists(path))
                    {
                        //Efetua a leitura do arquivo "store"
                        using (IsolatedStorageFileStream gpsfile = store.OpenFile(path, FileMode.Open))
                        {
                            //Cria uma instancia de serialização de acordo com GPS_XML
                            XmlSerializer xmlFormat = new XmlSerializer(typeof(GPS_XML));
                            //Deserializa o arquivo "gpsfile" de acordo com GPS_XML
                            gpsxml = (GPS_XML)xmlFormat.Deserialize(gpsfile);
                        }
                    }
                    else
                    {
                        // With no file yet, callers get defaults (empty e-mail, VelMax 0.0,
                        // Kmh_Mph true) instead of null or an error.
                        gpsxml = new GPS_XML();
                    }
                }

                //retorna o objeto
                return gpsxml;
            }
            catch (System.Exception ex)
            {
                // Rethrowing with only the message drops the original exception type, inner
                // exception and stack trace.
                throw new System.Exception(ex.Message);
            }
        }

        /// <summary>
        /// Método que realiza a gravação de um obejeto em XML
        /// </summary>
        /// <param name="gpsxml">objeto a ser gravado</param>
        public void Salvar(GPS_XML gpsxml)
        {
            try
            {
                //Seta algumas propriedades para geração de um arquivo XML
                XmlWriterSettings settings = new XmlWriterSettings();
                settings.Indent = true;

                //cria um store (memória do telefone)
                using (IsolatedStorageFile store = IsolatedStorageFile.GetUserStoreForApplication())
                {
                    //Inicia a gravação em XML de acordo com o objeto GPS_XML
                    IsolatedStorageFileStream file = (store.FileExists(path) ? store.OpenFile(path, FileMode.Open) :
                                                             store.OpenFile(path, FileMode.Create));
                    // An existing file is opened without truncation, so it is cut to zero here; a
                    // shorter XML would otherwise leave old bytes after the root element.
                    file.SetLength(0);

                    //Cria uma instancia de serialização de acordo com GPS_XML
                    XmlSerializer xmlSerializer = new XmlSerializer(typeof(GPS_XML));
                    //grava o arquivo XML com os dados deste objeto
                    using (XmlWriter writer = XmlWriter.Create(file, settings))
                    {
                        // Serializes the public read/write properties of GPS_XML, so any setting
                        // to persist needs both a getter and a setter.
                        xmlSerializer.Serialize(writer, gpsxml);
                    }
                    // The stream is disposed only when serialization succeeds; if Serialize
                    // throws, the file handle stays open until collected.
                    file.Dispose();
                }
            }
            catch (System.Exception ex)
            {
                throw new System.Exception(ex.Message);
            }
        }

        /// <summary>
        /// Deleta um arquivo em .XML de acordo com o caminho informado
        /// </summary>
        public void Deletar(string Path)
        {
            try
            {
                using (IsolatedStorageFile store = IsolatedStorageFile.GetUserStoreForApplication())
                {
                    // Deleting a missing file is a no-op rather than an error.
                    if (store.FileExists(Path))
                        store.DeleteFile(Path);
                }

            }
            catch (System.Exception ex)
            {
                throw new System.Exception(ex.Message);
            }
        }

    }
}
