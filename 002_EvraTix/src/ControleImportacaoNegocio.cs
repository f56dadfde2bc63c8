using ALROREN.Model.Importacao;
using EvraTix.Repositorio;
using System;
using System.Collections.Generic;
using System.Linq;

namespace EvraTix
{
    /// <summary>
    /// Controle (fila) das importações de arquivos: uma linha por arquivo, com status Iniciado,
    /// Sucesso, Erro ou Cancelado.
    /// </summary>
    public class ControleImportacaoNegocio : IDisposable
    {
        private readonly Repositorio<ControleImportacao> _repositorio;

        public ControleImportacaoNegocio()
        {
            _repositorio = new Repositorio<ControleImportacao>();
        }

        public void Dispose()
        {
            _repositorio.Dispose();
        }

        /// <summary>
        /// Grava com um Guid novo e retorna a mesma instância, já com o Id.
        /// </summary>
        public ControleImportacao Criar(ControleImportacao model)
        {
            model.Guid = Guid.NewGuid();
            _repositorio.Adicionar(model, false);
            _repositorio.Commit();
            return model;
        }

        public ControleImportacao Atualizar(ControleImportacao model)
        {
            _repositorio.Atualizar(model);
            _repositorio.Commit();
            return model;
        }

        public List<ControleImportacao> ConsultaNomeArquivo(string nomeArquivo, int idCarteira)
        {
            return _repositorio.Get(x => x.NomeArquivo == nomeArquivo && x.IdCarteira == idCarteira).ToList();
        }

        /// <summary>
        /// Importações do usuário entre as datas (dias inteiros). Carteira 0 e layout vazio ou "0"
        /// não filtram.
        /// </summary>
        public IEnumerable<ControleImportacao> ConsultaPorDatasUsuarioCarteiraLayout(DateTime dataInicial, DateTime dataFinal, string usuario, int idCarteira, string tipoLayout)
        {
            var inicio = dataInicial.Date;
            var fim = dataFinal.Date.AddDays(1);
            var consulta = _repositorio.Get(x => x.DataImportacao >= inicio && x.DataImportacao < fim && x.Usuario == usuario);

            if (idCarteira != 0)
                consulta = consulta.Where(x => x.IdCarteira == idCarteira);
            if (!string.IsNullOrEmpty(tipoLayout) && tipoLayout != "0")
                consulta = consulta.Where(x => x.TipoLayout == tipoLayout);

            return consulta.OrderByDescending(x => x.DataImportacao).ToList();
        }
    }
}
