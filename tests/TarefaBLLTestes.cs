/*
 * Tests the task business class against the database, inheriting setup from TesteBanco. Tests
 * insert tasks, mostly through the InserirTarefa helper, then call one operation and compare the
 * task descriptions returned, in order. Ids 1, 2 and 3 in the assertions expect the task table to
 * start empty in each test, with ids following insertion order.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Torrinia.BLL;
using Torrinia.DTO;
using Xunit;

namespace Torrinia.Tests
{
    public class TarefaBLLTestes : TesteBanco
    {
        static readonly DateTime Dia10 = new DateTime(2026, 11, 10, 9, 0, 0);

        /// <summary>
        /// Projects to descriptions so each assertion checks both which tasks came back and in what
        /// order.
        /// </summary>
        static List<string> Descricoes(List<TarefaDTO> tarefas) => tarefas.Select(t => t.DescricaoTarefa).ToList();

        [Fact]
        public void InserirTarefa_GravaTodosOsCampos()
        {
            // Sets every field, including StatusTarefa 2 and CodTarefaMotivo 4, so the read-back
            // below proves each one round-trips.
            new TarefaBLL().InserirTarefa(new TarefaDTO()
            {
                DescricaoTarefa = "Instalar balança", CodCli = 1, FlagFinalizadaTarefa = 1, DtHrCadTarefa = Dia10, DtHrCheckIn = Dia10.AddHours(1), DtHrCheckOut = Dia10.AddHours(3),
                DescricaoServico = "Balança instalada", CodFunc = 2, Observacoes = "Cliente satisfeito", CodEmpr = 1, StatusTarefa = 2, CodTarefaMotivo = 4
            }, Configuracao());

            TarefaDTO tarefa = new TarefaBLL().RetornarTodasTarefas(new TarefaDTO() { CodEmpr = 1 }, Configuracao()).Single();

            Assert.Equal(new object[] { "Instalar balança", 1, 1, Dia10, Dia10.AddHours(1), Dia10.AddHours(3), "Balança instalada", 2, "Cliente satisfeito", 1, 2, 4 },
                new object[] { tarefa.DescricaoTarefa, tarefa.CodCli, tarefa.FlagFinalizadaTarefa, tarefa.DtHrCadTarefa, tarefa.DtHrCheckIn, tarefa.DtHrCheckOut, tarefa.DescricaoServico, tarefa.CodFunc, tarefa.Observacoes, tarefa.CodEmpr, tarefa.StatusTarefa, tarefa.CodTarefaMotivo });
        }

        [Fact]
        public void RetornarTodasTarefas_DaEmpresa()
        {
            InserirTarefa("Visita A", 2, 1, Dia10);
            InserirTarefa("Visita B", 4, 2, Dia10);

            // "Visita B" belongs to company 2, so a company-1 query returns only "Visita A".
            Assert.Equal(new[] { "Visita A" }, Descricoes(new TarefaBLL().RetornarTodasTarefas(new TarefaDTO() { CodEmpr = 1 }, Configuracao())));
        }

        [Fact]
        public void RetornarTodasTarefas_FiltraPorTarefaFuncionarioEDia_ComDatasVaziasComoMinValue()
        {
            InserirTarefa("Visita A", 2, 1, Dia10);
            InserirTarefa("Visita B", 3, 1, Dia10.AddDays(1));
            InserirTarefa("Visita C", 3, 1, Dia10);
            TarefaBLL tarefaBLL = new TarefaBLL();

            // Id 2 is the second insert, "Visita B".
            Assert.Equal(new[] { "Visita B" }, Descricoes(tarefaBLL.RetornarTodasTarefas(new TarefaDTO() { CodEmpr = 1, CodTarefa = 2 }, Configuracao())));
            Assert.Equal(new[] { "Visita B", "Visita C" }, Descricoes(tarefaBLL.RetornarTodasTarefas(new TarefaDTO() { CodEmpr = 1, CodFunc = 3 }, Configuracao())));
            // The filter time is 14:00 on the 10th, yet it matches A and C registered at 09:00
            // that day and not B on the 11th. So the date filter compares the day, not the exact
            // time.
            Assert.Equal(new[] { "Visita A", "Visita C" }, Descricoes(tarefaBLL.RetornarTodasTarefas(new TarefaDTO() { CodEmpr = 1, DtHrCadTarefa = Dia10.AddHours(5) }, Configuracao())));
            // A task inserted without check-in reads back with DateTime.MinValue rather than
            // failing.
            Assert.Equal(DateTime.MinValue, tarefaBLL.RetornarTodasTarefas(new TarefaDTO() { CodTarefa = 1 }, Configuracao()).Single().DtHrCheckIn);
        }

        [Fact]
        public void AtualizarTarefa_FinalizaComCheckOut()
        {
            TarefaDTO tarefaDTO = InserirTarefa("Visita A", 2, 1, Dia10, 0, Dia10.AddHours(1));
            // The helper's returned DTO has no id set for this test's use, so id 1 of the only
            // task is assigned by hand before updating.
            tarefaDTO.CodTarefa = 1;
            tarefaDTO.DescricaoTarefa = "Visita A concluída";
            tarefaDTO.FlagFinalizadaTarefa = 1;
            tarefaDTO.DtHrCheckOut = Dia10.AddHours(2);

            new TarefaBLL().AtualizarTarefa(tarefaDTO, Configuracao());

            TarefaDTO tarefa = new TarefaBLL().RetornarTodasTarefas(new TarefaDTO() { CodTarefa = 1 }, Configuracao()).Single();
            Assert.Equal(new object[] { "Visita A concluída", 1, Dia10.AddHours(2) }, new object[] { tarefa.DescricaoTarefa, tarefa.FlagFinalizadaTarefa, tarefa.DtHrCheckOut });
        }

        [Fact]
        public void DeletarTarefa_ApagaSomenteATarefaInformada()
        {
            InserirTarefa("Visita A", 2, 1, Dia10);
            InserirTarefa("Visita B", 2, 1, Dia10);

            new TarefaBLL().DeletarTarefa(new TarefaDTO() { CodEmpr = 1, CodTarefa = 1 }, Configuracao());

            // Lists with an empty DTO, so no company filter applies. Only the task with id 2
            // should remain.
            Assert.Equal(new[] { "Visita B" }, Descricoes(new TarefaBLL().RetornarTodasTarefas(new TarefaDTO(), Configuracao())));
        }

        [Fact]
        public void RetornarTarefasPorCodigoPerfil_SomenteDosFuncionariosComOPerfil()
        {
            InserirTarefa("Do gestor", 1, 1, Dia10);
            InserirTarefa("Do técnico", 2, 1, Dia10);
            InserirTarefa("Da outra empresa", 4, 2, Dia10);
            FuncionarioDTO funcionarioDTO = new FuncionarioDTO() { CodEmpr = 1 };
            // Profile 1 returns only the company-1 task of employee 1. Employee 2's task and the
            // company-2 task are both excluded.
            funcionarioDTO.Usuario.Perfil.CodPerfil = 1;

            Assert.Equal(new[] { "Do gestor" }, Descricoes(new TarefaBLL().RetornarTarefasPorCodigoPerfil(funcionarioDTO, Configuracao())));
        }

        [Fact]
        public void RetornarTarefasFuncionarioPorGestor_SomenteDosFuncionariosDaLista()
        {
            InserirTarefa("Da Ana", 1, 1, Dia10);
            InserirTarefa("Do Bruno", 2, 1, Dia10);
            InserirTarefa("Da Carla", 3, 1, Dia10);
            ConfiguracaoDTO configuracaoDTO = Configuracao();
            // Only employees 2 and 3 are listed, so "Da Ana" of employee 1 is left out.
            configuracaoDTO.ListCodFunc = new List<int>() { 2, 3 };

            Assert.Equal(new[] { "Do Bruno", "Da Carla" }, Descricoes(new TarefaBLL().RetornarTarefasFuncionarioPorGestor(1, configuracaoDTO)));
        }
    }
}
