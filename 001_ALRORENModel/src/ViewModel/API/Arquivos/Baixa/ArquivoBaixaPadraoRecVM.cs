/*
 * Holds one settlement row of the standard receivables layout as plain properties, with no
 * behaviour or validation. Dates are kept as text, so comparing them needs parsing first.
 * ValorPago is the only decimal.
 */
using System;
using System.Data.SqlTypes;


namespace ALROREN.Model.ViewModel.API.Arquivos.Baixa
{
    public class ArquivoBaixaPadraoRecVM
    {
        //Informações extras
        public Guid Guid { get; set; }
        public int IdCarteira { get; set; }
        public string DataImportacao { get; set; }
        
        //Informações arquivo
        public string CnpjCarteira { get; set; }
        public string NomeCarteira { get; set; }
        public string CpfCnpjCedente { get; set; }
        public string NomeCedente { get; set; }
        public string CpfCnpjSacado { get; set; }
        public string NomeSacado { get; set; }
        public string NumeroDocumento { get; set; }
        public string DataEmissaoTitulo { get; set; }
        public string DataAquisicaoTitulo { get; set; }
        public string DataVencimento { get; set; }
        public string DataPagamento { get; set; }
        /// <summary>
        /// As a decimal this reads 0 until set, so an unset payment and a real zero payment look
        /// the same to callers.
        /// </summary>
        public decimal ValorPago { get; set; }
        public string StatusElegibilidade { get; set; }
        public string MotivosElegibilidade { get; set; }
        //Controle exclusão
        public string DataExclusao { get; set; }
        public string UsuarioExclusao { get; set; }
        public string JustificativaExclusao { get; set; }
        public string StatusExclusao { get; set; }
    }
}
