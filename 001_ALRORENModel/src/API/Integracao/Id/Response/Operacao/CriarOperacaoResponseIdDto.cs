/*
 * Two response shapes: a plain Result with a TransactionId, and an error envelope with Code,
 * Success, Errors and a Model. That Model has a nullable Id and an object Result, so any JSON
 * value fits there.
 */
using System;
using System.Collections.Generic;

namespace ALROREN.Model.API.Integracao.Id.Response.Operacao
{
    public class CriarOperacaoResponseIdDto
    {
        public string Result { get; set; }
        public string TransactionId { get; set; }
    }

    public class CriarOperacaoResponseErroIdDto
    {
        public int Code { get; set; }
        public bool Success { get; set; }
        public CriarOperacaoResponseItemIdDto Model { get; set; }
        public List<string> Errors { get; set; }
    }

    public class CriarOperacaoResponseItemIdDto
    {
        public Int32? Id { get; set; }
        public Object Result { get; set; }

    }
}
