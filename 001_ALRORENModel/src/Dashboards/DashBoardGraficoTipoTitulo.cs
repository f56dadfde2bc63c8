/*
 * One labelled decimal value per IdCarteira and DataPosicao. Titulo starts null despite its
 * non-nullable type, so it must be set before use.
 */
using System;
using System.ComponentModel.DataAnnotations.Schema;

namespace ALROREN.Model.Dashboards
{
    public class DashBoardGraficoTipoTitulo: BaseModel
    {
        public Guid Guid { get; set; }
        public int IdCarteira { get; set; }
        public DateTime DataPosicao { get; set; }
        public decimal Valor { get; set; }
        public string Titulo { get; set; } = null!;
    }
}
