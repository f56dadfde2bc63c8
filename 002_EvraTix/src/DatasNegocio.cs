using ALROREN.Model;
using EvraTix.Dados;
using EvraTix.Helpers;
using System;
using System.Collections.Generic;
using System.Linq;

namespace EvraTix
{
    /// <summary>
    /// Calendário de dias úteis: sábados, domingos e os feriados da consulta ConsultaDiasNaoUteisSAT
    /// (base SAT) são dias não úteis.
    /// </summary>
    public class DatasNegocio
    {
        private readonly string connStrSAT = ConnectionStringHelper.GetAtlasSATConnectionString();
        private HashSet<DateTime> _feriados;

        /// <summary>
        /// Feriados cadastrados, carregados uma vez por instância.
        /// </summary>
        private HashSet<DateTime> Feriados
        {
            get
            {
                if (_feriados == null)
                {
                    using (var dao = new SATDao(connStrSAT))
                    {
                        var lista = dao.Consulta<DiaNaoUtilModel>("ConsultaDiasNaoUteisSAT");
                        _feriados = new HashSet<DateTime>((lista ?? new List<DiaNaoUtilModel>()).Select(x => x.Data.Date));
                    }
                }
                return _feriados;
            }
        }

        public bool IsDiaUtil(DateTime data)
        {
            return data.DayOfWeek != DayOfWeek.Saturday && data.DayOfWeek != DayOfWeek.Sunday && !Feriados.Contains(data.Date);
        }

        /// <summary>
        /// Todos os dias não úteis (feriados e fins de semana), em ordem, de 01/01/2000 até o fim do
        /// ano do último feriado cadastrado ou, no mínimo, 50 anos à frente.
        /// </summary>
        public List<DiaNaoUtilModel> ListarDiasNaoUteis()
        {
            var inicio = new DateTime(Math.Min(2000, Feriados.Any() ? Feriados.Min().Year : 2000), 1, 1);
            var fim = new DateTime(Math.Max(DateTime.Today.Year + 50, Feriados.Any() ? Feriados.Max().Year : 0), 12, 31);

            var lista = new List<DiaNaoUtilModel>();
            for (var dia = inicio; dia <= fim; dia = dia.AddDays(1))
            {
                if (!IsDiaUtil(dia))
                    lista.Add(new DiaNaoUtilModel { Data = dia });
            }
            return lista;
        }

        /// <summary>
        /// Dias úteis do dia seguinte a dataInicial até dataFinal, inclusive. Datas nulas ou fim
        /// anterior ao início dão 0.
        /// </summary>
        public int QuantidadeDiasUteis(DateTime? dataInicial, DateTime? dataFinal)
        {
            if (dataInicial == null || dataFinal == null) return 0;

            var quantidade = 0;
            for (var dia = dataInicial.Value.Date.AddDays(1); dia <= dataFinal.Value.Date; dia = dia.AddDays(1))
            {
                if (IsDiaUtil(dia)) quantidade++;
            }
            return quantidade;
        }

        /// <summary>
        /// A própria data quando é dia útil; senão o primeiro dia útil seguinte.
        /// </summary>
        public DateTime RetornaProximoDiaUtil(DateTime data)
        {
            while (!IsDiaUtil(data))
                data = data.AddDays(1);
            return data;
        }

        /// <summary>
        /// O último dia útil antes da data.
        /// </summary>
        public DateTime RetornaDiaUtilAnterior(DateTime data)
        {
            data = data.AddDays(-1);
            while (!IsDiaUtil(data))
                data = data.AddDays(-1);
            return data;
        }

        /// <summary>
        /// O último dia útil do mês da data.
        /// </summary>
        public DateTime RetornaUltimoDiaUtilMes(DateTime data)
        {
            var dia = new DateTime(data.Year, data.Month, DateTime.DaysInMonth(data.Year, data.Month));
            while (!IsDiaUtil(dia))
                dia = dia.AddDays(-1);
            return dia;
        }
    }
}
