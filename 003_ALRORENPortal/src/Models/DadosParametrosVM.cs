/*
 * Carries company parameter settings between the DadosParametros model and MVC forms. The model
 * constructor copies the fields, builds base64 data URIs for the stored images and derives a label
 * for the password-expiry code. ConverToModel goes the other way and prefers newly uploaded files
 * over the bytes kept from the stored record.
 */
using ALROREN.Model;
using System;
using System.ComponentModel;
using System.Web;
using System.Web.Mvc;

namespace ALROREN.Portal.Models
{
    public class DadosParametrosVM
    {
        public int Id { get; set; }

        [DisplayName("Razão Social")]
        public string RazaoSocial { get; set; }

        [DisplayName("CNPJ")]
        public string Cnpj { get; set; }

        public HttpPostedFileBase Logo { get; set; }

        /// <summary>
        /// Bytes of the stored logo. ConverToModel keeps them when no new file is posted in Logo.
        /// </summary>
        public byte[] LogoBytes { get; set; }

        /// <summary>
        /// A data:image/png URI for showing the stored logo in an img tag. It is null when no logo
        /// is stored.
        /// </summary>
        public string LogoDisplay { get; set; }

        public string Disclaimer{ get; set; }

        public decimal PercentualAlerta { get; set; }

        /// <summary>
        /// A numeric code that DeParaVencimentoSenha maps to a display label.
        /// </summary>
        [DisplayName("Vencimento Senha")]
        public int PrazoVencimentoSenha { get; set; }

        public string PrazoVencimentoSenhaDescricao { get; set; }

        public string UsuarioIntegracao { get; set; }

        public string PsIntegracao { get; set; }

        public HttpPostedFileBase ImagemFundo { get; set; }

        public byte[] ImagemFundoBytes { get; set; }

        public string ImagemFundoDisplay { get; set; }

        public string NotificacaoIntegracao { get; set; }

        public bool HabilitarNotificacaoIntegracao { get; set; }

        public DadosParametrosVM() { }

        public DadosParametrosVM(DadosParametros model)
        {
            this.Id = model.Id;
            this.Cnpj = model.Cnpj;
            this.RazaoSocial = model.RazaoSocial;
            this.Disclaimer = model.Disclaimer;
            this.LogoBytes = model.Logo;
            this.ImagemFundoBytes = model.ImagemFundo;
            this.PercentualAlerta = model.PercentualAlerta;
            this.PrazoVencimentoSenha = model.PrazoVencimentoSenha;
            this.UsuarioIntegracao = model.UsuarioIntegracao;
            this.PsIntegracao = model.PsIntegracao;

            // Convert.ToBase64String throws ArgumentNullException on a null array, so the logo is
            // only converted when one is stored. LogoDisplay stays null otherwise.
            if(model.Logo != null)
            {
                var logo = Convert.ToBase64String(model.Logo);
                // The MIME type is always given as PNG, whatever format the bytes actually hold.
                var imgSrc = String.Format("data:image/png;base64,{0}", logo);
                this.LogoDisplay = imgSrc;
            }

            if(model.ImagemFundo != null)
            {
                var imagemFundo = Convert.ToBase64String(model.ImagemFundo);
                var imgFundo = String.Format("data:image/png;base64,{0}", imagemFundo);
                this.ImagemFundoDisplay = imgFundo;
            }

            // This runs after PrazoVencimentoSenha is assigned above, because the mapping reads
            // that property. Called earlier, it would see 0 and return the default label.
            this.PrazoVencimentoSenhaDescricao = DeParaVencimentoSenha();

            // A null flag on the model is shown as unchecked.
            this.HabilitarNotificacaoIntegracao = model.HabilitarNotificacaoIntegracao ?? false;

            this.NotificacaoIntegracao = model.NotificacaoIntegracao;
        }

        /// <summary>
        /// Maps the stored code to its label. For example, 4 gives "90 dias". Code 1, and any value
        /// outside 2 to 6 such as 0, gives "Sem Vencimento".
        /// </summary>
        private string DeParaVencimentoSenha()
        {
            switch (this.PrazoVencimentoSenha)
            {
                case 1:
                    return "Sem Vencimento";
                case 2:
                    return "30 dias";
                case 3:
                    return "60 dias";
                case 4:
                    return "90 dias";
                case 5:
                    return "180 dias";
                case 6:
                    return "365 dias";
                default:
                    return "Sem Vencimento";

            }
        }

        public DadosParametros ConverToModel()
        {
            // Starts from the bytes kept from the loaded record, which can be null when no logo
            // was stored. A posted file replaces them.
            var logoInArray = LogoBytes;
            if(this.Logo != null)
            {
                // The buffer is sized from the full length of the upload stream and filled by a
                // single Read starting at offset 0.
                logoInArray = new byte[this.Logo.InputStream.Length];

                this.Logo.InputStream.Read(logoInArray, 0, logoInArray.Length);
            }

            // Unlike the logo, a background with no stored bytes becomes an empty array rather
            // than null.
            var imagemFundoArray = this.ImagemFundoBytes ?? Array.Empty<byte>();
            if(this.ImagemFundo != null)
            {
                imagemFundoArray = new byte[this.ImagemFundo.InputStream.Length];

                this.ImagemFundo.InputStream.Read(imagemFundoArray, 0, imagemFundoArray.Length);
            }

            // Only the image bytes go into the model. The display strings and the posted file
            // objects are not carried over.
            var dadosParametros = new DadosParametros
            {
                Id = this.Id,
                Cnpj = this.Cnpj,
                Disclaimer = this.Disclaimer,
                RazaoSocial = this.RazaoSocial,
                Logo = logoInArray,
                ImagemFundo = imagemFundoArray,
                PercentualAlerta = this.PercentualAlerta,
                PrazoVencimentoSenha = this.PrazoVencimentoSenha,
                HabilitarNotificacaoIntegracao = this.HabilitarNotificacaoIntegracao,
                NotificacaoIntegracao = this.NotificacaoIntegracao,
                UsuarioIntegracao = this.UsuarioIntegracao,
                PsIntegracao = this.PsIntegracao
            };

            return dadosParametros;
        }
    }
}
