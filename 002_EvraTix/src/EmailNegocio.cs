using System.Configuration;
using System.Net.Mail;
using System.Threading.Tasks;

namespace EvraTix
{
    /// <summary>
    /// Envio de e-mail por SMTP. Servidor e porta nos appSettings "SmtpHost" e "SmtpPort",
    /// remetente em "EmailRemetente". Vários destinatários vão separados por ";" ou ",".
    /// </summary>
    public class EmailNegocio
    {
        public async Task SendEmailSmtp(string destinatario, string assunto, string corpo, bool isHtml)
        {
            using (var mensagem = new MailMessage())
            using (var smtp = new SmtpClient(ConfigurationManager.AppSettings["SmtpHost"], int.Parse(ConfigurationManager.AppSettings["SmtpPort"] ?? "25")))
            {
                mensagem.From = new MailAddress(ConfigurationManager.AppSettings["EmailRemetente"]);
                mensagem.To.Add(destinatario.Replace(';', ','));
                mensagem.Subject = assunto;
                mensagem.Body = corpo;
                mensagem.IsBodyHtml = isHtml;

                await smtp.SendMailAsync(mensagem);
            }
        }
    }
}
