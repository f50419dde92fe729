using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using MySqlConnector;
using Torrinia.DataBase.DTO;
using Torrinia.DTO;

namespace Torrinia.Utilitarios
{
    /// <summary>
    /// Classe utilitária do banco de dados: conexão, parâmetros e execução dos comandos
    /// </summary>
    public class UtilsBd
    {
        /// <summary>
        /// Método utilizado para converter a data para o formato do banco (DateTime.MinValue vira NULL)
        /// </summary>
        public object ConverterParaFormatoDataBanco(DateTime data)
        {
            if (data == DateTime.MinValue)
            {
                return DBNull.Value;
            }

            return data.ToString("yyyy-MM-dd HH:mm:ss");
        }

        /// <summary>
        /// Método utilizado para verificar se o parâmetro foi inserido na lista
        /// </summary>
        public bool ExisteParametro(List<ParamDTO> listParamDTO, string nomeParametro)
        {
            return listParamDTO.Exists(p => p.NomeParametro == nomeParametro);
        }

        /// <summary>
        /// Método utilizado para executar um comando (insert, update, delete) com os parâmetros
        /// </summary>
        public void ExecutarComando(string sql, List<ParamDTO> listParamDTO, ConfiguracaoDTO configuracaoDTO)
        {
            using (MySqlConnection conexao = new MySqlConnection(configuracaoDTO.StringConexao))
            using (MySqlCommand comando = CriarComando(sql, listParamDTO, conexao))
            {
                conexao.Open();
                comando.ExecuteNonQuery();
            }
        }

        /// <summary>
        /// Método utilizado para retornar o resultado de uma consulta com os parâmetros
        /// </summary>
        public DataTable RetornarTabela(string sql, List<ParamDTO> listParamDTO, ConfiguracaoDTO configuracaoDTO)
        {
            DataTable tabela = new DataTable();

            using (MySqlConnection conexao = new MySqlConnection(configuracaoDTO.StringConexao))
            using (MySqlDataAdapter adapter = new MySqlDataAdapter(CriarComando(sql, listParamDTO, conexao)))
            {
                adapter.Fill(tabela);
            }

            return tabela;
        }

        /// <summary>
        /// Método utilizado para retornar o resultado de uma consulta como lista, montando cada item da sua linha
        /// </summary>
        public List<T> RetornarLista<T>(string sql, List<ParamDTO> listParamDTO, ConfiguracaoDTO configuracaoDTO, Func<DataRow, T> mapear)
        {
            return RetornarTabela(sql, listParamDTO, configuracaoDTO).Rows.Cast<DataRow>().Select(mapear).ToList();
        }

        private MySqlCommand CriarComando(string sql, List<ParamDTO> listParamDTO, MySqlConnection conexao)
        {
            MySqlCommand comando = new MySqlCommand(sql, conexao);

            foreach (ParamDTO paramDTO in listParamDTO)
            {
                comando.Parameters.AddWithValue(paramDTO.NomeParametro, paramDTO.ValorParametro);
            }

            return comando;
        }
    }
}
