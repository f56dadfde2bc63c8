/*
 * Builds the request that creates a document from one uploaded PDF and the signers listed on a
 * DocumentoCedenteGrafenoDto. CriarDocumento turns each entry of Assinantes into a SIGNER flow
 * action. It points the single file at the upload's Id, so the upload must finish first. The
 * nested FileItem, FlowAction and UserItem types shape the JSON body.
 */
using ALROREN.Model.Integracao.Grafeno.Responses.Documentos;
using System;
using System.Collections.Generic;
using System.Text.Json.Serialization;

namespace ALROREN.Model.Integracao.Grafeno.Requests.Documentos
{
    public class CriarDocumentoRequestGrafeno
    {
        public List<FileItem> Files { get; set; }
        public List<FlowAction> FlowActions { get; set; }

        /// <summary>
        /// Reads nothing from the current instance and returns a new object. A null
        /// documentoCedente, Assinantes list or uploadResponse ends in a NullReferenceException.
        /// </summary>
        public CriarDocumentoRequestGrafeno CriarDocumento(DocumentoCedenteGrafenoDto documentoCedente,
            UploadResponseGrafeno uploadResponse)
        {

            List<FlowAction> assinantes = new List<FlowAction>();

            foreach (var assinantesCedente in documentoCedente.Assinantes)
            {
                // Every signer gets Step 1, so all sign in the same step. Two entries yield two
                // actions, both at Step 1, and an empty list yields no actions.
                assinantes.Add(new FlowAction()
                {
                    AllowElectronicSignature = true,
                    Type = "SIGNER",
                    Step = 1,
                    User = new UserItem()
                    {
                        Name = assinantesCedente.NomeCedente,
                        Identifier = assinantesCedente.CpfCnpjCedente,
                        Email = assinantesCedente.EmailCedente
                    }
                });
            }

            return new CriarDocumentoRequestGrafeno()
            {
                Files = new List<FileItem>()
                {
                    new FileItem()
                    {
                        // NomeDocumento fills both DisplayName and Name.
                        DisplayName = documentoCedente.NomeDocumento,
                        Id = uploadResponse.Id,
                        Name = documentoCedente.NomeDocumento,
                        ContentType = "application/pdf"
                    }
                },
                FlowActions = assinantes
            };
        }



        public class FileItem
        {
            public string DisplayName { get; set; }
            public string Id { get; set; }
            public string Name { get; set; }
            public string ContentType { get; set; }
        }

        public class FlowAction
        {
            public bool AllowElectronicSignature { get; set; }
            public string Type { get; set; }
            public int Step { get; set; }
            public UserItem User { get; set; }
        }

        public class UserItem
        {
            public string Name { get; set; }
            public string Identifier { get; set; }
            public string Email { get; set; }
        }
    }
}
