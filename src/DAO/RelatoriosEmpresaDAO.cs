using System.Collections.Generic;
using System.Data;
using Torrinia.DataBase.DTO;
using Torrinia.DTO;
using Torrinia.Utilitarios;

namespace Torrinia.DAO
{
    /// <summary>
    /// Classe utilizada para consultar os dados dos relatórios das empresas
    /// </summary>
    public class RelatoriosEmpresaDAO
    {
        /// <summary>
        /// Quantidade de usuários contratada (QtdUsers) e atual de cada empresa, filtrada pela data de cadastro da empresa
        /// </summary>
        public DataTable RetornarQuantidadeUsuariosEmpresa(List<ParamDTO> listParamDTO, ConfiguracaoDTO configuracaoDTO)
        {
            UtilsBd utilsBd = new UtilsBd();

            string sql = "SELECT e.CodEmpr, e.NReduzEmpr, e.QtdUsers, COUNT(u.CodUsuario) AS `Qtd Atual` " +
                "FROM Empresa e LEFT JOIN Funcionario f ON f.CodEmpr = e.CodEmpr LEFT JOIN Usuario u ON u.CodFunc = f.CodFunc WHERE 1 = 1" +
                (configuracaoDTO.HasCodEmpr ? " AND e.CodEmpr = @CodEmpr" : "") +
                (utilsBd.ExisteParametro(listParamDTO, "@DataInicial") ? " AND e.DtHrCadEmpr >= @DataInicial" : "") +
                (utilsBd.ExisteParametro(listParamDTO, "@DataFinal") ? " AND e.DtHrCadEmpr <= @DataFinal" : "");

            return utilsBd.RetornarTabela(sql + " GROUP BY e.CodEmpr, e.NReduzEmpr, e.QtdUsers ORDER BY e.CodEmpr", listParamDTO, configuracaoDTO);
        }
    }
}
