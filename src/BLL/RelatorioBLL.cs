/*
 * Builds the HTML for two reports, expense reimbursements and tasks, from a date range plus
 * optional filters read from configuracaoDTO.Relatorio. Each public method turns the filters into
 * a list of named parameters and asks RelatorioDAO for a DataTable. It then writes a table with
 * the table, table-striped and table-hover classes, one row per record, using a StringBuilder.
 * When no rows come back, no HTML is built: the method puts a message in configuracaoDTO.Erro and
 * returns an empty string, so callers must check both. The task report relies on private helpers
 * that turn the status flag, the check-in and check-out strings, and the time between them into
 * display text.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Torrinia.DTO;
using Torrinia.BLL;
using Torrinia.DAO;
using System.Data;
using Torrinia.DataBase.DTO;
using System.Web;

namespace Torrinia.BLL
{
    /// <summary>
    /// Classe utilizada para conversar com a camada de BLL e de DAO da classes de Relatorio
    /// </summary>
    public class RelatorioBLL
    {
        /// <summary>
        /// Holds the DAO for the current report call; each public method replaces it with a new
        /// RelatorioDAO before querying.
        /// </summary>
        RelatorioDAO relatorioDAO;

        /// <summary>
        /// Método utilizado para retornar HTML com relatorio de reembolso baseado em filtros com intervalo de datas
        /// </summary>
        /// <param name="configuracaoDTO"></param>
        /// <returns></returns>
        public string RetornarRelatorioReembolso(ConfiguracaoDTO configuracaoDTO)
        {
            // Running sum of every row's ValorDespesa, printed in the closing Total row.
            double totalGeral = 0;

            List<ParamDTO> listParamDTO = new List<ParamDTO>();

            //Inserindo Data Inicial e Data Final
            listParamDTO.Add(new ParamDTO() { NomeParametro = "@DataInicial", ValorParametro = configuracaoDTO.Relatorio.DataInicial.ToString("yyyy-MM-dd") + " 00:00:00" });
            // The range covers whole days: the start date is sent with 00:00:00 and the end date
            // with 23:59:59, so the same day for both still returns that day's records. Both are
            // sent as yyyy-MM-dd text, not as DateTime values.
            listParamDTO.Add(new ParamDTO() { NomeParametro = "@DataFinal", ValorParametro = configuracaoDTO.Relatorio.DataFinal.ToString("yyyy-MM-dd") + " 23:59:59" });

            //Verificando se existe empresa a ser inserida
            if (configuracaoDTO.Relatorio.CodEmpr != 0)
            {
                // Zero means no company filter, and the @CodEmpr parameter is then left out of the
                // list altogether.
                listParamDTO.Add(new ParamDTO() { NomeParametro = "@CodEmpr", ValorParametro = configuracaoDTO.Relatorio.CodEmpr });
            }

            // Same rule for the employee: a CodFunc of 0 leaves @CodFunc out. Funcionario must not
            // be null, or this line throws.
            if (configuracaoDTO.Relatorio.Funcionario.CodFunc != 0)
            {
                listParamDTO.Add(new ParamDTO() { NomeParametro = "@CodFunc", ValorParametro = configuracaoDTO.Relatorio.Funcionario.CodFunc });
            }

            relatorioDAO = new RelatorioDAO();

            // The DAO receives both the parameter list and configuracaoDTO; whether it returns
            // rows decides which branch runs below.
            DataTable tabelaReembolso = relatorioDAO.RetornarReembolsos(listParamDTO, configuracaoDTO);

            if (tabelaReembolso.Rows.Count > 0)
            {
                // Each row appends its cells in the same order as the six header cells, so a new
                // column must be added in both places.
                StringBuilder sb = new StringBuilder();

                //Configurando o css da tabela
                sb.Append("<table class=\"table table-striped table-hover\">");

                //Configurando o css do cabeçalho
                sb.Append("<thead>");

                //construindo as páginas da tabela
                sb.Append("<th>Nome do Funcionário</th>");
                sb.Append("<th>Data de Lançamento</th>");
                sb.Append("<th>Despesa</th>");
                sb.Append("<th>Status</th>");
                sb.Append("<th>Pago</th>");
                sb.Append("<th>Valor</th>");

                sb.Append("</thead>");
                sb.Append("<tbody>");

                foreach (DataRow row in tabelaReembolso.Rows)
                {
                    // A null ValorDespesa counts as 0, both in its cell and in the total. Example:
                    // rows of 10.50, null and 4.50 show 10.50, 0.00 and 4.50 and give a total of
                    // 15.00, each written with the current culture's currency format c.
                    double valorDespesa = !row["ValorDespesa"].Equals(DBNull.Value) ? Convert.ToDouble(row["ValorDespesa"]) : 0;

                    sb.Append("<tr>");
                    // Text from the database goes through HttpUtility.HtmlEncode before it is
                    // placed in the markup; this cell joins code and name with a hyphen, so code
                    // 12 shows as 12-name.
                    sb.Append("<td>" + HttpUtility.HtmlEncode(row["CodFunc"].ToString()) + "-" + HttpUtility.HtmlEncode(row["NomeFunc"].ToString()) + "</td>");
                    // The column is read as text and reparsed with Convert.ToDateTime under the
                    // current culture; only day, month and year are shown.
                    sb.Append("<td>" + Convert.ToDateTime(row["DtHrCadReembolsoDespesa"].ToString()).ToString("dd/MM/yyyy"));
                    sb.Append("<td>" + HttpUtility.HtmlEncode(row["NomeDespesa"].ToString()) + "</td>");
                    // Only the exact text 0 reads as not authorized; any other value, including
                    // the empty text a DBNull cell gives, is shown as Autorizado.
                    sb.Append("<td>" + (row["FlagAutorizado"].ToString().Equals("0") ? "Não Autorizado" : "Autorizado") + "</td>");
                    // Pago shows Não for 0 or for an empty value, which is what a DBNull cell
                    // becomes after ToString, and Sim for anything else.
                    sb.Append("<td>" + ((row["Pago"].ToString().Equals("0") || string.IsNullOrEmpty(row["Pago"].ToString())) ? "Não" : "Sim") + "</td>");
                    sb.Append("<td>" + valorDespesa.ToString("c"));
                    sb.Append("</tr>");

                    //Incrementando o que o total
                    totalGeral += valorDespesa;
                }



                //Inserindo o total
                sb.Append("<tr><td style=\"text-align: right\" colspan=\"5\"><strong>Total</strong></td><td>" + totalGeral.ToString("c") + "</td></tr>");



                // The Total row above spans the first five columns so the sum lines up under the
                // Valor column.
                sb.Append("</tbody>");
                //Depois de tudo finalizando a página
                sb.Append("</table>");

                return sb.ToString();
            }
            else
            {
                // Empty result: the message goes back through configuracaoDTO.Erro and the caller
                // receives an empty string instead of a table.
                configuracaoDTO.Erro = "Não há dados para essa consulta.";
                return "";
            }
        }

        /// <summary>
        /// Método utilizado para retornar HTML com relatorio de tarefas baseado em filtros com intervalo de datas
        /// </summary>
        /// <param name="configuracaoDTO"></param>
        /// <returns></returns>
        public string RetornarRelatorioTarefas(ConfiguracaoDTO configuracaoDTO)
        {
            // Parameters follow the same pattern as the reimbursement report, with two more
            // optional filters for client and task status.
            List<ParamDTO> listParamDTO = new List<ParamDTO>();

            //Inserindo Data Inicial e Data Final
            listParamDTO.Add(new ParamDTO() { NomeParametro = "@DataInicial", ValorParametro = configuracaoDTO.Relatorio.DataInicial.ToString("yyyy-MM-dd") + " 00:00:00" });
            listParamDTO.Add(new ParamDTO() { NomeParametro = "@DataFinal", ValorParametro = configuracaoDTO.Relatorio.DataFinal.ToString("yyyy-MM-dd") + " 23:59:59" });

            //Verificando se existe empresa a ser inserida
            if (configuracaoDTO.Relatorio.CodEmpr != 0)
            {
                listParamDTO.Add(new ParamDTO() { NomeParametro = "@CodEmpr", ValorParametro = configuracaoDTO.Relatorio.CodEmpr });
            }

            if (configuracaoDTO.Relatorio.Funcionario.CodFunc != 0)
            {
                listParamDTO.Add(new ParamDTO() { NomeParametro = "@CodFunc", ValorParametro = configuracaoDTO.Relatorio.Funcionario.CodFunc });
            }

            // A CodCli of 0 means every client; Cliente must not be null.
            if (configuracaoDTO.Relatorio.Cliente.CodCli != 0)
            {
                listParamDTO.Add(new ParamDTO() { NomeParametro = "@CodCli", ValorParametro = configuracaoDTO.Relatorio.Cliente.CodCli });
            }

            // The status filter uses -1 as its no-filter value; any other value, 0 included, is
            // sent as @FlagFinalizadaTarefa. RetornarNomeStatusTarefa reads 0 as Aberta and 1 as
            // Finalizada.
            if (configuracaoDTO.Relatorio.Tarefa.FlagFinalizadaTarefa != -1)
            {
                listParamDTO.Add(new ParamDTO() { NomeParametro = "@FlagFinalizadaTarefa", ValorParametro = configuracaoDTO.Relatorio.Tarefa.FlagFinalizadaTarefa});
            }

            relatorioDAO = new RelatorioDAO();

            DataTable tabelaTarefas = relatorioDAO.RetornarTarefas(listParamDTO, configuracaoDTO);

            // Ten header cells follow, and each row below appends exactly ten cells in the same
            // order.
            if (tabelaTarefas.Rows.Count > 0)
            {
                StringBuilder sb = new StringBuilder();

                //Configurando o css da tabela
                sb.Append("<table class=\"table table-striped table-hover\">");

                //Configurando o css do cabeçalho
                sb.Append("<thead>");

                //construindo as páginas da tabela
                sb.Append("<th>Tarefa</th>");
                sb.Append("<th>Descrição</th>");
                sb.Append("<th>Status</th>");
                sb.Append("<th>Funcionário</th>");
                sb.Append("<th>Data de Lançamento</th>");
                sb.Append("<th>Cliente</th>");
                sb.Append("<th>Data/Hora Check-In</th>");
                sb.Append("<th>Data/Hora Check-Out</th>");
                sb.Append("<th>Duração</th>");
                sb.Append("<th>Distância (Metros)</th>");
               

                sb.Append("</thead>");
                sb.Append("<tbody>");

                foreach (DataRow row in tabelaTarefas.Rows)
                {
                    sb.Append("<tr>");
                    // The link path depends on the caller: a request from the IPv6 loopback
                    // address ::1 gets a link relative to the current page, any other gets an
                    // absolute path under /Torrinia/. HttpContext.Current must exist, so this
                    // method only works inside a web request.
                    if (HttpContext.Current.Request.ServerVariables["REMOTE_ADDR"].ToString().Equals("::1"))
                    {
                        // The link's id carries the raw code while the visible text is padded to
                        // six digits, e.g. task 42 links to id=42 and shows 000042.
                        sb.Append("<td><a href=\"../Tarefa_Action.aspx?id=" + row["CodTarefa"].ToString() + "\" target=\"_blank\">" + row["CodTarefa"].ToString().PadLeft(6, '0')  + "</a></td>");
                    }else
                    {
                        sb.Append("<td><a href=\"/Torrinia/Tarefa_Action.aspx?id=" + row["CodTarefa"].ToString() + "\" target=\"_blank\">" + row["CodTarefa"].ToString().PadLeft(6, '0') + "</a></td>");
                    }
                    sb.Append("<td>" + HttpUtility.HtmlEncode(row["DescricaoTarefa"].ToString()) + "</td>");
                    // An unknown or empty flag leaves the status cell empty.
                    sb.Append("<td>" + RetornarNomeStatusTarefa(row["FlagFinalizadaTarefa"].ToString()) + "</td>");
                    sb.Append("<td>" + HttpUtility.HtmlEncode(row["NomeFunc"].ToString()) + "</td>");
                    // This date uses the current culture's default DateTime text, time included,
                    // unlike the fixed dd/MM/yyyy HH:mm:ss format of the check-in and check-out
                    // cells.
                    sb.Append("<td>" + Convert.ToDateTime(row["DtHrCadTarefa"].ToString())  + "</td>");                    
                    sb.Append("<td>" + HttpUtility.HtmlEncode(row["NReduzCli"].ToString()) + "</td>");
                    sb.Append("<td>" + VerificarData(row["DtHrCheckIn"].ToString()) + "</td>");
                    sb.Append("<td>" + VerificarData(row["DtHrCheckOut"].ToString()) + "</td>");
                    // Duration is computed from the same two raw strings as the cells to its left,
                    // so a missing check-in or check-out gives Indefinido.
                    sb.Append("<td>" + RetornarTempoDuracao(row["DtHrCheckIn"].ToString(), row["DtHrCheckOut"].ToString()) + "</td>");
                    // A null distance counts as 0, and the value is rounded to whole metres with
                    // group separators, e.g. 1234.6 shows as 1,235 under an English culture.
                    sb.Append("<td>" + (!row["Distancia"].Equals(DBNull.Value) ? Convert.ToDouble(row["Distancia"]) : 0).ToString("n0") + "</td>");
                    sb.Append("</tr>");

                }

               
                



                sb.Append("</tbody>");
                //Depois de tudo finalizando a página
                sb.Append("</table>");

                return sb.ToString();
            }
            else
            {
                // Same empty-result rule as the reimbursement report: message in Erro, empty
                // string returned.
                configuracaoDTO.Erro = "Não há dados para essa consulta.";
                return "";
            }
        }

        /// <summary>
        /// Maps the task flag text to its label: 1 is Finalizada, 0 is Aberta, and anything else,
        /// empty included, gives an empty string.
        /// </summary>
        private string RetornarNomeStatusTarefa(string status)
        {
            switch (status)
            {
                case "1":
                    return "Finalizada";
                case "0":
                    return "Aberta";
                default:
                    return "";
            }
        }

        /// <summary>
        /// Método utilizado para verificar se data esta vazia ou é DateTime.MinValue
        /// </summary>
        /// <param name="data"></param>
        /// <returns></returns>
        private string VerificarData(string data)
        {
            // Two cases read as no date and return the dash marker: an empty string, which is what
            // a DBNull column gives after ToString, and the text of DateTime.MinValue.
            if (!data.Equals(""))
            {
                // The check compares text, so it matches only when the column text equals MinValue
                // written by the same current culture. Any other text leaves the empty branch and
                // reaches the final return, which reparses it and shows dd/MM/yyyy HH:mm:ss.
                if (!data.Equals(DateTime.MinValue.ToString()))
                {
                   
                }else
                {
                    return " - ";
                }
            }else
            {
                return " - ";
            }

            //Caso não seja uma das duas retornando a data apenas formatada
            return Convert.ToDateTime(data).ToString("dd/MM/yyyy HH:mm:ss");
            
        }

        /// <summary>
        /// Returns the time between check-in and check-out as TimeSpan text, or Indefinido when
        /// either end is missing or cannot be parsed.
        /// </summary>
        private string RetornarTempoDuracao(string dataHoraCheckIn, string dataHoraCheckout)
        {
            // VerificarData is used here only to test for its dash marker, so both methods must
            // keep the same marker text.
            if (VerificarData(dataHoraCheckIn).Equals(" - ") || VerificarData(dataHoraCheckout).Equals(" - "))
            {
                return "Indefinido";
            }else
            {
                DateTime dataCheckIn;
                DateTime dataCheckOut;

                //try parse em datetime
                if (DateTime.TryParse(dataHoraCheckIn, out dataCheckIn) && DateTime.TryParse(dataHoraCheckout, out dataCheckOut))
                {
                    // Check-out minus check-in. Example: 08:00:00 to 10:30:15 on the same day
                    // gives 02:30:15. A span over a day adds a day count, as in 1.02:30:15, and a
                    // check-out before the check-in gives a negative value with a leading minus.
                    TimeSpan ts = dataCheckOut.Subtract(dataCheckIn);                 
                    return ts.ToString();
                }

                //tipo de retorno caso o try parse não seja bem sucedido
                return "Indefinido";
                

            }
        }

       

    }
}
