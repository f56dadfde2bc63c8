/*
 * Reads and writes ConfiguracaoSistema rows with Dapper over plain SQL. Each method opens its own
 * SqlConnection from the SAT connection string, which is read when the instance is created. The
 * connection closes before the method returns, so no connection outlives a call and Dispose has
 * nothing to release.
 */
using Dapper;
using EvraTix.Helpers;
using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Linq;

namespace EvraTix.Cadastros
{
    /// <summary>
    /// Configurações por sistema e cliente (tabela ConfiguracaoSistema da base SAT).
    /// </summary>
    public class ConfiguracaoSistemaNegocio : IDisposable
    {
        private readonly string connStrSAT = ConnectionStringHelper.GetAtlasSATConnectionString();

        public void Dispose()
        {
        }

        public List<string> ListarClientes(string sistema)
        {
            using (var conn = new SqlConnection(connStrSAT))
            {
                // Returns the distinct client names for the system, sorted, skipping rows without
                // a client.
                return conn.Query<string>("select distinct Cliente from ConfiguracaoSistema where Sistema = @sistema and Cliente is not null order by Cliente",
                                          new { sistema }).ToList();
            }
        }

        /// <summary>
        /// As configurações do sistema; com cliente, só as dele.
        /// </summary>
        public List<ConfiguracaoSistemaModel> Listar(string sistema, string cliente)
        {
            using (var conn = new SqlConnection(connStrSAT))
            {
                // A null cliente makes "@cliente is null" true and returns every client's rows; an
                // empty string still filters to Cliente = ''.
                return conn.Query<ConfiguracaoSistemaModel>("select Id, Sistema, Cliente, Chave, Valor, Ativo from ConfiguracaoSistema " +
                                                            "where Sistema = @sistema and (@cliente is null or Cliente = @cliente) order by Cliente, Chave",
                                                            new { sistema, cliente }).ToList();
            }
        }

        public ConfiguracaoSistemaModel Obter(int id)
        {
            using (var conn = new SqlConnection(connStrSAT))
            {
                // Returns null when no row has the id.
                return conn.Query<ConfiguracaoSistemaModel>("select Id, Sistema, Cliente, Chave, Valor, Ativo from ConfiguracaoSistema where Id = @id",
                                                            new { id }).FirstOrDefault();
            }
        }

        /// <summary>
        /// Grava e retorna o Id novo.
        /// </summary>
        public int? Criar(ConfiguracaoSistemaModel model)
        {
            using (var conn = new SqlConnection(connStrSAT))
            {
                // The insert and scope_identity() run in one batch on the same connection, so the
                // returned value is the identity generated by this insert.
                return conn.ExecuteScalar<int?>("insert into ConfiguracaoSistema (Sistema, Cliente, Chave, Valor, Ativo) values (@Sistema, @Cliente, @Chave, @Valor, @Ativo); " +
                                                "select cast(scope_identity() as int)", model);
            }
        }

        public bool Atualizar(ConfiguracaoSistemaModel model)
        {
            using (var conn = new SqlConnection(connStrSAT))
            {
                // Every column is overwritten from the model, matched by Id; returns false when no
                // row matched.
                return conn.Execute("update ConfiguracaoSistema set Sistema = @Sistema, Cliente = @Cliente, Chave = @Chave, Valor = @Valor, Ativo = @Ativo where Id = @Id", model) > 0;
            }
        }

        public bool Excluir(int id)
        {
            using (var conn = new SqlConnection(connStrSAT))
            {
                // False means no row had that id.
                return conn.Execute("delete from ConfiguracaoSistema where Id = @id", new { id }) > 0;
            }
        }
    }
}
