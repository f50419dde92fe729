/*
 * Reads and writes the Tarefa table through UtilsBd: writes use ExecutarComando, and reads use
 * RetornarLista with MapearTarefa turning each row into a TarefaDTO. SelecionarTodasTarefas and
 * DeletarTarefa choose their WHERE clauses from the Has flags of ConfiguracaoDTO, while the other
 * methods use fixed clauses or the parameter names in the list. The SQL only names parameters, so
 * the caller's list must carry every name the text uses.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using Torrinia.DataBase.DTO;
using Torrinia.DTO;
using Torrinia.Utilitarios;

namespace Torrinia.DAO
{
    /// <summary>
    /// Classe utilizada para acessar a tabela Tarefa no banco de dados
    /// </summary>
    public class TarefaDAO
    {
        public void InserirTarefa(List<ParamDTO> listParamDTO, ConfiguracaoDTO configuracaoDTO)
        {
            // All twelve @ names must be in the list, and CodTarefa is not among the columns
            // inserted.
            new UtilsBd().ExecutarComando("INSERT INTO Tarefa (DescricaoTarefa, CodCli, FlagFinalizadaTarefa, DtHrCadTarefa, DtHrCheckIn, DtHrCheckOut, DescricaoServico, CodFunc, Observacoes, CodEmpr, StatusTarefa, CodTarefaMotivo) " +
                "VALUES (@DescricaoTarefa, @CodCli, @FlagFinalizadaTarefa, @DtHrCadTarefa, @DtHrCheckIn, @DtHrCheckOut, @DescricaoServico, @CodFunc, @Observacoes, @CodEmpr, @StatusTarefa, @CodTarefaMotivo)", listParamDTO, configuracaoDTO);
        }

        public List<TarefaDTO> SelecionarTodasTarefas(List<ParamDTO> listParamDTO, ConfiguracaoDTO configuracaoDTO)
        {
            // Each set flag adds its clause and needs its parameter in the list, and
            // HasDtHrCadTarefa needs both @DataInicial and @DataFinal. With no flag set, only 1 =
            // 1 remains and every row is returned.
            string sql = "SELECT * FROM Tarefa WHERE 1 = 1" +
                (configuracaoDTO.HasCodEmpr ? " AND CodEmpr = @CodEmpr" : "") +
                (configuracaoDTO.HasCodTarefa ? " AND CodTarefa = @CodTarefa" : "") +
                (configuracaoDTO.HasCodFunc ? " AND CodFunc = @CodFunc" : "") +
                (configuracaoDTO.HasDtHrCadTarefa ? " AND DtHrCadTarefa BETWEEN @DataInicial AND @DataFinal" : "");

            return new UtilsBd().RetornarLista(sql + " ORDER BY CodTarefa", listParamDTO, configuracaoDTO, MapearTarefa);
        }

        public void DeletarTarefa(List<ParamDTO> listParamDTO, ConfiguracaoDTO configuracaoDTO)
        {
            // With neither flag set, the condition is only 1 = 1, which matches every row of
            // Tarefa.
            string sql = "DELETE FROM Tarefa WHERE 1 = 1" +
                (configuracaoDTO.HasCodEmpr ? " AND CodEmpr = @CodEmpr" : "") +
                (configuracaoDTO.HasCodTarefa ? " AND CodTarefa = @CodTarefa" : "");

            new UtilsBd().ExecutarComando(sql, listParamDTO, configuracaoDTO);
        }

        public void AtualizarTarefa(List<ParamDTO> listParamDTO, ConfiguracaoDTO configuracaoDTO)
        {
            // Every column except CodTarefa and CodEmpr is overwritten, so the list must carry
            // values for all of them. @CodTarefa selects the row and CodEmpr is left unchanged.
            new UtilsBd().ExecutarComando("UPDATE Tarefa SET DescricaoTarefa = @DescricaoTarefa, CodCli = @CodCli, FlagFinalizadaTarefa = @FlagFinalizadaTarefa, DtHrCadTarefa = @DtHrCadTarefa, " +
                "DtHrCheckIn = @DtHrCheckIn, DtHrCheckOut = @DtHrCheckOut, DescricaoServico = @DescricaoServico, CodFunc = @CodFunc, Observacoes = @Observacoes, " +
                "StatusTarefa = @StatusTarefa, CodTarefaMotivo = @CodTarefaMotivo WHERE CodTarefa = @CodTarefa", listParamDTO, configuracaoDTO);
        }

        /// <summary>
        /// Tarefas da empresa cujos funcionários têm usuário com o perfil informado
        /// </summary>
        public List<TarefaDTO> RetornarTarefasPorPerfil(List<ParamDTO> listParamDTO, ConfiguracaoDTO configuracaoDTO)
        {
            // A task comes back once for each user of its employee that has @CodPerfil, so an
            // employee with two such users yields each task twice.
            return new UtilsBd().RetornarLista("SELECT t.* FROM Tarefa t INNER JOIN Usuario u ON u.CodFunc = t.CodFunc " +
                "WHERE t.CodEmpr = @CodEmpr AND u.CodPerfil = @CodPerfil ORDER BY t.CodTarefa", listParamDTO, configuracaoDTO, MapearTarefa);
        }

        /// <summary>
        /// Tarefas da empresa dos funcionários do gestor (@CodFunc0, @CodFunc1, ...)
        /// </summary>
        public List<TarefaDTO> ListarTarefasPorGestor(List<ParamDTO> listParamDTO, ConfiguracaoDTO configuracaoDTO)
        {
            //O NULL mantém o IN válido quando o gestor não tem funcionários
            string funcionarios = string.Concat(listParamDTO.Where(p => p.NomeParametro.StartsWith("@CodFunc")).Select(p => ", " + p.NomeParametro));

            // Any parameter whose name starts with @CodFunc is included, so @CodFunc0 and
            // @CodFunc1 give IN (NULL, @CodFunc0, @CodFunc1). With no such parameters, NULL
            // matches no row and the result is empty.
            return new UtilsBd().RetornarLista("SELECT * FROM Tarefa WHERE CodEmpr = @CodEmpr AND CodFunc IN (NULL" + funcionarios + ") ORDER BY CodTarefa", listParamDTO, configuracaoDTO, MapearTarefa);
        }

        /// <summary>
        /// Integer columns must be non-NULL, because Convert.ToInt32 throws on DBNull. NULL dates
        /// become DateTime.MinValue, which ConverterParaFormatoDataBanco turns back into NULL when
        /// written.
        /// </summary>
        private TarefaDTO MapearTarefa(DataRow row)
        {
            return new TarefaDTO()
            {
                CodTarefa = Convert.ToInt32(row["CodTarefa"]),
                DescricaoTarefa = row["DescricaoTarefa"].ToString(),
                CodCli = Convert.ToInt32(row["CodCli"]),
                FlagFinalizadaTarefa = Convert.ToInt32(row["FlagFinalizadaTarefa"]),
                DtHrCadTarefa = row["DtHrCadTarefa"] as DateTime? ?? DateTime.MinValue,
                DtHrCheckIn = row["DtHrCheckIn"] as DateTime? ?? DateTime.MinValue,
                DtHrCheckOut = row["DtHrCheckOut"] as DateTime? ?? DateTime.MinValue,
                DescricaoServico = row["DescricaoServico"].ToString(),
                CodFunc = Convert.ToInt32(row["CodFunc"]),
                Observacoes = row["Observacoes"].ToString(),
                CodEmpr = Convert.ToInt32(row["CodEmpr"]),
                StatusTarefa = Convert.ToInt32(row["StatusTarefa"]),
                CodTarefaMotivo = Convert.ToInt32(row["CodTarefaMotivo"])
            };
        }
    }
}
