/*
 * Tests the task reason and client type business classes against the database, inheriting setup
 * from TesteBanco. Each test inserts through the two helpers, calls one operation and reads the
 * rows back for comparison. Assertions such as Single() and ids 1 and 2 expect both tables to
 * start empty in every test, with ids counting from 1 in insertion order.
 */
using System;
using System.Linq;
using Torrinia.BLL;
using Torrinia.DTO;
using Xunit;

namespace Torrinia.Tests
{
    /// <summary>
    /// Testes dos motivos de tarefa e dos tipos de cliente
    /// </summary>
    public class CadastrosBLLTestes : TesteBanco
    {
        /// <summary>
        /// The fixed date has zero seconds, so it survives the yyyy-MM-dd HH:mm:ss round trip and
        /// compares exactly when read back.
        /// </summary>
        static readonly DateTime Cadastro = new DateTime(2026, 11, 10, 9, 0, 0);

        /// <summary>
        /// The company goes in the DTO, while the configuration carries no company.
        /// </summary>
        static void InserirTarefaMotivo(string descricao, int codEmp) =>
            new TarefaMotivoBLL().InserirTarefaMotivo(new TarefaMotivoDTO() { Descricao = descricao, CodEmp = codEmp }, Configuracao());

        static void InserirTipoCliente(string nome, int codEmpr) =>
            new TipoClienteBLL().InserirTipoCliente(new TipoClienteDTO() { NomeTipoCliente = nome, FlagAtivoTipoCliente = true, DtHrCadTipoCliente = Cadastro, CodEmpr = codEmpr }, Configuracao());

        [Fact]
        public void InserirTarefaMotivo_GravaAtivoNaEmpresa()
        {
            InserirTarefaMotivo("Cliente ausente", 1);

            TarefaMotivoDTO motivo = new TarefaMotivoBLL().RetornarTodosTarefaMotivo(null, Configuracao(1)).Single();
            // The expected id is 1 because this is the first reason inserted. It is stored active
            // even though the DTO never set Ativo.
            Assert.Equal(new object[] { 1, "Cliente ausente", 1, true }, new object[] { motivo.CodTarefaMotivo, motivo.Descricao, motivo.CodEmp, motivo.Ativo });
        }

        [Fact]
        public void AtualizarTarefaMotivo_AlteraDescricaoEAtivo()
        {
            InserirTarefaMotivo("Cliente ausente", 1);

            // Updates by id 1, which is the id the single insert above is expected to receive.
            new TarefaMotivoBLL().AtualizarTarefaMotivo(new TarefaMotivoDTO() { CodTarefaMotivo = 1, Descricao = "Cliente fechado", Ativo = false }, Configuracao());

            TarefaMotivoDTO motivo = new TarefaMotivoBLL().RetornarTodosTarefaMotivo(null, Configuracao(1)).Single();
            Assert.Equal(new object[] { "Cliente fechado", false }, new object[] { motivo.Descricao, motivo.Ativo });
        }

        [Fact]
        public void RetornarTodosTarefaMotivo_FiltraEmpresaEMotivo()
        {
            InserirTarefaMotivo("Cliente ausente", 1);
            InserirTarefaMotivo("Chuva", 1);
            InserirTarefaMotivo("Outro", 2);
            ConfiguracaoDTO configuracaoDTO = Configuracao(1);
            // The configuration says reason 1, but the second query passes CodTarefaMotivo = 2 in
            // the DTO and gets "Chuva", the second insert. So the id filter takes its value from
            // the DTO.
            configuracaoDTO.CodTarefaMotivo = 1;

            // Without an id, both company-1 reasons return in insertion order, and "Outro" from
            // company 2 is left out.
            Assert.Equal(new[] { "Cliente ausente", "Chuva" }, new TarefaMotivoBLL().RetornarTodosTarefaMotivo(new TarefaMotivoDTO(), Configuracao(1)).Select(m => m.Descricao));
            Assert.Equal(new[] { "Chuva" }, new TarefaMotivoBLL().RetornarTodosTarefaMotivo(new TarefaMotivoDTO() { CodTarefaMotivo = 2 }, configuracaoDTO).Select(m => m.Descricao));
        }

        [Fact]
        public void InserirTipoCliente_GravaNomeFlagDataEEmpresa()
        {
            InserirTipoCliente("Varejo", 1);

            TipoClienteDTO tipo = new TipoClienteBLL().RetornarTodosTiposClientes(new TipoClienteDTO(), Configuracao(1)).Single();
            // The date read back must equal Cadastro exactly, including the time of day.
            Assert.Equal(new object[] { 1, "Varejo", true, Cadastro, 1 }, new object[] { tipo.CodTipoCliente, tipo.NomeTipoCliente, tipo.FlagAtivoTipoCliente, tipo.DtHrCadTipoCliente, tipo.CodEmpr });
        }

        [Fact]
        public void RetornarTodosTiposClientes_FiltraEmpresaETipo()
        {
            InserirTipoCliente("Varejo", 1);
            InserirTipoCliente("Atacado", 1);
            InserirTipoCliente("Indústria", 2);
            ConfiguracaoDTO configuracaoDTO = Configuracao(1);
            // As with reasons, the configuration holds type 1 but the DTO asks for type 2 and gets
            // "Atacado". "Indústria" of company 2 never appears.
            configuracaoDTO.CodTipoCliente = 1;

            Assert.Equal(new[] { "Varejo", "Atacado" }, new TipoClienteBLL().RetornarTodosTiposClientes(new TipoClienteDTO(), Configuracao(1)).Select(t => t.NomeTipoCliente));
            Assert.Equal(new[] { "Atacado" }, new TipoClienteBLL().RetornarTodosTiposClientes(new TipoClienteDTO() { CodTipoCliente = 2 }, configuracaoDTO).Select(t => t.NomeTipoCliente));
        }

        [Fact]
        public void AtualizarCargo_AlteraNomeEFlag()
        {
            InserirTipoCliente("Varejo", 1);

            // AtualizarCargo is the client type update. It sets the flag to false and renames type
            // 1.
            new TipoClienteBLL().AtualizarCargo(new TipoClienteDTO() { CodTipoCliente = 1, NomeTipoCliente = "Varejo inativo", FlagAtivoTipoCliente = false }, Configuracao());

            TipoClienteDTO tipo = new TipoClienteBLL().RetornarTodosTiposClientes(new TipoClienteDTO(), Configuracao(1)).Single();
            Assert.Equal(new object[] { "Varejo inativo", false }, new object[] { tipo.NomeTipoCliente, tipo.FlagAtivoTipoCliente });
        }

        [Fact]
        public void DeletarCargo_ApagaSomenteOTipoInformado()
        {
            InserirTipoCliente("Varejo", 1);
            InserirTipoCliente("Atacado", 1);
            ConfiguracaoDTO configuracaoDTO = Configuracao();
            // The configuration points at type 1, yet the DTO names type 2. Type 1 ("Varejo") is
            // the one that survives, so the delete takes the id from the DTO.
            configuracaoDTO.CodTipoCliente = 1;

            new TipoClienteBLL().DeletarCargo(new TipoClienteDTO() { CodEmpr = 1, CodTipoCliente = 2 }, configuracaoDTO);

            Assert.Equal(new[] { "Varejo" }, new TipoClienteBLL().RetornarTodosTiposClientes(new TipoClienteDTO(), Configuracao(1)).Select(t => t.NomeTipoCliente));
        }
    }
}
