using System;

namespace ALROREN.Model
{
    /// <summary>
    /// Detail record of a remittance file, tied to its header through IdHeaderRemessa. Column
    /// numbers follow the file layout.
    /// </summary>
    public class ArquivoRemessa : BaseModel
    {
        //Trailler - Coluna 1
        public int IdHeaderRemessa { get; set; }

        //Trailler - Coluna 1
        public int IdRegistro { get; set; }

        //Trailler - Coluna 4
        public string DebitoAutomatico { get; set; }

        //Trailler - Coluna 5
        public int Coobrigacao { get; set; }

        //Trailler - Coluna 6
        public int CaracteristicaEspecial { get; set; }

        /// <summary>
        /// List de Modalidade de Operação:
        ///1 - Corporate Finance
        ///2 - Crédito Consignado
        ///3 - Debêntures Subordinadas
        ///4 - Operações Mistas
        ///7 - Clean FIDC
        ///8 - Recebíveis Comerciais
        ///9 - Recebíveis Imobiliários
        ///11 - Indústria Automobilistica
        ///12 - ECreditTI
        /// </summary>
        //Trailler - Coluna 7
        public int ModalidadeOperacao { get; set; }

        /// <summary>
        /// Text for ModalidadeOperacao, stored separately and not derived from the code list above,
        /// so the two can differ.
        /// </summary>
        public string ModalidadeOperacaoDesc { get; set; }

        //Trailler - Coluna 8
        public int NaturezaOperacao { get; set; }

        //Trailler - Coluna 9
        public int OrigemRecurso { get; set; }

        //Trailler - Coluna 10
        public string ClasseRiscoOperacao { get; set; }

        //Trailler - Coluna 11
        public string Zeros { get; set; }

        //Trailler - Coluna 12
        public string NumeroControleParticipante { get; set; }

        //Trailler - Coluna 13
        public int NumeroBanco { get; set; }

        //Trailler - Coluna 14
        public string Zeros2 { get; set; }

        //Trailler - Coluna 15
        public int IdTituloBanco { get; set; }

        //Trailler - Coluna 16
        public string DigitoNumero { get; set; }

        //Trailler - Coluna 17
        public decimal ValorPago { get; set; }

        //Trailler - Coluna 18
        public int CondicaoEmissaoPapeletaCobrança { get; set; }

        //Trailler - Coluna 19
        public string IdEmitePapelDebitoAutomatico { get; set; }

        //Trailler - Coluna 20
        public DateTime? DataLiquidacao { get; set; }

        //Trailler - Coluna 21
        public string IdOperBanco { get; set; }

        //Trailler - Coluna 22
        public string IndicadorRateioCredito { get; set; }

        //Trailler - Coluna 23
        public int EndAvisoDebitoAutomaticoCC { get; set; }

        //Trailler - Coluna 24
        public string Branco { get; set; }

        //Trailler - Coluna 25
        public int IdOcorrencia { get; set; }

        //Trailler - Coluna 26
        public string NumeroDocumento { get; set; }

        //Trailler - Coluna 27
        public DateTime? DataVencimentoTitulo { get; set; }

        //Trailler - Coluna 28
        public decimal ValorTitulo { get; set; }

        //Trailler - Coluna 29
        public int BancoEncarregadoCobranca { get; set; }

        //Trailler - Coluna 30
        public int AgenciaDepositaria { get; set; }

        //Trailler - Coluna 31
        public int EspecieTitulo { get; set; }

        //Trailler - Coluna 32
        public string Identificacao { get; set; }

        //Trailler - Coluna 33
        public DateTime? DataEmissaoTitulo { get; set; }

        //Trailler - Coluna 34
        public int PrimeiraInstrucao { get; set; }

        //Trailler - Coluna 35
        public int SegundaInstrucao { get; set; }

        //Trailler - Coluna 36
        public string TipoPessoaCedente { get; set; }

        //Trailler - Coluna 37
        public string Zeros3 { get; set; }

        //Trailler - Coluna 38
        public string NumeroTermoCessao { get; set; }

        //Trailler - Coluna 39
        public decimal ValorPresenteParcela { get; set; }

        //Trailler - Coluna 40
        public decimal ValorAbatimento { get; set; }

        //Trailler - Coluna 41
        public int IdTipoInscricaoSacado { get; set; }

        //Trailler - Coluna 42
        public string NumeroInscricaoSacado { get; set; }

        //Trailler - Coluna 43
        public string NomeSacado { get; set; }

        //Trailler - Coluna 44
        public string EnderecoCompleto { get; set; }

        //Trailler - Coluna 45
        public string NumeroNotaFiscalDuplicata { get; set; }

        //Trailler - Coluna 46
        public string NumeroSerieNotaFiscalDuplicata { get; set; }

        //Trailler - Coluna 47
        public string CEP { get; set; }

        //Trailler - Coluna 48
        public string Cedente { get; set; }

        //Trailler - Coluna 49
        public string ChaveNota { get; set; }

        //Trailler - Coluna 50
        public int NumeroSequencialRegistro { get; set; }

        //Trailler - Coluna 51
        public string CpfCnpjCedente { get; set; }

        //Trailler - Coluna 52
        public string CpfCnpjSacado { get; set; }

        /// <summary>
        /// Outcome flag for the record, not a layout column.
        /// </summary>
        public bool Aceito { get; set; }
    }
}
