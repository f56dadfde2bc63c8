using System;
using System.Web.Mvc;
using ALROREN.Model.Cedente;
using EvraTix;

namespace ALROREN.Portal.Controllers
{
    /// <summary>
    /// Ficha do próprio cedente, preenchida pelo usuário cedente enquanto o cadastro está
    /// "Em preenchimento" ou "Em Avaliação" (HomeController o envia para cá).
    /// </summary>
    public class CedenteController : BaseController
    {
        // Campos que o cedente preenche; status, carteira, grupo e limites ficam com o back office.
        private static readonly string[] CamposCedente =
        {
            "Nome", "TipoPessoa", "CpfCnpj", "DataConstituicao", "Cnae", "Cep", "Endereco", "Numero", "Complemento",
            "Bairro", "Cidade", "UF", "Pais", "AtividadePrincipal", "InscricaoEstadualIsento", "InscricaoEstadual",
            "InscricaoMunicipal", "Porte", "TipoSociedade", "FaturamentoAnual", "Observacao"
        };

        [HttpGet]
        public ActionResult EditarCedenteExterno(Guid guid)
        {
            var cedente = ConsultaCedenteDoUsuario(guid);
            if (cedente == null)
                return RedirectToAction("Unauthorized", "Error");

            return View(cedente);
        }

        [HttpPost]
        public ActionResult EditarCedenteExterno(Guid guid, FormCollection form)
        {
            var cedente = ConsultaCedenteDoUsuario(guid);
            if (cedente == null)
                return RedirectToAction("Unauthorized", "Error");

            if (!TryUpdateModel(cedente, CamposCedente))
                return View(cedente);

            try
            {
                using (var cedenteNegocio = new CedenteNegocio())
                {
                    cedenteNegocio.AtualizarCedente(cedente);
                }

                ViewBag.Mensagem = "Cadastro salvo.";
            }
            catch (Exception ex)
            {
                AddModelError("", ex.Message);
            }

            return View(cedente);
        }

        // O cedente do usuário logado é o do seu e-mail, como em HomeController.
        private CedenteModel ConsultaCedenteDoUsuario(Guid guid)
        {
            var usuario = GetUsuario();

            using (var cedenteNegocio = new CedenteNegocio())
            {
                var cedente = cedenteNegocio.ConsultaCedentePorId(guid.ToString());
                return cedente.Email == usuario.Email ? cedente : null;
            }
        }
    }
}
