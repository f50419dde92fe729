/*
 * Turns task data into named parameter lists and passes them to TarefaDAO to insert, search,
 * delete and update tasks, and to list them by profile or by a manager's employees. Each method
 * builds a fresh list of ParamDTO, one entry per column or filter, and passes configuracaoDTO
 * along to the DAO. In search and delete, a key of 0, or DateTime.MinValue for the date, leaves
 * that filter out. In those two methods, matching Has flags on configuracaoDTO record which
 * filters were added. Insert and update always send every column they list.
 */
using System;
using System.Collections.Generic;
using Torrinia.DataBase.DTO;
using Torrinia.DAO;
using Torrinia.Utilitarios;
using Torrinia.DTO;

namespace Torrinia.BLL
{
    public class TarefaBLL
    {
        /// <summary>
        /// Sends all twelve columns whatever their values; the three dates are first passed through
        /// UtilsBd.ConverterParaFormatoDataBanco.
        /// </summary>
        public void InserirTarefa(TarefaDTO tarefaDTO, ConfiguracaoDTO configuracaoDTO)
        {
            List<ParamDTO> listParamDTO = new List<ParamDTO>();

            UtilsBd utilsBD = new UtilsBd();

            listParamDTO.Add(new ParamDTO() { NomeParametro = "@DescricaoTarefa", ValorParametro = tarefaDTO.DescricaoTarefa });
            listParamDTO.Add(new ParamDTO() { NomeParametro = "@CodCli", ValorParametro = tarefaDTO.CodCli });
            listParamDTO.Add(new ParamDTO() { NomeParametro = "@FlagFinalizadaTarefa", ValorParametro = tarefaDTO.FlagFinalizadaTarefa });
            listParamDTO.Add(new ParamDTO() { NomeParametro = "@DtHrCadTarefa", ValorParametro = utilsBD.ConverterParaFormatoDataBanco(tarefaDTO.DtHrCadTarefa) });
            listParamDTO.Add(new ParamDTO() { NomeParametro = "@DtHrCheckIn", ValorParametro = utilsBD.ConverterParaFormatoDataBanco(tarefaDTO.DtHrCheckIn) });
            listParamDTO.Add(new ParamDTO() { NomeParametro = "@DtHrCheckOut", ValorParametro = utilsBD.ConverterParaFormatoDataBanco(tarefaDTO.DtHrCheckOut) });
            listParamDTO.Add(new ParamDTO() { NomeParametro = "@DescricaoServico", ValorParametro = tarefaDTO.DescricaoServico });
            listParamDTO.Add(new ParamDTO() { NomeParametro = "@CodFunc", ValorParametro = tarefaDTO.CodFunc });
            listParamDTO.Add(new ParamDTO() { NomeParametro = "@Observacoes", ValorParametro = tarefaDTO.Observacoes });
            listParamDTO.Add(new ParamDTO() { NomeParametro = "@CodEmpr", ValorParametro = tarefaDTO.CodEmpr });
            listParamDTO.Add(new ParamDTO() { NomeParametro = "@StatusTarefa", ValorParametro = tarefaDTO.StatusTarefa });
            listParamDTO.Add(new ParamDTO() { NomeParametro = "@CodTarefaMotivo", ValorParametro = tarefaDTO.CodTarefaMotivo });
            new TarefaDAO().InserirTarefa(listParamDTO, configuracaoDTO);
        }

        /// <summary>
        /// Each non-zero key adds its parameter and sets the matching flag on configuracaoDTO,
        /// which travels with the list to SelecionarTodasTarefas.
        /// </summary>
        public List<TarefaDTO> RetornarTodasTarefas(TarefaDTO tarefaDTO, ConfiguracaoDTO configuracaoDTO)
        {
            List<ParamDTO> listParamDTO = new List<ParamDTO>();

            // HasCodEmpr is only ever set to true here, while HasCodTarefa, HasCodFunc and
            // HasDtHrCadTarefa are also set to false when their key is missing.
            if (tarefaDTO.CodEmpr != 0)
            {
                configuracaoDTO.HasCodEmpr = true;
                listParamDTO.Add(new ParamDTO() { NomeParametro = "@CodEmpr", ValorParametro = tarefaDTO.CodEmpr });
            }

            if (tarefaDTO.CodTarefa != 0)
            {
                configuracaoDTO.HasCodTarefa = true;
                listParamDTO.Add(new ParamDTO() { NomeParametro = "@CodTarefa", ValorParametro = tarefaDTO.CodTarefa });
            }
            else
            {
                configuracaoDTO.HasCodTarefa = false;
            }

            if (tarefaDTO.CodFunc != 0)
            {
                configuracaoDTO.HasCodFunc = true;
                listParamDTO.Add(new ParamDTO() { NomeParametro = "@CodFunc", ValorParametro = tarefaDTO.CodFunc });
            }
            else
            {
                configuracaoDTO.HasCodFunc = false;
            }

            // A registration date narrows the search to that whole day, 00:00:00 to 23:59:59;
            // DateTime.MinValue, the default for an unset DateTime, means no date filter.
            if (tarefaDTO.DtHrCadTarefa != DateTime.MinValue)
            {
                listParamDTO.Add(new ParamDTO() { NomeParametro = "@DataInicial", ValorParametro = tarefaDTO.DtHrCadTarefa.ToString("yyyy-MM-dd") + " 00:00:00" });
                listParamDTO.Add(new ParamDTO() { NomeParametro = "@DataFinal", ValorParametro = tarefaDTO.DtHrCadTarefa.ToString("yyyy-MM-dd") + " 23:59:59" });
                configuracaoDTO.HasDtHrCadTarefa = true;
            }
            else
            {
                configuracaoDTO.HasDtHrCadTarefa = false;
            }

            return new TarefaDAO().SelecionarTodasTarefas(listParamDTO, configuracaoDTO);
        }

