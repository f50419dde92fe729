/*
 * Runs the business-layer operations end to end against a local MySQL database and prints each
 * result to the console. It creates, lists and updates task reasons, client types and tasks. It
 * then queries tasks by profile and by a list of employees, prints three report HTML strings, and
 * finally deletes one task and one client type. Before any of this, Main sets the pt-BR culture
 * and a request context. The order matters: the reason read back is linked to the first task, and
 * the task and client type updated earlier are the ones deleted at the end.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Web;
using System.Web.Hosting;
using Torrinia.BLL;
using Torrinia.DTO;

namespace Torrinia.Exemplo
{
    /// <summary>
    /// Exemplo: chama as operações da BLL como as páginas do site, no banco criado pelo setup.sh com os dados de exemplo
    /// </summary>
    class Program
    {
        /// <summary>
        /// Every call gets a new instance, so setting ListCodFunc or Relatorio on one configuration
        /// does not carry over into the next call; codEmpr defaults to 0.
        /// </summary>
        static ConfiguracaoDTO Configuracao(int codEmpr = 0)
        {
            return new ConfiguracaoDTO() { StringConexao = "Server=localhost;Database=torrinia;User ID=torrinia;Password=torrinia", CodEmpr = codEmpr };
        }

        /// <summary>
        /// Writes the title after "== " and then one line per item. The Select projections passed
        /// in only run here, while the foreach enumerates them.
        /// </summary>
        static void Imprimir(string titulo, IEnumerable<string> linhas)
        {
            Console.WriteLine("== " + titulo);
            foreach (string linha in linhas)
            {
                Console.WriteLine(linha);
            }
        }

        /// <summary>
        /// Dates and times are formatted with the current culture, which Main sets to pt-BR. A task
        /// without check-in or check-out shows that DateTime's default value.
        /// </summary>
        static void ImprimirTarefas(string titulo, List<TarefaDTO> tarefas)
        {
            Imprimir(titulo, tarefas.Select(t => $"{t.CodTarefa} {t.DescricaoTarefa} | func {t.CodFunc} | cli {t.CodCli} | finalizada {t.FlagFinalizadaTarefa} | {t.DtHrCheckIn} - {t.DtHrCheckOut} | {t.Observacoes}"));
        }

        static void ImprimirMotivos(string titulo, List<TarefaMotivoDTO> motivos)
        {
            Imprimir(titulo, motivos.Select(m => $"{m.CodTarefaMotivo} {m.Descricao} | ativo {m.Ativo}"));
        }

        static void ImprimirTipos(string titulo, List<TipoClienteDTO> tipos)
        {
            Imprimir(titulo, tipos.Select(t => $"{t.CodTipoCliente} {t.NomeTipoCliente} | ativo {t.FlagAtivoTipoCliente} | {t.DtHrCadTipoCliente}"));
        }

        static void Main()
        {
            //A parte do servidor web: cultura do site e a requisição atual
            CultureInfo.DefaultThreadCurrentCulture = CultureInfo.CurrentCulture = new CultureInfo("pt-BR");
            // Gives HttpContext.Current a request for Relatorio.aspx at the application root, with
            // output going to a StringWriter. Code that reads the current request outside a web
            // server then finds one, as it would inside the site.
            HttpContext.Current = new HttpContext(new SimpleWorkerRequest("/", AppDomain.CurrentDomain.BaseDirectory, "Relatorio.aspx", "", new StringWriter()));
            // The base time is today at 08:00. The first task below derives its check-in as 09:00
            // (+1 h) and its check-out as 10:30 (+2.5 h).
            DateTime hoje = DateTime.Today.AddHours(8);

            //Motivo de tarefa
            TarefaMotivoBLL tarefaMotivoBLL = new TarefaMotivoBLL();
            // The company goes in the DTO (CodEmp = 1), while the configuration passed has CodEmpr
            // 0. The listing right after uses Configuracao(1).
            tarefaMotivoBLL.InserirTarefaMotivo(new TarefaMotivoDTO() { Descricao = "Cliente ausente", CodEmp = 1 }, Configuracao());
            List<TarefaMotivoDTO> motivos = tarefaMotivoBLL.RetornarTodosTarefaMotivo(null, Configuracao(1));
            ImprimirMotivos("Motivos de tarefa", motivos);
            // Last() takes the final item in the order the listing returns, and throws
            // InvalidOperationException if the list is empty. The same object is then renamed,
            // saved and later linked to a task.
            TarefaMotivoDTO motivo = motivos.Last();
            motivo.Descricao = "Cliente ausente no horário";
            // The whole DTO read from the listing is sent back, so Ativo keeps the value stored in
            // the database.
            tarefaMotivoBLL.AtualizarTarefaMotivo(motivo, Configuracao());
            ImprimirMotivos("Motivos de tarefa atualizados", tarefaMotivoBLL.RetornarTodosTarefaMotivo(null, Configuracao(1)));

            //Tipo de cliente
            TipoClienteBLL tipoClienteBLL = new TipoClienteBLL();
            tipoClienteBLL.InserirTipoCliente(new TipoClienteDTO() { NomeTipoCliente = "Varejo", FlagAtivoTipoCliente = true, DtHrCadTipoCliente = hoje, CodEmpr = 1 }, Configuracao());
            List<TipoClienteDTO> tipos = tipoClienteBLL.RetornarTodosTiposClientes(new TipoClienteDTO(), Configuracao(1));
            ImprimirTipos("Tipos de cliente", tipos);
            // tipo keeps the CodTipoCliente read from the listing. The update below and the
            // deletion at the end of Main both use it.
            TipoClienteDTO tipo = tipos.Last();
            tipo.NomeTipoCliente = "Varejo e atacado";
            tipoClienteBLL.AtualizarCargo(tipo, Configuracao());
            ImprimirTipos("Tipos de cliente atualizados", tipoClienteBLL.RetornarTodosTiposClientes(new TipoClienteDTO(), Configuracao(1)));

            //Tarefas: uma finalizada com check-in e check-out, outra aberta
            TarefaBLL tarefaBLL = new TarefaBLL();
            // The finalized task (flag 1) runs from 09:00 to 10:30 and links to
            // motivo.CodTarefaMotivo, so this insert needs the reason steps above to have run
            // first.
            tarefaBLL.InserirTarefa(new TarefaDTO() { DescricaoTarefa = "Instalar balança", CodCli = 1, FlagFinalizadaTarefa = 1, DtHrCadTarefa = hoje, DtHrCheckIn = hoje.AddHours(1), DtHrCheckOut = hoje.AddHours(2.5), DescricaoServico = "Balança instalada", CodFunc = 2, CodEmpr = 1, CodTarefaMotivo = motivo.CodTarefaMotivo }, Configuracao());
            // No check-in, check-out or finalized flag is set, so they keep their defaults
            // (DateTime.MinValue and 0). This makes it the open task.
            tarefaBLL.InserirTarefa(new TarefaDTO() { DescricaoTarefa = "Revisar vitrine", CodCli = 2, DtHrCadTarefa = hoje, CodFunc = 3, CodEmpr = 1 }, Configuracao());
            ImprimirTarefas("Tarefas", tarefaBLL.RetornarTodasTarefas(new TarefaDTO() { CodEmpr = 1 }, Configuracao()));
            // Filters company 1 and employee 3, then takes the last task returned. Its CodTarefa
            // is reused for the deletion further down.
            TarefaDTO aberta = tarefaBLL.RetornarTodasTarefas(new TarefaDTO() { CodEmpr = 1, CodFunc = 3 }, Configuracao()).Last();
            aberta.Observacoes = "Cliente pediu para voltar amanhã";
            tarefaBLL.AtualizarTarefa(aberta, Configuracao());
            ImprimirTarefas("Tarefas atualizadas", tarefaBLL.RetornarTodasTarefas(new TarefaDTO() { CodEmpr = 1 }, Configuracao()));

            FuncionarioDTO funcionarioDTO = new FuncionarioDTO() { CodEmpr = 1 };
            funcionarioDTO.Usuario.Perfil.CodPerfil = 2;
            ImprimirTarefas("Tarefas do perfil 2", tarefaBLL.RetornarTarefasPorCodigoPerfil(funcionarioDTO, Configuracao()));
            ConfiguracaoDTO configuracaoGestor = Configuracao();
            // Replaces the default empty ListCodFunc with employees 2 and 3, whose tasks are
            // listed on the next line.
            configuracaoGestor.ListCodFunc = new List<int>() { 2, 3 };
            ImprimirTarefas("Tarefas dos funcionários 2 e 3 do gestor", tarefaBLL.RetornarTarefasFuncionarioPorGestor(1, configuracaoGestor));

            //Relatórios
            ConfiguracaoDTO configuracaoRelatorio = Configuracao();
            // The report period runs from 1 November 2026 to hoje (today at 08:00).
            configuracaoRelatorio.Relatorio = new RelatorioDTO() { DataInicial = new DateTime(2026, 11, 1), DataFinal = hoje, CodEmpr = 1 };
            // With -1 the report keeps both finalized and open tasks, as the report tests show
            // with three tasks of mixed status.
            configuracaoRelatorio.Relatorio.Tarefa.FlagFinalizadaTarefa = -1;
            // Each report comes back as one string, so it is wrapped in a one-item array to reuse
            // Imprimir.
            Imprimir("Relatório de reembolsos", new[] { new RelatorioBLL().RetornarRelatorioReembolso(configuracaoRelatorio) });
            Imprimir("Relatório de tarefas", new[] { new RelatorioBLL().RetornarRelatorioTarefas(configuracaoRelatorio) });
            // An empty RelatorioDTO applies no company or date filter, so the report lists every
            // company, as the report tests expect.
            Imprimir("Relatório de usuários por empresa", new[] { new RelatorioEmpresaBLL().RetornarQuantidadeUsuarioEmpresa(new RelatorioDTO(), Configuracao()) });

            //Exclusões
            tarefaBLL.DeletarTarefa(new TarefaDTO() { CodEmpr = 1, CodTarefa = aberta.CodTarefa }, Configuracao());
            ImprimirTarefas("Tarefas depois da exclusão", tarefaBLL.RetornarTodasTarefas(new TarefaDTO() { CodEmpr = 1 }, Configuracao()));
            // Deletes the client type that was renamed above, passing company 1 in the
            // configuration.
            tipoClienteBLL.DeletarCargo(tipo, Configuracao(1));
            ImprimirTipos("Tipos de cliente depois da exclusão", tipoClienteBLL.RetornarTodosTiposClientes(new TipoClienteDTO(), Configuracao(1)));
        }
    }
}
