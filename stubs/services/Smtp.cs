// Minimal SMTP server standing in for the mail relay: accepts HELO/EHLO, MAIL FROM, RCPT TO, DATA,
// RSET, NOOP and QUIT on 127.0.0.1 and writes each message, as received, to <data>/mail/*.eml.
using System.Net;
using System.Net.Sockets;
using System.Text;

namespace Services;

public static class Smtp
{
    public static void Iniciar(int porta, string pasta)
    {
        Directory.CreateDirectory(pasta);
        var ouvinte = new TcpListener(IPAddress.Loopback, porta);
        ouvinte.Start();
        _ = Task.Run(async () =>
        {
            while (true)
            {
                var cliente = await ouvinte.AcceptTcpClientAsync();
                _ = Task.Run(() => Atender(cliente, pasta));
            }
        });
    }

    private static async Task Atender(TcpClient cliente, string pasta)
    {
        using (cliente)
        {
            var fluxo = cliente.GetStream();
            var leitor = new StreamReader(fluxo, Encoding.UTF8);
            var escritor = new StreamWriter(fluxo, new UTF8Encoding(false)) { NewLine = "\r\n", AutoFlush = true };
            await escritor.WriteLineAsync("220 127.0.0.1 SMTP stand-in");
            string remetente = null;
            var destinatarios = new List<string>();
            string linha;
            while ((linha = await leitor.ReadLineAsync()) != null)
            {
                // Only the first four characters pick the command, so the FROM: and TO: keywords
                // and the address syntax are never checked; RFC 5321 has a server answer 501 to
                // bad arguments.
                var comando = linha.Length >= 4 ? linha[..4].ToUpperInvariant() : linha.ToUpperInvariant();
                switch (comando)
                {
                    case "EHLO":
                    case "HELO":
                        await escritor.WriteLineAsync("250 127.0.0.1");
                        break;
                    case "MAIL":
                        remetente = linha[(linha.IndexOf(':') + 1)..].Trim();
                        destinatarios.Clear();
                        await escritor.WriteLineAsync("250 OK");
                        break;
                    case "RCPT":
                        // RCPT is accepted even before MAIL here, whereas RFC 5321 has a server
                        // answer 503 to commands sent out of sequence.
                        destinatarios.Add(linha[(linha.IndexOf(':') + 1)..].Trim());
                        await escritor.WriteLineAsync("250 OK");
                        break;
                    case "DATA":
                        if (remetente == null || destinatarios.Count == 0)
                        {
                            await escritor.WriteLineAsync("503 MAIL FROM and RCPT TO first");
                            break;
                        }
                        await escritor.WriteLineAsync("354 End data with <CR><LF>.<CR><LF>");
                        var mensagem = new StringBuilder();
                        mensagem.Append("X-Envelope-From: ").Append(remetente).Append("\r\n");
                        mensagem.Append("X-Envelope-To: ").Append(string.Join(", ", destinatarios)).Append("\r\n");
                        while ((linha = await leitor.ReadLineAsync()) != null && linha != ".")
                            mensagem.Append(linha.StartsWith("..") ? linha[1..] : linha).Append("\r\n");
                        var arquivo = Path.Combine(pasta, $"{DateTime.Now:yyyyMMdd-HHmmss-fff}-{Guid.NewGuid():N}.eml");
                        await File.WriteAllTextAsync(arquivo, mensagem.ToString());
                        remetente = null;
                        destinatarios.Clear();
                        await escritor.WriteLineAsync("250 OK: queued as " + Path.GetFileName(arquivo));
                        break;
                    case "RSET":
                        remetente = null;
                        destinatarios.Clear();
                        await escritor.WriteLineAsync("250 OK");
                        break;
                    case "NOOP":
                        await escritor.WriteLineAsync("250 OK");
                        break;
                    case "QUIT":
                        await escritor.WriteLineAsync("221 Bye");
                        return;
                    default:
                        await escritor.WriteLineAsync("502 Command not implemented");
                        break;
                }
            }
        }
    }
}
