/*
 * Inserts, lists, updates and deletes TipoCliente rows through UtilsBd, one connection per
 * command. The list and delete build their WHERE clause from optional filters. The list decides
 * its filters from the Has* flags on ConfiguracaoDTO, while the delete decides from the parameters
 * present in the list. The parameter values always come from the list.
 */
using System;
using System.Collections.Generic;
using Torrinia.DataBase.DTO;
using Torrinia.DTO;
using Torrinia.Utilitarios;

namespace Torrinia.DAO
{
    /// <summary>
    /// Classe utilizada para acessar a tabela TipoCliente no banco de dados
    /// </summary>
    public class TipoClienteDAO
    {
        public void InserirTipoCliente(List<ParamDTO> listParamDTO, ConfiguracaoDTO configuracaoDTO)
        {
            new UtilsBd().ExecutarComando("INSERT INTO TipoCliente (NomeTipoCliente, FlagAtivoTipoCliente, DtHrCadTipoCliente, CodEmpr) " +
                "VALUES (@NomeTipoCliente, @FlagAtivoTipoCliente, @DtHrCadTipoCliente, @CodEmpr)", listParamDTO, configuracaoDTO);
        }

        /// <summary>
        /// The select adds each filter only when the matching Has* flag on the configuration is
        /// set, and the parameter must then be present. It returns rows ordered by CodTipoCliente.
        /// </summary>
        public List<TipoClienteDTO> SelecionarTodosTiposClientes(List<ParamDTO> listParamDTO, ConfiguracaoDTO configuracaoDTO)
        {
            string sql = "SELECT * FROM TipoCliente WHERE 1 = 1" +
                (configuracaoDTO.HasCodEmpr ? " AND CodEmpr = @CodEmpr" : "") +
                (configuracaoDTO.HasCodTipoCliente ? " AND CodTipoCliente = @CodTipoCliente" : "");

            return new UtilsBd().RetornarLista(sql + " ORDER BY CodTipoCliente", listParamDTO, configuracaoDTO, row => new TipoClienteDTO()
            {
                CodTipoCliente = Convert.ToInt32(row["CodTipoCliente"]),
                NomeTipoCliente = row["NomeTipoCliente"].ToString(),
                FlagAtivoTipoCliente = Convert.ToBoolean(row["FlagAtivoTipoCliente"]),
                DtHrCadTipoCliente = row["DtHrCadTipoCliente"] as DateTime? ?? DateTime.MinValue,
                CodEmpr = Convert.ToInt32(row["CodEmpr"])
            });
        }

        public void DeletarTipoCliente(List<ParamDTO> listParamDTO, ConfiguracaoDTO configuracaoDTO)
        {
            UtilsBd utilsBd = new UtilsBd();

            // Unlike the select, each filter here depends on whether its parameter is in the list.
            // With neither @CodEmpr nor @CodTipoCliente present, only "1 = 1" remains and the
            // command applies to every row of the table.
            string sql = "DELETE FROM TipoCliente WHERE 1 = 1" +
                (utilsBd.ExisteParametro(listParamDTO, "@CodEmpr") ? " AND CodEmpr = @CodEmpr" : "") +
                (utilsBd.ExisteParametro(listParamDTO, "@CodTipoCliente") ? " AND CodTipoCliente = @CodTipoCliente" : "");

            utilsBd.ExecutarComando(sql, listParamDTO, configuracaoDTO);
        }

        public void AlterarTipoCliente(List<ParamDTO> listParamDTO, ConfiguracaoDTO configuracaoDTO)
        {
            // Changes only the name and the active flag. The registration date and the company
            // stay as inserted.
            new UtilsBd().ExecutarComando("UPDATE TipoCliente SET NomeTipoCliente = @NomeTipoCliente, FlagAtivoTipoCliente = @FlagAtivoTipoCliente WHERE CodTipoCliente = @CodTipoCliente", listParamDTO, configuracaoDTO);
        }
    }
}
