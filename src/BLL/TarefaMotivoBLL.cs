/*
 * Builds parameter lists for task reasons and passes them to TarefaMotivoDAO to insert, update and
 * list them. Insert and update stamp @DtCreate or @DtUpdate with the server's local DateTime.Now
 * rather than a value taken from the DTO.
 */
using System;
using System.Collections.Generic;
using Torrinia.DataBase.DTO;
using Torrinia.DAO;
using Torrinia.Utilitarios;
using Torrinia.DTO;

namespace Torrinia.BLL
{
    public class TarefaMotivoBLL
    {
        public void InserirTarefaMotivo(TarefaMotivoDTO tarefaMotivoDTO, ConfiguracaoDTO configuracaoDTO)
        {
            List<ParamDTO> listParamDTO = new List<ParamDTO>();

            listParamDTO.Add(new ParamDTO() { NomeParametro = "@Descricao", ValorParametro = tarefaMotivoDTO.Descricao });
            listParamDTO.Add(new ParamDTO() { NomeParametro = "@CodEmp", ValorParametro = tarefaMotivoDTO.CodEmp });
            listParamDTO.Add(new ParamDTO() { NomeParametro = "@DtCreate", ValorParametro = DateTime.Now});
            new TarefaMotivoDAO().InserirTarefaMotivo(listParamDTO, configuracaoDTO);


        }

        /// <summary>
        /// Sends description, active flag and the new timestamp, keyed by CodTarefaMotivo; the
        /// company is not part of the update.
        /// </summary>
        public void AtualizarTarefaMotivo(TarefaMotivoDTO tarefaMotivoDTO, ConfiguracaoDTO configuracaoDTO)
        {
            List<ParamDTO> listParamDTO = new List<ParamDTO>();

            listParamDTO.Add(new ParamDTO() { NomeParametro = "@Descricao", ValorParametro = tarefaMotivoDTO.Descricao });
            listParamDTO.Add(new ParamDTO() { NomeParametro = "@Ativo", ValorParametro = tarefaMotivoDTO.Ativo });
            listParamDTO.Add(new ParamDTO() { NomeParametro = "@DtUpdate", ValorParametro = DateTime.Now });
            listParamDTO.Add(new ParamDTO() { NomeParametro = "@CodTarefaMotivo", ValorParametro = tarefaMotivoDTO.CodTarefaMotivo });
            new TarefaMotivoDAO().AlterarTarefaMotivo(listParamDTO, configuracaoDTO);


        }

        /// <summary>
        /// tarefaMotivoDTO may be null, which lists without a reason filter. The company filter
        /// comes from configuracaoDTO.CodEmpr, not from the DTO, and 0 leaves it out. Each filter
        /// that is added also sets its Has flag.
        /// </summary>
        public List<TarefaMotivoDTO> RetornarTodosTarefaMotivo(TarefaMotivoDTO tarefaMotivoDTO, ConfiguracaoDTO configuracaoDTO)
        {
            List<ParamDTO> listParamDTO = new List<ParamDTO>();

            if(tarefaMotivoDTO != null)
            {
                if(tarefaMotivoDTO.CodTarefaMotivo != 0)
                {
                    configuracaoDTO.HasCodTarefaMotivo = true;
                    listParamDTO.Add(new ParamDTO() { NomeParametro = "@CodTarefaMotivo", ValorParametro = tarefaMotivoDTO.CodTarefaMotivo });
                }
            }

            if(configuracaoDTO.CodEmpr != 0)
            {
                configuracaoDTO.HasCodEmpr = true;
                listParamDTO.Add(new ParamDTO() { NomeParametro = "@CodEmpr", ValorParametro = configuracaoDTO.CodEmpr});
            }

            return new TarefaMotivoDAO().SelecionarTodosTarefaMotivo(listParamDTO, configuracaoDTO);


        }
    }
}
