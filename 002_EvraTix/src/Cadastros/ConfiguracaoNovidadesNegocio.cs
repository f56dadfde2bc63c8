using ALROREN.Model;
using EvraTix.Repositorio;
using System;
using System.Linq;

namespace EvraTix.Cadastros
{
    /// <summary>
    /// Texto (HTML) de novidades mostrado aos usuários após uma atualização. Cada gravação cria uma
    /// nova versão ativa e desativa as anteriores.
    /// </summary>
    public class ConfiguracaoNovidadesNegocio : IDisposable
    {
        private readonly Repositorio<ConfiguracaoNovidades> _repositorio;

        public ConfiguracaoNovidadesNegocio()
        {
            _repositorio = new Repositorio<ConfiguracaoNovidades>();
        }

        public void Dispose()
        {
            _repositorio.Dispose();
        }

        /// <summary>
        /// A versão ativa mais recente, ou null.
        /// </summary>
        public ConfiguracaoNovidades ObterNovidadeAtiva()
        {
            return _repositorio.Get(x => x.Ativo).OrderByDescending(x => x.Id).FirstOrDefault();
        }

        public void SalvarNovidade(string htmlConteudo, string usuario)
        {
            var ativas = _repositorio.Get(x => x.Ativo).ToList();
            foreach (var ativa in ativas)
            {
                ativa.Ativo = false;
                _repositorio.Atualizar(ativa);
            }

            _repositorio.Adicionar(new ConfiguracaoNovidades
            {
                Guid = Guid.NewGuid(),
                HtmlConteudo = htmlConteudo,
                DataAtualizacao = DateTime.Now,
                UsuarioAtualizacao = usuario,
                Ativo = true
            }, true);
            _repositorio.Commit();
        }
    }
}
