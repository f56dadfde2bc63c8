/*
 * Carries the outcome of one console command: its kind, success or the database message, columns
 * and rows for reads, the affected count, the elapsed time and the start time.
 */
using System;
using System.Collections.Generic;

namespace EvraTix.Ferramentas
{
    /// <summary>
    /// Resultado de um comando do console SQL (QueryAnalyserNegocio.ExecutarQuery).
    /// </summary>
    public class QueryAnalyserResultado
    {
        public bool Success { get; set; }
        public string CommandType { get; set; }
        /// <summary>
        /// The number of rows returned for SELECT or WITH, and the affected rows for other
        /// commands.
        /// </summary>
        public int RowsAffected { get; set; }
        /// <summary>
        /// Both lists start empty and stay empty for failed commands and non-read commands.
        /// </summary>
        public List<string> Columns { get; set; } = new List<string>();
        public List<Dictionary<string, object>> Results { get; set; } = new List<Dictionary<string, object>>();
        public string ErrorMessage { get; set; }
        public long ExecutionTimeMs { get; set; }
        public DateTime ExecutedAt { get; set; }
    }
}
