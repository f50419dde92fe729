/*
 * Runs the insert, update and select commands on TarefaMotivo through UtilsBd, each on its own
 * connection. Callers build the parameter list beforehand, and the parameter names must match the
 * placeholders in the SQL. In the select, the Has* flags on ConfiguracaoDTO decide which filters
 * are added, while the values come from the list.
 */
using System;
using System.Collections.Generic;
using Torrinia.DataBase.DTO;
using Torrinia.DTO;
using Torrinia.Utilitarios;

namespace Torrinia.DAO
{
    /// <summary>
    /// Classe utilizada para acessar a tabela TarefaMotivo no banco de dados
    /// </summary>
    public class TarefaMotivoDAO
    {
        public void InserirTarefaMotivo(List<ParamDTO> listParamDTO, ConfiguracaoDTO configuracaoDTO)
        {
            // Ativo is always written as 1. The company value comes from the parameter @CodEmp but
            // is stored in column CodEmpr.
            new UtilsBd().ExecutarComando("INSERT INTO TarefaMotivo (Descricao, CodEmpr, Ativo, DtCreate) VALUES (@Descricao, @CodEmp, 1, @DtCreate)", listParamDTO, configuracaoDTO);
        }

        public void AlterarTarefaMotivo(List<ParamDTO> listParamDTO, ConfiguracaoDTO configuracaoDTO)
        {
            // Rewrites the description and the active flag, and stamps DtUpdate, on the one row
            // whose id is @CodTarefaMotivo.
            new UtilsBd().ExecutarComando("UPDATE TarefaMotivo SET Descricao = @Descricao, Ativo = @Ativo, DtUpdate = @DtUpdate WHERE CodTarefaMotivo = @CodTarefaMotivo", listParamDTO, configuracaoDTO);
        }

        public List<TarefaMotivoDTO> SelecionarTodosTarefaMotivo(List<ParamDTO> listParamDTO, ConfiguracaoDTO configuracaoDTO)
        {
            // "1 = 1" lets each optional filter begin with AND. With both flags false, rows of
            // every company are returned. With a flag true, the matching parameter must be in the
            // list.
            string sql = "SELECT * FROM TarefaMotivo WHERE 1 = 1" +
                (configuracaoDTO.HasCodTarefaMotivo ? " AND CodTarefaMotivo = @CodTarefaMotivo" : "") +
                (configuracaoDTO.HasCodEmpr ? " AND CodEmpr = @CodEmpr" : "");

            // Rows come back ordered by id. Column CodEmpr is mapped to the property CodEmp.
            return new UtilsBd().RetornarLista(sql + " ORDER BY CodTarefaMotivo", listParamDTO, configuracaoDTO, row => new TarefaMotivoDTO()
            {
                CodTarefaMotivo = Convert.ToInt32(row["CodTarefaMotivo"]),
                Descricao = row["Descricao"].ToString(),
                CodEmp = Convert.ToInt32(row["CodEmpr"]),
                Ativo = Convert.ToBoolean(row["Ativo"])
            });
        }
    }
}
