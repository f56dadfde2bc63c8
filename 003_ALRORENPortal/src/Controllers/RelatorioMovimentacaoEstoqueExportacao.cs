/*
 * Plain property holder for one report export: its Guid, the IdCarteira and DataBase values, an
 * Excel flag and a byte payload.
 */
using ALROREN.Model;
using System.Web;
using System.Web.Mvc;
using System;

namespace ALROREN.Portal.Controllers
{
    public class RelatorioMovimentacaoEstoqueExportacao
    {
        public Guid Guid { get; set; }
        public int IdCarteira { get; set; }
        public DateTime DataBase { get; set; }
        public bool Excel { get; set; }
        public byte[] Bytes { get; set; }
    }
}
