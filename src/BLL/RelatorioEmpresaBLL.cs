/*
 * Builds an HTML table listing, per company, the contracted and current user counts. Optional
 * filters from the report model become named query parameters, which go with the connection
 * settings to the DAO; each returned row becomes one table row. When the query returns no rows, a
 * plain message is returned instead of markup.
 */
using Torrinia.DAO;
using Torrinia.DataBase.DTO;
using Torrinia.DTO;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Text;
using System.Web;

namespace Torrinia.BLL
{
    public class RelatorioEmpresaBLL
    {
        /// <summary>
        /// Método utilizado para retornar o relatório Quantidade de Usuário da Empresa
        /// </summary>
        /// <param name="relatorioDTO">Model que indica os filtros utilizados no relátorio</param>
        /// <param name="configuracaoDTO">Model de configuração da conexão com o banco de dados</param>
        /// <returns></returns>
        public string RetornarQuantidadeUsuarioEmpresa(RelatorioDTO relatorioDTO, ConfiguracaoDTO configuracaoDTO)
        {
            List<ParamDTO> listParamDTO = new List<ParamDTO>();

            // A company code of 0 means no company filter. Otherwise the parameter is added and
            // HasCodEmpr is set on the configuration handed to the DAO; it is never set back to
            // false here.
            if (relatorioDTO.CodEmpr != 0)
            {
                listParamDTO.Add(new ParamDTO() { NomeParametro = "@CodEmpr", ValorParametro = relatorioDTO.CodEmpr });
                configuracaoDTO.HasCodEmpr = true;
            }

            // DateTime.MinValue marks an unset date, so that filter is left out.
            if (relatorioDTO.DataInicial != DateTime.MinValue)
            {
                // The date is sent as text in yyyy-MM-dd form with midnight appended, so the whole
                // first day falls inside the range.
                listParamDTO.Add(new ParamDTO() { NomeParametro = "@DataInicial", ValorParametro = relatorioDTO.DataInicial.ToString("yyyy-MM-dd") + " 00:00:00" });
            }

            if(relatorioDTO.DataFinal != DateTime.MinValue)
            {
                // Appending 23:59:59 stretches the end date to cover its whole last day.
                listParamDTO.Add(new ParamDTO() { NomeParametro = "@DataFinal", ValorParametro = relatorioDTO.DataFinal.ToString("yyyy-MM-dd") + " 23:59:59" });
            }

            DataTable dtConsultaQntUsuariosEmpresa = new RelatoriosEmpresaDAO().RetornarQuantidadeUsuariosEmpresa(listParamDTO, configuracaoDTO);

            // An empty result produces the message below rather than a table with headers only.
            if (dtConsultaQntUsuariosEmpresa.Rows.Count > 0)
            {
                StringBuilder sb = new StringBuilder();

                //Configurando o css da tabela
                sb.Append("<table class=\"table table-striped table-hover\">");

                //Configurando o css do cabeçalho
                sb.Append("<thead>");

                //construindo as páginas da tabela
                sb.Append("<th>Código da Empresa</th>");
                sb.Append("<th>Empresa</th>");
                sb.Append("<th>Qtd. Usuarios Contratado</th>");
                sb.Append("<th>Qtd. Usuários Atual</th>");

                sb.Append("</thead>");
                sb.Append("<tbody>");

                // The column names read here must match the DAO's result exactly, including the
                // space in "Qtd Atual".
                foreach (DataRow row in dtConsultaQntUsuariosEmpresa.Rows)
                {
                    sb.Append("<tr>");
                    sb.Append("<td>" + row["CodEmpr"].ToString() + "</td>");
                    // The company name is HTML-encoded before it is written into the cell.
                    sb.Append("<td>" + HttpUtility.HtmlEncode(row["NReduzEmpr"].ToString()) + "</td>");
                    sb.Append("<td>" + row["QtdUsers"].ToString() + "</td>");
                    sb.Append("<td>" + row["Qtd Atual"].ToString() + "</td>");
                    sb.Append("</tr>");
                }
                sb.Append("</tbody>");
                //Depois de tudo finalizando a página
                sb.Append("</table>");

                return sb.ToString();

            }
            else
            {
                return "Nenhum dado foi encontrado para essa consulta.";
            }
        }
    }
}
