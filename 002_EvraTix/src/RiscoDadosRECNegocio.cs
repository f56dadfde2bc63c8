/*
 * Fetches a summary row for a portfolio, base date and processing type by filling the
 * BuscarDadosCarteiraRiscoResumido template and mapping the first result to DadosResumidoREC.
 */
using EvraTix.Dados;
using EvraTix.Helpers;
using System;

namespace EvraTix
{
    public class RiscoDadosRECNegocio
    {
        private readonly string ConnectionStringSat = ConnectionStringHelper.GetAtlasRecConnectionString();

        public DadosResumidoREC BuscarDadosResumoREC(int idCarteira, DateTime dataBase, int tipoProc)
        {
            try
            {
                // Template placeholders take the portfolio id, the date as yyyyMMdd and tipoProc,
                // in that order.
                string sqlQueryResumido = string.Format(SqlQuery.GetQuery("BuscarDadosCarteiraRiscoResumido"), idCarteira, dataBase.ToString("yyyyMMdd"), tipoProc);
                DadosResumidoREC dadosResumido = new DadosResumidoREC();
                using (var satDao = new SATDao(ConnectionStringSat))
                {
                    dadosResumido = satDao.ConsultaFirstWithQueryParam<DadosResumidoREC>(sqlQueryResumido);
                }
                return dadosResumido;
            }
            catch (Exception ex)
            {
                // Errors are rethrown as a new Exception with only the original message appended.
                throw new Exception("Erro ao buscar dados resumido do REC: " + ex.Message);
            }
        }
    }
    public class DadosResumidoREC
    {
        public decimal PrazoMedioDias { get; set; }
        public decimal Duration { get; set; }
        public decimal VN { get; set; }
        public decimal VP { get; set; }
        public decimal Vencidos90mais { get; set; }
    }
}
