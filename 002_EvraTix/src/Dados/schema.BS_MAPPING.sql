-- Banco BS_MAPPING: o mapeamento de clientes que a integração de pessoas (IntegracaoPessoa) e a
-- exportação do cadastro de cotistas (ClienteComplemento) leem pela segunda conexão do arquivo da
-- tela Config, e por nome de três partes ([BS_MAPPING].[dbo].…). No banco de origem ECD_VW_* são
-- views; aqui são tabelas com as colunas que as consultas leem.

CREATE TABLE [ECD_VW_CLIENT] (
    [CPF_CNPJ] nvarchar(max) NULL,
    [DataAlteracao] datetime NULL
);
GO

CREATE TABLE [ECD_VW_DISTRIBUTOR] (
    [CPF_CNPJ] nvarchar(max) NULL
);
GO

CREATE TABLE [ECD_VW_MANAGER] (
    [CGC_CPF] nvarchar(max) NULL
);
GO
