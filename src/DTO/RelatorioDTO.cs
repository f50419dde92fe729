/*
 * Groups the report filters: a date range, a company, and a nested employee, client and task, each
 * created with the DTO so their properties can be set directly.
 */
using System;

namespace Torrinia.DTO
{
    /// <summary>
    /// Model dos filtros utilizados nos relatórios
    /// </summary>
    public class RelatorioDTO
    {
        public DateTime DataInicial { get; set; }
        public DateTime DataFinal { get; set; }
        public int CodEmpr { get; set; }
        public FuncionarioDTO Funcionario { get; set; } = new FuncionarioDTO();
        public ClienteDTO Cliente { get; set; } = new ClienteDTO();
        public TarefaDTO Tarefa { get; set; } = new TarefaDTO();
    }
}
