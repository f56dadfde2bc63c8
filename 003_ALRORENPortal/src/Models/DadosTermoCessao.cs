/*
 * Converts a stored assignment-term template to and from the shapes that views use. The grid type
 * flattens it into a display row. The view-model copies every field and turns the stored logo
 * bytes into an inline image string. ConverToModel goes the other way and takes the logo from a
 * new upload if there is one, or else from the bytes kept from the stored record.
 */
using System;
using System.ComponentModel;
using System.Web;
using ALROREN.Model;
using ALROREN.Model.TermoCessao;

namespace ALROREN.Portal.Models
{
    public class DadosTermoCessaoGrid
    {
        public int Id { get; set; }        
        public string Nome { get; set; }
        public string Padrao { get; set; }

        public DadosTermoCessaoGrid(DadosTermoCessao model)
        {
            this.Id = model.Id;
            this.Nome = model.Nome;
            // Turns the flag into display text, so true shows as "Sim" and false as "Não".
            this.Padrao = (model.Padrao) ? "Sim" : "Não";
        }
    }

    public class DadosTermoCessaoVM
    {
        public int Id { get; set; }

        public string Nome { get; set; }

        public string Clausulas { get; set; }

        public bool HabilitarDevedor { get; set; }

        [DisplayName("Interviniente Anuente")]
        public bool HabilitarIntervinienteAnuente { get; set; }

        [DisplayName("Signatário")]
        public bool Signatario { get; set; }

        public bool SignatarioCedente { get; set; }
        public bool SignatarioCessionario { get; set; }
        public bool SignatarioDevedorSolitario { get; set; }
        public bool SignatarioGestor { get; set; }
        public bool SignatarioConsultor { get; set; }
        public bool SignatarioTestemunha { get; set; }

        public bool HabilitarClausulas { get; set; }
        public bool Dia { get; set; }
        public bool Mes { get; set; }
        public bool Ano { get; set; }
        public bool ValorTotal { get; set; }
        public bool ValorPago { get; set; }
        public bool NumeroTermo { get; set; }
        public HttpPostedFileBase Logo { get; set; }
        public byte[] LogoBytes { get; set; }
        public string LogoDisplay { get; set; }
        public bool Padrao { get; set; }

        /// <summary>
        /// Empty constructor so the MVC model binder can create an instance and fill it from the
        /// posted form.
        /// </summary>
        public DadosTermoCessaoVM()
        {

        }

        public DadosTermoCessaoVM(DadosTermoCessao model)
        {
            this.Id = model.Id;
            this.Clausulas = model.Clausulas;
            // Keeps the raw stored bytes so ConverToModel can write them back when no new file is
            // uploaded.
            LogoBytes = model.Logo;
            this.HabilitarDevedor = model.HabilitarDevedor;
            this.HabilitarIntervinienteAnuente = model.HabilitarIntervinienteAnuente;
            this.Signatario = model.Signatario;
            this.SignatarioCedente = model.SignatarioCedente;
            this.SignatarioCessionario = model.SignatarioCessionario;
            this.SignatarioConsultor = model.SignatarioConsultor;
            this.SignatarioDevedorSolitario = model.SignatarioDevedorSolitario;
            this.SignatarioGestor = model.SignatarioGestor;
            this.SignatarioTestemunha = model.SignatarioTestemunha;
            this.HabilitarClausulas = model.HabilitarClausulas;
            this.Dia = model.Dia;
            this.Mes = model.Mes;
            this.Ano = model.Ano;
            this.ValorTotal = model.ValorTotal;
            this.ValorPago = model.ValorPago;
            this.NumeroTermo = model.NumeroTermo;
            this.Nome = model.Nome;
            this.Padrao = model.Padrao;

            // Convert.ToBase64String throws ArgumentNullException when the stored logo is null, so
            // LogoDisplay is only built when a logo is stored.
            if (model.Logo != null)
            {
                var stringBase64 = Convert.ToBase64String(model.Logo);
                // The prefix always says image/png, whatever format the stored bytes hold; the
                // result can go straight into an img src attribute.
                var imageBase64 = string.Format("data:image/png;base64,{0}", stringBase64);
                LogoDisplay = imageBase64;
            }
        }

        public DadosTermoCessao ConverToModel()
        {            
            // Starts from the stored bytes, so saving an edit without a new upload keeps the
            // existing logo; if both are null, Logo on the model is null.
            byte[] array = this.LogoBytes;

            if (this.Logo != null)
            {
                 // Sizes the buffer to the uploaded stream length and reads it in, so a 2048-byte
                 // upload gives a 2048-element array that replaces the earlier logo.
                 array = new byte[this.Logo.InputStream.Length];
                this.Logo.InputStream.Read(array, 0, array.Length);
            }
            else
            {
                array = this.LogoBytes;
            }
            return new DadosTermoCessao
            {
                Id = this.Id,
                Nome = this.Nome,
                Clausulas = this.Clausulas,
                Logo = array,
                HabilitarDevedor = this.HabilitarDevedor,
                HabilitarIntervinienteAnuente = this.HabilitarIntervinienteAnuente,
                Signatario = this.Signatario,
                SignatarioCedente = this.SignatarioCedente,
                SignatarioCessionario = this.SignatarioCessionario,
                SignatarioConsultor = this.SignatarioConsultor,
                SignatarioDevedorSolitario = this.SignatarioDevedorSolitario,
                SignatarioGestor = this.SignatarioGestor,
                SignatarioTestemunha = this.SignatarioTestemunha,
                HabilitarClausulas = this.HabilitarClausulas,
                Dia = this.Dia,
                Mes = this.Mes,
                Ano = this.Ano,
                ValorTotal = this.ValorTotal,
                ValorPago = this.ValorPago,
                NumeroTermo = this.NumeroTermo,
                Padrao = this.Padrao,
            };            
        }
    }
}
