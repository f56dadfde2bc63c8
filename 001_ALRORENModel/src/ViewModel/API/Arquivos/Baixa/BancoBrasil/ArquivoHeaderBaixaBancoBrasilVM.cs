namespace ALROREN.Model.ViewModel.API.Arquivos.Baixa.BancoBrasil
{
    
    /// <summary>
    /// Header record of the bank's collection return file, mapped field by field by position. The
    /// positions are 1-based and inclusive, so a field's size is end minus start plus one; for
    /// example 0109 to 0394 gives 286.
    /// </summary>
    public class ArquivoHeaderBaixaBancoBrasilVM
    {
        /// <summary>
        /// Not part of the fixed-width record. It identifies this header instance inside the
        /// program.
        /// </summary>
        public System.Guid Guid { get; set; }
        /// <summary>
        /// Not read from the file layout. It ties the return file to a portfolio.
        /// </summary>
        public int IdCarteira { get; set; }
        /// <summary>
        /// Posição: 0001 a 0001 - Tamanho: 1
        /// 0 – HEADER DO ARQUIVO
        /// </summary>
        public int IdRegistro { get; set; }
        
        /// <summary>
        /// Posição: 0002 a 0002 - Tamanho: 1
        /// 2 – RETORNO
        /// </summary>
        public string TipoOperacao { get; set; }
        
        /// <summary>
        /// Posição: 0003 a 0003 - Tamanho: 1
        /// REMESSA 01 TÍTULOS
        /// 03 – COBRANÇA CONTA VINCULADA
        /// 05 – COBRANÇA VENDOR
        /// 06 – COBRANÇA CREDSHOP
        /// </summary>
        public string IdTipoOperacao { get; set; }
        
        /// <summary>
        /// Posição: 0004 a 0005 - Tamanho: 2
        /// 01 – COBRANÇA
        /// </summary>
        public string TipoServico { get; set; }
        
        /// <summary>
        /// Posição: 0012 a 0019 - Tamanho: 8
        /// RETORNO
        /// </summary>
        public string IdExtenso { get; set; }
        
        /// <summary>
        /// Posição: 0020 a 0025 - Tamanho: 6
        /// BRANCOS
        /// </summary>
        public string Branco { get; set; }
        
        /// <summary>
        /// Posição: 0026 a 0029 - Tamanho: 4
        /// PREFIXO DA AGÊNCIA
        /// </summary>
        public string PrefixoAgencia { get; set; }
        
        /// <summary>
        /// Posição: 0030 a 0030 - Tamanho: 1
        /// DÍGITO VERIFICADOR DO PREFIXO DA AG.
        /// </summary>
        public string DigitoVerificadorPrefixoAgencia { get; set; }
        
        /// <summary>
        /// Posição: 0031 a 0038 - Tamanho: 8
        /// NÚMERO DA CONTA
        /// </summary>
        public string NumeroContaCorrente { get; set; }
        
        /// <summary>
        /// Posição: 0039 a 0039 - Tamanho: 1
        /// DÍGITO VERIFICADOR CONTA CORRENTE
        /// </summary>
        public string DigitoVerificadorContaCorrente { get; set; }
        
        /// <summary>
        /// Posição: 0040 a 0045 - Tamanho: 6
        /// ZEROS
        /// </summary>
        public string Zeros { get; set; }
        
        /// <summary>
        /// Posição: 0046 a 0075 - Tamanho: 30
        /// NOME DA EMPRESA/INSTITUIÇÃO CESSIONÁRIA
        /// </summary>
        public string NomeCedente { get; set; }
        
        /// <summary>
        /// Posição: 0076 a 0095 - Tamanho: 20
        /// BANCODOBRASIL
        /// </summary>
        public string BANCODOBRASIL { get; set; }
        
        /// <summary>
        /// Posição: 0096 a 0101 - Tamanho: 6
        /// DATA DE GRAVAÇÃO DO ARQUIVO
        /// </summary>
        public string DataGravacao { get; set; }
        
        /// <summary>
        /// Posição: 0102 a 0108 - Tamanho: 7
        /// SEQÜENCIAL DO RETORNO
        /// </summary>
        public string SequencialRetorno { get; set; }
        
        /// <summary>
        /// Posição: 0109 a 0394 - Tamanho: 286
        /// BRANCOS
        /// </summary>
        public string UsoBB { get; set; }
        
        /// <summary>
        /// Posição: 0395 a 0400 - Tamanho: 6
        /// NÚMERO DO CONVÊNIO
        /// </summary>
        public string NumeroConvenio { get; set; }
        
        /// <summary>
        /// Posição: 0401 a 0494 - Tamanho: 94
        /// BRANCOS
        /// </summary>
        public string ComplementoRegistro { get; set; }
        
        /// <summary>
        /// Posição: 0495 a 0500 - Tamanho: 6
        /// NÚMERO SEQÜENCIAL DE ARQUIVO
        /// </summary>
        public string NumeroSequencial { get; set; }
        
        /// <summary>
        /// Kept alongside the record fields, but it has no position in the 500-character layout.
        /// </summary>
        public string NomeArquivo { get; set; }
        
       
    }
}
