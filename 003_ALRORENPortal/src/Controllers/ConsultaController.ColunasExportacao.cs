/*
 * Supplies helper data for the ConsultaController partial class: a fixed, ordered list of export
 * column names and the portfolio list read through CarteiraNegocio. It also declares a static list
 * of ExportarConsultaDiaria that starts empty.
 */
using EvraTix;
using ALROREN.Model;
using System.Collections.Generic;
using System.Web;
using System.Web.Mvc;
using NPOI.XSSF.UserModel;
using NPOI.HSSF.UserModel;
using NPOI.HSSF.Util;
using NPOI.SS.Util;
using EnumStringValues;

namespace ALROREN.Portal.Controllers
{
    public partial class ConsultaController : BaseController
    {
        /// <summary>
        /// Because the field is static, one list is shared by every ConsultaController instance and
        /// every request in the application domain, not one per request.
        /// </summary>
        private static List<ExportarConsultaDiaria> _listaExportacaoCalculada = new List<ExportarConsultaDiaria>();

        /// <summary>
        /// Builds a new list of 44 names on each call, so a caller can change its copy without
        /// affecting later calls; the order of entries is the column order.
        /// </summary>
        private List<string> ColunasExportacao()
        {
            return new List<string>()
            {
                "Id",
                "DataPos",
                "IdCarteira",
                "Cnpj",
                "CpfCnpjOriginador",
                "CNAE",
                "NomeOriginador",
                "CpfCnpjCedente",
                "NomeCedente",
                "CpfCnpjSacado",
                "NomeSacado",
                "SeuNumero",
                "NumeroDocumento",
                "TipoNF",
                "NFE",
                "NumeroBanco",
                "Endereco",
                "CEP",
                "TipoTitulo",
                "Coobrigacao",
                "DataEmissaoTitulo",
                "DataAquisicaoTitulo",
                "DataVencimento",
                "ValorNominal",
                "ValorAquisicao",
                "ValorPresente",
                "DiasUteis",
                "DiasCalculados",
                "ValorPresenteAtualizado",
                "Receita",
                "TaxaAACessao",
                "TaxaAARecebivel",
                "TaxaPeriodo",
                "TaxaDia",
                "ValorDiaDcAtualizado",
                "StatusRecebivel",
                "FaixaPDD",
                "ValorPDD",
                "PDD2682",
                "PDD489",
                "NumeroRemessa",
                "RecebivelImplantado",
                "Justificativa",
                "ModalidadeOperacao"
            };
        }

        private IEnumerable<CarteiraModel> ConsultaCarteiras()
        {
            // The using block disposes the CarteiraNegocio instance on leaving the block, after
            // ListarCarteirasCombo has returned.
            using (var carteiraNegocio = new CarteiraNegocio())
            {
                return carteiraNegocio.ListarCarteirasCombo();
            }
        }
    }
}
