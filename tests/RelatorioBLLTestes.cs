/*
 * Tests the HTML produced by the reimbursement, task and users-per-company reports. Each test
 * builds a November 2026 report configuration, renders the report and splits it into table rows.
 * Names, counts and totals asserted here, other than those of the tasks and reimbursement the
 * tests insert, come from rows already in the database.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Torrinia.BLL;
using Torrinia.DataBase.DTO;
using Torrinia.DTO;
using Torrinia.Utilitarios;
using Xunit;

namespace Torrinia.Tests
{
    /// <summary>
    /// Testes dos relatórios de reembolso, de tarefas e de usuários por empresa
    /// </summary>
    public class RelatorioBLLTestes : TesteBanco
    {
        static readonly DateTime Dia10 = new DateTime(2026, 11, 10, 9, 0, 0);

        /// <summary>
        /// The period is fixed to 1–30 November 2026. Employee and client 0 and finalized -1 are
        /// the defaults used when a test does not narrow the report.
        /// </summary>
        static ConfiguracaoDTO ConfiguracaoRelatorio(int codEmpr, int codFunc = 0, int codCli = 0, int finalizada = -1)
        {
            ConfiguracaoDTO configuracaoDTO = Configuracao();
            configuracaoDTO.Relatorio = new RelatorioDTO() { DataInicial = new DateTime(2026, 11, 1), DataFinal = new DateTime(2026, 11, 30), CodEmpr = codEmpr };
            configuracaoDTO.Relatorio.Funcionario.CodFunc = codFunc;
            configuracaoDTO.Relatorio.Cliente.CodCli = codCli;
            configuracaoDTO.Relatorio.Tarefa.FlagFinalizadaTarefa = finalizada;
            return configuracaoDTO;
        }

        /// <summary>
        /// Splits on the literal "&lt;tr&gt;" and drops the text before the first one. Each
        /// remaining piece is one row that opens with a plain "&lt;tr&gt;", and the last piece also
        /// carries the closing tags of the table.
        /// </summary>
        static string[] Linhas(string html) => html.Split(new[] { "<tr>" }, StringSplitOptions.None).Skip(1).ToArray();

        [Fact]
        public void RetornarRelatorioReembolso_DaEmpresaComTotal()
        {
            // Adds a reimbursement dated 7 November 2026 with only an employee and an expense
            // type. The report then yields five pieces: four rows plus the total row.
            new UtilsBd().ExecutarComando("INSERT INTO ReembolsoDespesa (CodFunc, CodTipoDespesa, DtHrCadReembolsoDespesa) VALUES (3, 2, '2026-11-07 09:00:00')", new List<ParamDTO>(), Configuracao());

            string html = new RelatorioBLL().RetornarRelatorioReembolso(ConfiguracaoRelatorio(1));

            Assert.Equal(5, Linhas(html).Length);
            // Accented text arrives HTML-encoded, and the date is shown as dd/MM/yyyy.
            Assert.StartsWith("<td>2-Bruno T&#233;cnico</td><td>03/11/2026<td>Combust&#237;vel</td>", Linhas(html)[0]);
            // ToString("c") uses the culture the test runs under, so the expected currency text
            // follows that culture.
            Assert.EndsWith("<td>" + 0.0.ToString("c") + "</tr>", Linhas(html)[3]);
            Assert.DoesNotContain("Davi", html);
            // The last piece is the total row, summing 235.5 over the company-1 rows.
            Assert.Contains("<strong>Total</strong></td><td>" + 235.5.ToString("c") + "</td>", Linhas(html)[4]);
        }

        [Fact]
        public void RetornarRelatorioReembolso_StatusPagoEFiltroDeFuncionario()
        {
            string[] linhas = Linhas(new RelatorioBLL().RetornarRelatorioReembolso(ConfiguracaoRelatorio(1)));
            // The first three rows pair an authorization status with a paid column of "Sim" or
            // "Não".
            Assert.Contains("<td>Autorizado</td><td>Sim</td>", linhas[0]);
            Assert.Contains("<td>Não Autorizado</td><td>Não</td>", linhas[1]);
            Assert.Contains("<td>Autorizado</td><td>Não</td>", linhas[2]);

            // Company 0 with employee 2 yields two rows plus a total of 155.5.
            string html = new RelatorioBLL().RetornarRelatorioReembolso(ConfiguracaoRelatorio(0, 2));
            Assert.Equal(3, Linhas(html).Length);
            Assert.Contains(155.5.ToString("c") + "</td></tr>", html);
        }

        [Fact]
        public void RetornarRelatorioTarefas_LinkDuracaoEDistancia()
        {
            InserirTarefa("Instalar balança", 2, 1, Dia10, 1, Dia10.AddHours(1), Dia10.AddHours(3.5));

            // With check-in at 10:00 and check-out at 12:30, the duration cell reads 02:30:00. The
            // id is zero-padded to six digits inside a link to Tarefa_Action.aspx, and "<Sol>" in
            // the client name is escaped.
            string linha = Linhas(new RelatorioBLL().RetornarRelatorioTarefas(ConfiguracaoRelatorio(1))).Single();

            Assert.Equal("<td><a href=\"/Torrinia/Tarefa_Action.aspx?id=1\" target=\"_blank\">000001</a></td><td>Instalar balan&#231;a</td><td>Finalizada</td><td>Bruno T&#233;cnico</td>" +
                "<td>10/11/2026 09:00:00</td><td>Padaria &lt;Sol&gt;</td><td>10/11/2026 10:00:00</td><td>10/11/2026 12:30:00</td><td>02:30:00</td><td>0</td></tr></tbody></table>", linha);
        }

        [Fact]
        public void RetornarRelatorioTarefas_StatusSemCheckInEFiltros()
        {
            InserirTarefa("Finalizada", 2, 1, Dia10, 1, Dia10.AddHours(1), Dia10.AddHours(2));
            InserirTarefa("Aberta", 3, 1, Dia10);
            new TarefaBLL().InserirTarefa(new TarefaDTO() { DescricaoTarefa = "Outro cliente", CodCli = 1, CodFunc = 3, CodEmpr = 1, DtHrCadTarefa = Dia10 }, Configuracao());
            RelatorioBLL relatorioBLL = new RelatorioBLL();

            // With finalized -1, all three tasks are listed.
            Assert.Equal(3, Linhas(relatorioBLL.RetornarRelatorioTarefas(ConfiguracaoRelatorio(1))).Length);
            Assert.Contains("<td>Finalizada</td><td>Finalizada</td>", relatorioBLL.RetornarRelatorioTarefas(ConfiguracaoRelatorio(1, 0, 0, 1)));
            // Employee 3, client 2 and finalized 0 leave only "Aberta". "Outro cliente" has the
            // same employee but client 1, so it drops out. Missing check-in and check-out show " -
            // ", and the duration shows "Indefinido".
            string aberta = Linhas(relatorioBLL.RetornarRelatorioTarefas(ConfiguracaoRelatorio(1, 3, 2, 0))).Single();
            Assert.Contains("<td>Aberta</td><td>Aberta</td>", aberta);
            Assert.Contains("<td> - </td><td> - </td><td>Indefinido</td>", aberta);
        }

        [Fact]
        public void Relatorios_SemDados_RetornamMensagem()
        {
            ConfiguracaoDTO reembolso = ConfiguracaoRelatorio(2, 3);
            ConfiguracaoDTO tarefas = ConfiguracaoRelatorio(1);

            // With no matching data, both reports return an empty string and write the message
            // into the configuration's Erro. The company report instead returns its message as the
            // result.
            Assert.Equal("", new RelatorioBLL().RetornarRelatorioReembolso(reembolso));
            Assert.Equal("", new RelatorioBLL().RetornarRelatorioTarefas(tarefas));
            Assert.Equal(new[] { "Não há dados para essa consulta.", "Não há dados para essa consulta." }, new[] { reembolso.Erro, tarefas.Erro });
            Assert.Equal("Nenhum dado foi encontrado para essa consulta.", new RelatorioEmpresaBLL().RetornarQuantidadeUsuarioEmpresa(new RelatorioDTO() { CodEmpr = 99 }, Configuracao()));
        }

        [Fact]
        public void RetornarQuantidadeUsuarioEmpresa_ContratadoEAtual()
        {
            string html = new RelatorioEmpresaBLL().RetornarQuantidadeUsuarioEmpresa(new RelatorioDTO(), Configuracao());

            // Two companies appear in CodEmpr order, each with its contracted and current user
            // counts. "&" is escaped as "&amp;".
            Assert.Equal(new[] { "<td>1</td><td>Torrinia Servi&#231;os</td><td>5</td><td>3</td></tr>", "<td>2</td><td>Alfa &amp; Cia</td><td>2</td><td>1</td></tr></tbody></table>" }, Linhas(html));
        }

        [Fact]
        public void RetornarQuantidadeUsuarioEmpresa_FiltraEmpresaEDatas()
        {
            RelatorioEmpresaBLL relatorioEmpresaBLL = new RelatorioEmpresaBLL();

            Assert.StartsWith("<td>1</td>", Linhas(relatorioEmpresaBLL.RetornarQuantidadeUsuarioEmpresa(new RelatorioDTO() { CodEmpr = 1 }, Configuracao())).Single());
            // From 1 June 2026 only company 2 remains, and up to that date only company 1, so
            // their registration dates fall on opposite sides of that day.
            Assert.StartsWith("<td>2</td>", Linhas(relatorioEmpresaBLL.RetornarQuantidadeUsuarioEmpresa(new RelatorioDTO() { DataInicial = new DateTime(2026, 6, 1) }, Configuracao())).Single());
            Assert.StartsWith("<td>1</td>", Linhas(relatorioEmpresaBLL.RetornarQuantidadeUsuarioEmpresa(new RelatorioDTO() { DataFinal = new DateTime(2026, 6, 1) }, Configuracao())).Single());
        }
    }
}
