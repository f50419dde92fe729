using System.Collections.Generic;

namespace Torrinia.DTO
{
    /// <summary>
    /// Model de configuração da conexão com o banco de dados e dos filtros das consultas
    /// </summary>
    public class ConfiguracaoDTO
    {
        public string StringConexao { get; set; }
        public RelatorioDTO Relatorio { get; set; } = new RelatorioDTO();
        public string Erro { get; set; }
        public int CodEmpr { get; set; }
        public int CodTarefaMotivo { get; set; }
        public int CodTipoCliente { get; set; }
        public List<int> ListCodFunc { get; set; } = new List<int>();

        //Indicam quais filtros as consultas devem usar
        public bool HasCodEmpr { get; set; }
        public bool HasCodTarefa { get; set; }
        public bool HasCodFunc { get; set; }
        public bool HasDtHrCadTarefa { get; set; }
        public bool HasCodTarefaMotivo { get; set; }
        public bool HasCodTipoCliente { get; set; }
    }
}
