/*
 * Pairs a FiltroDadosCalculadosModel filter with a Guid in a plain class of two settable
 * properties. It only holds data and has no behavior of its own.
 */
using System;
using System.Web;
using System.Web.UI;
using Atlas.Rec.Utils.Utils;
using ALROREN.Model;
using ALROREN.Model.ViewModel;
using EvraTix;
using Microsoft.Reporting.WebForms;
using System.Web.Hosting;
using System.Web.Mvc;
using System.IO.Compression;
using Newtonsoft.Json;

namespace ALROREN.Portal.Controllers
{
    public class ExportarMovimentacao
    {
        public FiltroDadosCalculadosModel Filtro { get; set; }

        public Guid Guid { get; set; }
    }
}
