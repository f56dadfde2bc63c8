/*
 * Tracks a background import in a process-wide dictionary, keyed by the string the screen polls
 * with. Criar registers a new instance, replacing any instance under the same key. The worker then
 * updates the counters and the log, Obter reads the instance back and Remover drops it. Nothing
 * here removes entries on its own.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;

namespace EvraTix.Helpers
{
    /// <summary>
    /// Progresso de uma importação em segundo plano, guardado em memória pela chave que a tela consulta.
    /// </summary>
    public class ProgressoImportacao
    {
        /// <summary>
        /// The dictionary is static, so entries last for the life of the process and every request
        /// in it shares them.
        /// </summary>
        private static readonly ConcurrentDictionary<string, ProgressoImportacao> _progressos = new ConcurrentDictionary<string, ProgressoImportacao>();

        private readonly DateTime _inicio = DateTime.Now;

        public int TotalRegistros { get; set; }
        public int RegistrosProcessados { get; set; }
        public string EtapaAtual { get; set; }
        public bool Concluido { get; set; }
        public bool Erro { get; set; }
        public string MensagemErro { get; set; }
        public List<string> Log { get; } = new List<string>();

        public int Percentual
        {
            get
            {
                if (Concluido) return 100;
                if (TotalRegistros <= 0) return 0;
                // Integer division truncates: 37 of 120 gives 3700 / 120 = 30. The cap at 100
                // covers a processed count above the total.
                return Math.Min(100, RegistrosProcessados * 100 / TotalRegistros);
            }
        }

        public string TempoDecorrido => (DateTime.Now - _inicio).ToString(@"hh\:mm\:ss");

        public void AdicionarLog(string mensagem)
        {
            // Appends are serialized by locking the list itself, and each entry is prefixed with
            // the local time.
            lock (Log)
            {
                Log.Add($"{DateTime.Now:HH:mm:ss} - {mensagem}");
            }
        }

        public static ProgressoImportacao Criar(string chave, int totalRegistros)
        {
            var progresso = new ProgressoImportacao { TotalRegistros = totalRegistros, EtapaAtual = "Iniciando..." };
            _progressos[chave] = progresso;
            return progresso;
        }

        public static ProgressoImportacao Obter(string chave)
        {
            ProgressoImportacao progresso;
            // A null key returns null, where the dictionary itself would throw on a null key.
            return chave != null && _progressos.TryGetValue(chave, out progresso) ? progresso : null;
        }

        public static void Remover(string chave)
        {
            ProgressoImportacao progresso;
            if (chave != null) _progressos.TryRemove(chave, out progresso);
        }
    }
}
