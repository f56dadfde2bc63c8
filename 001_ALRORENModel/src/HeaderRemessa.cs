using System;

namespace ALROREN.Model
{
    /// <summary>
    /// Header record of a remittance file. The fields follow the header columns in order.
    /// </summary>
    public class HeaderRemessa : BaseModel
    {
        //Header - Coluna 1
        public int IdRegistro { get; set; }

        /// <summary>
        /// Links the header to its portfolio and is not part of the file layout.
        /// </summary>
        public int IdCarteira { get; set; }

        //Header - Coluna 2
        public int IdArquivoRemessa { get; set; }

        //Header - Coluna 3
        public string LiteralRemessa { get; set; }

        //Header - Coluna 4
        public int CodigoServico { get; set; }

        //Header - Coluna 5
        public string LiteralServico { get; set; }

        //Header - Coluna 6
        public int CodigoOriginador { get; set; }

        //Header - Coluna 7
        public string NomeOriginador { get; set; }

        //Header - Coluna 8
        public int NumeroBanco { get; set; }

        //Header - Coluna 9
        public string NomeBanco { get; set; }

        //Header - Coluna 10
        public DateTime DataGravacaoArquivo { get; set; }

        //Header - Coluna 11
        public string IdSistema { get; set; }

        //Header - Coluna 12
        public int NumeroSequencialArquivo { get; set; }

        //Header - Coluna 13 - Registro de Header é sempre 1
        public int NumeroSequencialRegistro { get; set; }

        /// <summary>
        /// Extra field kept alongside the layout columns and not numbered among them.
        /// </summary>
        public string CpfCnpjOriginador { get; set; }
    }
}
