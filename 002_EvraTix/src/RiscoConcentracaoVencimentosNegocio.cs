using ALROREN.Model;
using ALROREN.Model.Dashboards;
using EvraTix.Repositorio;
using System;
using System.Collections.Generic;
using System.Linq;

namespace EvraTix
{
    /// <summary>
    /// Concentração dos vencimentos a vencer da carteira por faixa de prazo (até 15, 30, 60, 90,
    /// 180, 365 e 720 dias, e acima de 720), calculada da posição (DadosRecCalculado) da data base.
    /// </summary>
    public class RiscoConcentracaoVencimentosNegocio : IDisposable
    {
        private readonly Repositorio<RiscoConcentracaoVencimentos> _repositorio;

        /// <summary>
        /// Limite (dias até o vencimento, inclusive) e descrição de cada faixa.
        /// </summary>
        private static readonly (int Ate, string Descricao)[] _faixas =
        {
            (15, "Até 15 dias"), (30, "Até 30 dias"), (60, "Até 60 dias"), (90, "Até 90 dias"),
            (180, "Até 180 dias"), (365, "Até 365 dias"), (720, "Até 720 dias"), (int.MaxValue, "Acima de 721 dias")
        };

        public RiscoConcentracaoVencimentosNegocio()
        {
            _repositorio = new Repositorio<RiscoConcentracaoVencimentos>();
        }

        public void Dispose()
        {
            _repositorio.Dispose();
        }

        public IEnumerable<RiscoConcentracaoVencimentos> ListarPorCarteiraData(int idCarteira, DateTime dataBase)
        {
            var data = dataBase.Date;
            return _repositorio.Get(x => x.IdCarteira == idCarteira && x.DataBase == data).OrderBy(x => x.Id).ToList();
        }

        /// <summary>
        /// Refaz as faixas da carteira na data base: soma o valor presente e conta os títulos a
        /// vencer de cada faixa; o percentual é sobre o total a vencer.
        /// </summary>
        public void ProcessarConcentracaoVencimentos(int idCarteira, DateTime dataBase)
        {
            var data = dataBase.Date;
            List<(DateTime Vencimento, decimal Valor)> titulos;
            using (var repositorioPosicao = new Repositorio<DadosRecCalculadoModel>())
            {
                titulos = repositorioPosicao.Get(x => x.IdCarteira == idCarteira && x.DataPos == data && x.DataVencimento >= data)
                                            .Select(x => new { x.DataVencimento, x.ValorPresente })
                                            .ToList()
                                            .Select(x => (x.DataVencimento.Value, x.ValorPresente ?? 0))
                                            .ToList();
            }

            var total = titulos.Sum(x => x.Valor);
            var inicio = 0;
            var faixas = new List<RiscoConcentracaoVencimentos>();
            foreach (var faixa in _faixas)
            {
                var daFaixa = titulos.Where(x => (x.Vencimento - data).Days >= inicio && (x.Vencimento - data).Days <= faixa.Ate).ToList();
                var valor = daFaixa.Sum(x => x.Valor);
                faixas.Add(new RiscoConcentracaoVencimentos
                {
                    Guid = Guid.NewGuid(),
                    IdCarteira = idCarteira,
                    DataBase = data,
                    FaixaVencimento = faixa.Descricao,
                    ValorFaixa = valor,
                    PercentualFaixa = total == 0 ? 0 : Math.Round(valor / total * 100, 4),
                    QuantidadeTitulos = daFaixa.Count
                });
                if (faixa.Ate != int.MaxValue) inicio = faixa.Ate + 1;
            }

            _repositorio.Deletar(x => x.IdCarteira == idCarteira && x.DataBase == data);
            _repositorio.AdicionarLista(faixas, false);
            _repositorio.Commit();
        }
    }
}
