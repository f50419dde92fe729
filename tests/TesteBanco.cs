/*
 * Prepares a shared database state for tests: the base constructor sets pt-BR culture, installs a
 * fake HttpContext and replays the sample SQL script, so each derived test starts from the same
 * data. Tests run one at a time, since they share one database.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Web;
using System.Web.Hosting;
using Torrinia.BLL;
using Torrinia.DataBase.DTO;
using Torrinia.DTO;
using Torrinia.Utilitarios;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Torrinia.Tests
{
    /// <summary>
    /// Base dos testes: faz a parte do site (cultura pt-BR, HttpContext) e recarrega os dados de exemplo antes de cada teste
    /// </summary>
    public abstract class TesteBanco
    {
        protected TesteBanco()
        {
            // Setting both the thread default and the current culture makes dates and numbers use
            // pt-BR rules on new threads as well.
            CultureInfo.DefaultThreadCurrentCulture = CultureInfo.CurrentCulture = new CultureInfo("pt-BR");
            // Code reading HttpContext.Current gets a request rooted at the test output folder.
            HttpContext.Current = new HttpContext(new SimpleWorkerRequest("/", AppDomain.CurrentDomain.BaseDirectory, "Relatorio.aspx", "", new StringWriter()));
            // The script is read from the output folder on every construction and run with no
            // parameters and company code 0.
            new UtilsBd().ExecutarComando(File.ReadAllText(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "DadosExemplo.sql")), new List<ParamDTO>(), Configuracao());
        }

        protected static ConfiguracaoDTO Configuracao(int codEmpr = 0)
        {
            return new ConfiguracaoDTO() { StringConexao = "Server=localhost;Database=torrinia;User ID=torrinia;Password=torrinia", CodEmpr = codEmpr };
        }

        protected static TarefaDTO InserirTarefa(string descricao, int codFunc, int codEmpr, DateTime cadastro, int finalizada = 0, DateTime checkIn = default(DateTime), DateTime checkOut = default(DateTime))
        {
            // Client code is fixed at 2; check-in and check-out default to DateTime.MinValue when
            // not given.
            TarefaDTO tarefaDTO = new TarefaDTO() { DescricaoTarefa = descricao, CodCli = 2, CodFunc = codFunc, CodEmpr = codEmpr, DtHrCadTarefa = cadastro, FlagFinalizadaTarefa = finalizada, DtHrCheckIn = checkIn, DtHrCheckOut = checkOut };
            // The insert always uses company code 0 in the configuration, whatever codEmpr the
            // task carries.
            new TarefaBLL().InserirTarefa(tarefaDTO, Configuracao());
            return tarefaDTO;
        }
    }
}
