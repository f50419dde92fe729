/*
 * Builds the refund and task report queries, which always filter on the @DataInicial to @DataFinal
 * range and add an AND clause only for each optional parameter found in the list. The text and the
 * same list go to UtilsBd.RetornarTabela, which binds every entry and fills a DataTable.
 */
using System.Collections.Generic;
using System.Data;
using Torrinia.DataBase.DTO;
using Torrinia.DTO;
using Torrinia.Utilitarios;

namespace Torrinia.DAO
{
    /// <summary>
    /// Classe utilizada para consultar os dados dos relatórios de reembolso e de tarefas
    /// </summary>
    public class RelatorioDAO
    {
        public DataTable RetornarReembolsos(List<ParamDTO> listParamDTO, ConfiguracaoDTO configuracaoDTO)
        {
            UtilsBd utilsBd = new UtilsBd();

            // The company filter uses the employee's CodEmpr rather than a column of
            // ReembolsoDespesa, and BETWEEN includes both end dates.
            string sql = "SELECT f.CodFunc, f.NomeFunc, r.DtHrCadReembolsoDespesa, d.NomeDespesa, r.FlagAutorizado, r.Pago, r.ValorDespesa " +
                "FROM ReembolsoDespesa r INNER JOIN Funcionario f ON f.CodFunc = r.CodFunc INNER JOIN TipoDespesa d ON d.CodTipoDespesa = r.CodTipoDespesa " +
                "WHERE r.DtHrCadReembolsoDespesa BETWEEN @DataInicial AND @DataFinal" +
                (utilsBd.ExisteParametro(listParamDTO, "@CodEmpr") ? " AND f.CodEmpr = @CodEmpr" : "") +
                (utilsBd.ExisteParametro(listParamDTO, "@CodFunc") ? " AND r.CodFunc = @CodFunc" : "");

            // Every entry in the list is bound, even entries that no clause uses.
            return utilsBd.RetornarTabela(sql + " ORDER BY r.DtHrCadReembolsoDespesa", listParamDTO, configuracaoDTO);
        }

        public DataTable RetornarTarefas(List<ParamDTO> listParamDTO, ConfiguracaoDTO configuracaoDTO)
        {
            UtilsBd utilsBd = new UtilsBd();

            // The LEFT JOIN keeps tasks with no matching client, leaving NReduzCli NULL. If
            // @FlagFinalizadaTarefa is in the list, only that status is returned; if it is absent,
            // both statuses are returned.
            string sql = "SELECT t.CodTarefa, t.DescricaoTarefa, t.FlagFinalizadaTarefa, f.NomeFunc, t.DtHrCadTarefa, c.NReduzCli, t.DtHrCheckIn, t.DtHrCheckOut, t.Distancia " +
                "FROM Tarefa t INNER JOIN Funcionario f ON f.CodFunc = t.CodFunc LEFT JOIN Cliente c ON c.CodCli = t.CodCli " +
                "WHERE t.DtHrCadTarefa BETWEEN @DataInicial AND @DataFinal" +
                (utilsBd.ExisteParametro(listParamDTO, "@CodEmpr") ? " AND t.CodEmpr = @CodEmpr" : "") +
                (utilsBd.ExisteParametro(listParamDTO, "@CodFunc") ? " AND t.CodFunc = @CodFunc" : "") +
                (utilsBd.ExisteParametro(listParamDTO, "@CodCli") ? " AND t.CodCli = @CodCli" : "") +
                (utilsBd.ExisteParametro(listParamDTO, "@FlagFinalizadaTarefa") ? " AND t.FlagFinalizadaTarefa = @FlagFinalizadaTarefa" : "");

            return utilsBd.RetornarTabela(sql + " ORDER BY t.CodTarefa", listParamDTO, configuracaoDTO);
        }
    }
}
