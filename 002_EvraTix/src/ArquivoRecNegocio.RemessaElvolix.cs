/*
 * Turns lines of a fixed-format file into header and detail records, driven by the layout
 * configuration held in the shared _layoutArquivo field. It also runs two per-carteira
 * concentration queries and parses date strings. Each Gerar method first checks that a
 * configuration is loaded. It then selects the layout rows whose Tipo matches HEADER or DETAIL,
 * builds a LayoutsRecNegocio from the GuidConfigLayout of the first such row, and hands each line
 * and a fresh result object to the matching RemessaElvolix method. Only a tipoLayout equal to the
 * single case in each switch produces records; any other value yields an empty header or an empty
 * list. _layoutArquivo must be set before these methods are called.
 */
using ALROREN.Model;
using ALROREN.Model.Importacao;
using ALROREN.Model.Importacao.PadraoRec;
using ALROREN.Model.Importacao.Elvolix;
using EvraTix.Dados;
using Microsoft.SqlServer.Server;
using NPOI.HSSF.Util;
using NPOI.SS.Formula.Functions;
using NPOI.SS.UserModel;
using System;
using System.Collections.Generic;
using System.Data.Entity;
using System.Data.SqlClient;
using System.Globalization;
using System.Linq;
using Dapper;
using NPOI.SS.Formula.Eval;
using System.Web.UI.WebControls;
using AutoMapper;

namespace EvraTix
{
    public partial class ArquivoRecNegocio : IDisposable
    {
        #region Métodos para build dos layouts

        public ArquivoHeaderRemessaElvolix GerarHeaderRemessaElvolix(string header, string tipoLayout)
        {
            // When no layout is loaded, an empty header object is returned rather than null, so
            // callers can read its properties without a null check.
            if (_layoutArquivo == null) return new ArquivoHeaderRemessaElvolix();
            if (_layoutArquivo.ConfiguracaoLayout == null) return new ArquivoHeaderRemessaElvolix();
            // If the configuration's Header flag is false, no parsing is attempted and an empty
            // object is returned.
            if (_layoutArquivo.ConfiguracaoLayout.Header == false) return new ArquivoHeaderRemessaElvolix();

            // Comparing after ToUpper makes the match case-insensitive, so a Tipo of "Header" or
            // "header" also qualifies.
            var layout = _layoutArquivo.layoutArquivo.Where(a => a.Tipo.ToUpper() == "HEADER").ToList();
            if (layout == null) throw new Exception("Layout Header não cadastrado para o layout " + tipoLayout);

            // The null-conditional gives null when no HEADER rows exist, and that null id is what
            // reaches LayoutsRecNegocio.
            var idLayout = layout.FirstOrDefault()?.GuidConfigLayout.ToString();

            var retorno = new ArquivoHeaderRemessaElvolix();

            // Only the one layout identifier below builds a header; for any other tipoLayout, the
            // empty object created above is returned unchanged.
            switch (tipoLayout)
            {
                case "266ec09f-bf92-4155-89a0-676ad8c2e674":


                    // retorno is passed in and returned afterwards, so any header values come from
                    // this call setting its properties.
                    new LayoutsRecNegocio(idLayout).RemessaElvolixHeader(header, retorno, layout);

                    break;
            }

            return retorno;
        }

