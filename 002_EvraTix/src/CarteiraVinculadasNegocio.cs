/*
 * Keeps the links from an origin carteira to destination carteiras through a repository. Atualizar
 * replaces the whole set by deleting the origin's links and then inserting the new ones, and each
 * of the two steps calls Commit separately.
 */
using ALROREN.Model;
using EvraTix.Repositorio;
using System;
using System.Collections.Generic;
using System.Linq;

namespace EvraTix
{
    /// <summary>
    /// Carteiras vinculadas a uma carteira (CarteiraVinculadas: IdCarteiraOrigem → IdCarteiraDestino).
    /// </summary>
    public class CarteiraVinculadasNegocio : IDisposable
    {
        private readonly Repositorio<CarteiraVinculadas> _repositorio;

        public CarteiraVinculadasNegocio()
        {
            _repositorio = new Repositorio<CarteiraVinculadas>();
        }

        public void Dispose()
        {
            _repositorio.Dispose();
        }

        public List<CarteiraVinculadas> ListarPorIdCarteira(int idCarteira)
        {
            return _repositorio.Get(x => x.IdCarteiraOrigem == idCarteira).ToList();
        }

        public void Criar(int idCarteiraOrigem, int[] idCarteiras)
        {
            // Distinct drops repeated destination ids, so [3, 3, 5] creates two links; a null
            // array throws from Distinct.
            _repositorio.AdicionarLista(idCarteiras.Distinct().Select(idDestino => new CarteiraVinculadas { IdCarteiraOrigem = idCarteiraOrigem, IdCarteiraDestino = idDestino }).ToList(), true);
            _repositorio.Commit();
        }

        /// <summary>
        /// Troca os vínculos da carteira pelos informados.
        /// </summary>
        public void Atualizar(int idCarteiraOrigem, int[] idCarteiras)
        {
            // Deletion must come first, because the delete removes every link of the origin and
            // would also remove links just inserted.
            DeletarPorIdCarteiraOrigem(idCarteiraOrigem);
            Criar(idCarteiraOrigem, idCarteiras);
        }

        public void DeletarPorIdCarteiraOrigem(int idCarteiraOrigem)
        {
            _repositorio.Deletar(x => x.IdCarteiraOrigem == idCarteiraOrigem);
            _repositorio.Commit();
        }
    }
}
