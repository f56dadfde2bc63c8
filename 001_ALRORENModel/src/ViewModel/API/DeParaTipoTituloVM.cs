using Swashbuckle.AspNetCore.Annotations;
using System;

namespace ALROREN.Model.ViewModel.API
{
    /// <summary>
    /// Title type mapping without a portfolio id.
    /// </summary>
    public class DeParaTipoTituloVM
    {
        [SwaggerSchema(Description = "Data e hora para a previsão")]
        public Guid Guid { get; set; }
        public string TipoTitulo { get; set; }
        public string Codigo { get; set; }
    }
}