        public List<ArquivoRemessaElvolix> GerarDetalheRemessaElvolix(IEnumerable<string> linhas, string tipoLayout, int idCarteira, DateTime dataAquisicao)
        {
            // Unlike the header builder, there is no Header-flag check here; detail parsing runs
            // whenever a configuration exists.
            if (_layoutArquivo == null) return new List<ArquivoRemessaElvolix>();
            if (_layoutArquivo.ConfiguracaoLayout == null) return new List<ArquivoRemessaElvolix>();

            var layout = _layoutArquivo.layoutArquivo.Where(a => a.Tipo.ToUpper() == "DETAIL").ToList();
            if (layout == null) throw new Exception("Layout Detalhes não cadastrado para o layout " + tipoLayout);

            var idLayout = layout.FirstOrDefault()?.GuidConfigLayout.ToString();

            // A single LayoutsRecNegocio instance is built before the loop and reused for every
            // line.
            var ln = new LayoutsRecNegocio(idLayout);
            var retorno = new List<ArquivoRemessaElvolix>();

            // Lines are not filtered, so each one yields exactly one record, in input order, when
            // tipoLayout matches. For example, three lines with the matching identifier give three
            // records.
            foreach (var linha in linhas)
            {
                var ret = new ArquivoRemessaElvolix();
                switch (tipoLayout)
                {
                    case "266ec09f-bf92-4155-89a0-676ad8c2e674":

                        ln.RemessaElvolixDetalhe(linha, ret, layout);

                        // The raw source line is kept alongside the parsed fields.
                        ret.LinhaArquivo = linha;
                        retorno.Add(ret);

                        break;
                }
            }

            return retorno;
        }
        /// <summary>
        /// Follows the same flow as GerarDetalheRemessaElvolix, but fills Q-type records and
        /// matches its own layout identifier.
        /// </summary>
        public List<ArquivoRemessaElvolixTipoQ> GerarDetalheRemessaElvolixTipoQ(IEnumerable<string> linhas, string tipoLayout, int idCarteira, DateTime dataAquisicao)
        {
            if (_layoutArquivo == null) return new List<ArquivoRemessaElvolixTipoQ>();
            if (_layoutArquivo.ConfiguracaoLayout == null) return new List<ArquivoRemessaElvolixTipoQ>();

            var layout = _layoutArquivo.layoutArquivo.Where(a => a.Tipo.ToUpper() == "DETAIL").ToList();
            if (layout == null) throw new Exception("Layout Detalhes não cadastrado para o layout " + tipoLayout);

            var idLayout = layout.FirstOrDefault()?.GuidConfigLayout.ToString();

            var ln = new LayoutsRecNegocio(idLayout);
            var retorno = new List<ArquivoRemessaElvolixTipoQ>();

            foreach (var linha in linhas)
            {
                var ret = new ArquivoRemessaElvolixTipoQ();
                switch (tipoLayout)
                {
                    case "444899ae-00e2-47dd-97dd-495c26f42ab4":

                        ln.RemessaElvolixDetalheTipoQ(linha, ret, layout);

                        ret.LinhaArquivo = linha;
                        retorno.Add(ret);

                        break;
                }
            }

            return retorno;
        }
        /// <summary>
        /// Same flow as the Q-type builder, producing R-type records for its own layout identifier.
        /// </summary>
        public List<ArquivoRemessaElvolixTipoR> GerarDetalheRemessaElvolixTipoR(IEnumerable<string> linhas, string tipoLayout, int idCarteira, DateTime dataAquisicao)
        {
            if (_layoutArquivo == null) return new List<ArquivoRemessaElvolixTipoR>();
            if (_layoutArquivo.ConfiguracaoLayout == null) return new List<ArquivoRemessaElvolixTipoR>();

            var layout = _layoutArquivo.layoutArquivo.Where(a => a.Tipo.ToUpper() == "DETAIL").ToList();
            if (layout == null) throw new Exception("Layout Detalhes não cadastrado para o layout " + tipoLayout);

            var idLayout = layout.FirstOrDefault()?.GuidConfigLayout.ToString();

            var ln = new LayoutsRecNegocio(idLayout);
            var retorno = new List<ArquivoRemessaElvolixTipoR>();

            foreach (var linha in linhas)
            {
                var ret = new ArquivoRemessaElvolixTipoR();
                switch (tipoLayout)
                {
                    case "9e8ebb88-612e-4b81-83a8-625b085bd494":

                        ln.RemessaElvolixDetalheTipoR(linha, ret, layout);

                        ret.LinhaArquivo = linha;
                        retorno.Add(ret);

                        break;
                }
            }

            return retorno;
        }
        /// <summary>
        /// Same flow again, producing S-type records; a tipoLayout meant for another record type
        /// yields an empty list here.
        /// </summary>
        public List<ArquivoRemessaElvolixTipoS> GerarDetalheRemessaElvolixTipoS(IEnumerable<string> linhas, string tipoLayout, int idCarteira, DateTime dataAquisicao)
        {
            if (_layoutArquivo == null) return new List<ArquivoRemessaElvolixTipoS>();
            if (_layoutArquivo.ConfiguracaoLayout == null) return new List<ArquivoRemessaElvolixTipoS>();

            var layout = _layoutArquivo.layoutArquivo.Where(a => a.Tipo.ToUpper() == "DETAIL").ToList();
            if (layout == null) throw new Exception("Layout Detalhes não cadastrado para o layout " + tipoLayout);

            var idLayout = layout.FirstOrDefault()?.GuidConfigLayout.ToString();

            var ln = new LayoutsRecNegocio(idLayout);
            var retorno = new List<ArquivoRemessaElvolixTipoS>();

            foreach (var linha in linhas)
            {
                var ret = new ArquivoRemessaElvolixTipoS();
                switch (tipoLayout)
                {
                    case "92cf0e55-3a42-4943-9957-4c4764db5fa9":

                        ln.RemessaElvolixDetalheTipoS(linha, ret, layout);

                        ret.LinhaArquivo = linha;
                        retorno.Add(ret);

                        break;
                }
            }

            return retorno;
        }
        #endregion