        /// <summary>
        /// Adds the company and task keys only when they are non-zero; with both at 0 the list
        /// reaches DeletarTarefa empty. No flag is set to false here.
        /// </summary>
        public void DeletarTarefa(TarefaDTO tarefaDTO, ConfiguracaoDTO configuracaoDTO)
        {
            List<ParamDTO> listParamDTO = new List<ParamDTO>();

            if (tarefaDTO.CodEmpr != 0)
            {
                configuracaoDTO.HasCodEmpr = true;
                listParamDTO.Add(new ParamDTO() { NomeParametro = "@CodEmpr", ValorParametro = tarefaDTO.CodEmpr });
            }

            if (tarefaDTO.CodTarefa != 0)
            {
                configuracaoDTO.HasCodTarefa = true;
                listParamDTO.Add(new ParamDTO() { NomeParametro = "@CodTarefa", ValorParametro = tarefaDTO.CodTarefa });
            }

            new TarefaDAO().DeletarTarefa(listParamDTO, configuracaoDTO);
        }

        public void AtualizarTarefa(TarefaDTO tarefaDTO, ConfiguracaoDTO configuracaoDTO)
        {
            List<ParamDTO> listParamDTO = new List<ParamDTO>();
            UtilsBd utilsBD = new UtilsBd();

            listParamDTO.Add(new ParamDTO() { NomeParametro = "@DescricaoTarefa", ValorParametro = tarefaDTO.DescricaoTarefa });
            listParamDTO.Add(new ParamDTO() { NomeParametro = "@CodCli", ValorParametro = tarefaDTO.CodCli });
            listParamDTO.Add(new ParamDTO() { NomeParametro = "@FlagFinalizadaTarefa", ValorParametro = tarefaDTO.FlagFinalizadaTarefa });
            listParamDTO.Add(new ParamDTO() { NomeParametro = "@DtHrCadTarefa", ValorParametro = utilsBD.ConverterParaFormatoDataBanco(tarefaDTO.DtHrCadTarefa) });
            listParamDTO.Add(new ParamDTO() { NomeParametro = "@DtHrCheckIn", ValorParametro = utilsBD.ConverterParaFormatoDataBanco(tarefaDTO.DtHrCheckIn) });
            listParamDTO.Add(new ParamDTO() { NomeParametro = "@DtHrCheckOut", ValorParametro = utilsBD.ConverterParaFormatoDataBanco(tarefaDTO.DtHrCheckOut) });
            listParamDTO.Add(new ParamDTO() { NomeParametro = "@DescricaoServico", ValorParametro = tarefaDTO.DescricaoServico });
            listParamDTO.Add(new ParamDTO() { NomeParametro = "@CodFunc", ValorParametro = tarefaDTO.CodFunc });
            listParamDTO.Add(new ParamDTO() { NomeParametro = "@Observacoes", ValorParametro = tarefaDTO.Observacoes });
            listParamDTO.Add(new ParamDTO() { NomeParametro = "@CodTarefa", ValorParametro = tarefaDTO.CodTarefa });
            listParamDTO.Add(new ParamDTO() { NomeParametro = "@StatusTarefa", ValorParametro = tarefaDTO.StatusTarefa });
            listParamDTO.Add(new ParamDTO() { NomeParametro = "@CodTarefaMotivo", ValorParametro = tarefaDTO.CodTarefaMotivo });
            new TarefaDAO().AtualizarTarefa(listParamDTO, configuracaoDTO);
        }

        /// <summary>
        /// Both parameters are always sent; funcionarioDTO.Usuario and its Perfil must be set, or
        /// this throws.
        /// </summary>
        public List<TarefaDTO> RetornarTarefasPorCodigoPerfil(FuncionarioDTO funcionarioDTO, ConfiguracaoDTO configuracaoDTO)
        {
            List<ParamDTO> listParamDTO = new List<ParamDTO>();

            listParamDTO.Add(new ParamDTO() { NomeParametro = "@CodEmpr", ValorParametro = funcionarioDTO.CodEmpr });
            listParamDTO.Add(new ParamDTO() { NomeParametro = "@CodPerfil", ValorParametro = funcionarioDTO.Usuario.Perfil.CodPerfil });
            return new TarefaDAO().RetornarTarefasPorPerfil(listParamDTO, configuracaoDTO);
        }

        public List<TarefaDTO> RetornarTarefasFuncionarioPorGestor(int codEmpr, ConfiguracaoDTO configuracaoDTO)
        {
            List<ParamDTO> listParamDTO = new List<ParamDTO>();

            listParamDTO.Add(new ParamDTO() { NomeParametro = "@CodEmpr", ValorParametro = codEmpr });
            // Adds one numbered parameter per employee code: ListCodFunc [7, 9] gives @CodFunc0 =
            // 7 and @CodFunc1 = 9. An empty list sends only @CodEmpr, and ListCodFunc must not be
            // null.
            for (int i = 0; i < configuracaoDTO.ListCodFunc.Count; i++)
            {
                listParamDTO.Add(new ParamDTO() { NomeParametro = "@CodFunc" + i, ValorParametro = configuracaoDTO.ListCodFunc[i] });
            }

            return new TarefaDAO().ListarTarefasPorGestor(listParamDTO, configuracaoDTO);
        }
    }
}
