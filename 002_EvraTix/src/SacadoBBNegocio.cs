using ALROREN.Model;
using EvraTix.Dados;
using EvraTix.Helpers;
using System.Collections.Generic;
using System.Linq;

namespace EvraTix
{
    /// <summary>
    /// Pares cedente/sacado cuja união é proibida na elegibilidade (tabela SacadoBBUniaoProibida).
    /// </summary>
    public class SacadoBBNegocio
    {
        private readonly string connStr = ConnectionStringHelper.GetAtlasRecConnectionString();

        /// <summary>
        /// Os pares com CNPJ do cedente e CPF/CNPJ do sacado só com dígitos.
        /// </summary>
        public IEnumerable<DadosSacadoCedenteDTO> ConsultaCpfCnpjUniaoProibida()
        {
            using (var dao = new SATDao(connStr))
            {
                var lista = dao.ConsultaWithQueryParam<DadosSacadoCedenteDTO>("select CnpjCedente, CpfCnpjSacado from SacadoBBUniaoProibida") ?? new List<DadosSacadoCedenteDTO>();
                return lista.Where(x => x.CnpjCedente != null && x.CpfCnpjSacado != null)
                            .Select(x => new DadosSacadoCedenteDTO { CnpjCedente = Limpar(x.CnpjCedente), CpfCnpjSacado = Limpar(x.CpfCnpjSacado) })
                            .ToList();
            }
        }

        private static string Limpar(string documento)
        {
            return documento.Replace(".", "").Replace("/", "").Replace("-", "").Trim();
        }
    }
}