        #region Concentração Sacado
        private List<DadosRecCalculadoModel> BuscaConcentracaoSacado(int idCarteira)
        {
            using (var sat = new SATDao(_connectionStringRec))
            {
                // idCarteira is inserted into the stored query text through string.Format, so that
                // text must contain a {0} placeholder.
                string parametros = string.Format(SqlQuery.GetQuery("ConsultaConcentracaoSacadoTodos"), idCarteira.ToString());

                // The results are materialized with ToList while still inside the using block,
                // before the SATDao is disposed.
                return sat.ConsultaWithQueryParam<DadosRecCalculadoModel>(parametros).ToList();
            };
        }
        #endregion

        #region Concentração Cedente
        private List<DadosRecCalculadoModel> BuscaConcentracaoCedente(int idCarteira)
        {
            using (var conexao = new SqlConnection(_connectionStringRec))
            {
                // The anonymous object supplies IdCarteira as a Dapper parameter, so the stored
                // query refers to it as @IdCarteira. ToList returns a list built before the
                // connection is disposed.
                return conexao.Query<DadosRecCalculadoModel>(SqlQuery.GetQuery("ConsultaConcentracaoCedenteTodos"), new { IdCarteira = idCarteira }).ToList();
            }
        }
        #endregion

        /// <summary>
        /// The formats are tried in order: first the dashed year-month-day form, then eight digits
        /// in year-month-day order, then general parsing. null is returned only when all three
        /// fail.
        /// </summary>
        private DateTime? ConverterDatas(string date)
        {
            if (DateTime.TryParseExact(date, "yyyy-MM-dd", CultureInfo.InvariantCulture, DateTimeStyles.None, out DateTime convertDateTime)) return convertDateTime;
            if (DateTime.TryParseExact(date, "yyyyMMdd", CultureInfo.InvariantCulture, DateTimeStyles.None, out convertDateTime)) return DateTime.ParseExact(date, "yyyyMMdd", CultureInfo.InvariantCulture);
            try
            {
                // DateTime.Parse follows the current thread culture, so the same text can give
                // different dates on differently configured machines. Null or unrecognized input
                // throws, and that exception is caught below.
                return DateTime.Parse(date);
            }
            catch (Exception)
            {
                return null;
            }
        }
    }
}
