using System.IO;
using System.IO.IsolatedStorage;
using Xunit;

namespace DAO.Tests
{
    /// <summary>
    /// Testes de clsXML: gravar, ler e deletar o arquivo de configurações no isolated storage.
    /// Cada teste usa o seu próprio arquivo e o deleta ao final.
    /// </summary>
    public class clsXMLTests
    {
        [Fact]
        public void Salvar_Ler_DevolveOsValoresGravados()
        {
            const string arquivo = "teste_salvar_ler.xml";
            clsXML xml = new clsXML(arquivo);
            try
            {
                xml.Salvar(new GPS_XML { Email = "motorista@exemplo.com.br", VelMax = 120.5, Kmh_Mph = false });

                GPS_XML lido = xml.Ler();
                Assert.Equal("motorista@exemplo.com.br", lido.Email);
                Assert.Equal(120.5, lido.VelMax);
                Assert.False(lido.Kmh_Mph);

                // Gravar de novo sobre o mesmo arquivo com um e-mail mais curto: o arquivo é cortado antes.
                xml.Salvar(new GPS_XML { Email = "a@b.co", VelMax = 80, Kmh_Mph = true });

                lido = xml.Ler();
                Assert.Equal("a@b.co", lido.Email);
                Assert.Equal(80, lido.VelMax);
                Assert.True(lido.Kmh_Mph);
            }
            finally
            {
                xml.Deletar(arquivo);
            }
        }

        [Fact]
        public void Deletar_DepoisLer_DevolveOsPadroes()
        {
            const string arquivo = "teste_deletar.xml";
            clsXML xml = new clsXML(arquivo);
            xml.Salvar(new GPS_XML { Email = "motorista@exemplo.com.br", VelMax = 95, Kmh_Mph = false });

            xml.Deletar(arquivo);

            GPS_XML lido = xml.Ler();
            Assert.Equal(string.Empty, lido.Email);
            Assert.Equal(0.0, lido.VelMax);
            Assert.True(lido.Kmh_Mph);

            // Deletar um arquivo que não existe não faz nada.
            xml.Deletar(arquivo);
        }

        [Fact]
        public void Ler_ArquivoSemXmlValido_LancaException()
        {
            const string arquivo = "teste_invalido.xml";
            clsXML xml = new clsXML(arquivo);
            try
            {
                using (IsolatedStorageFile store = IsolatedStorageFile.GetUserStoreForApplication())
                using (StreamWriter writer = new StreamWriter(store.OpenFile(arquivo, FileMode.Create)))
                {
                    writer.Write("isto não é XML");
                }

                Assert.Throws<System.Exception>(() => xml.Ler());
            }
            finally
            {
                xml.Deletar(arquivo);
            }
        }
    }
}
