/*
 * Pairs a FiltroDadosCalculadosModel filter with a Guid in one object of settable properties,
 * holding no logic of its own.
 */
using Atlas.Rec.Utils;
using Microsoft.Reporting.WebForms;
using Newtonsoft.Json;
using ALROREN.Model;
using EvraTix;
using System;
using System.Web;
using System.Web.Mvc;
using ALROREN.Portal.Models;
using EnumStringValues;

namespace ALROREN.Portal.Controllers
{
    public class ExportarConsultaDiaria
    {
        public FiltroDadosCalculadosModel Filtro { get; set; }
        public Guid Guid { get; set; } 
    }
}
