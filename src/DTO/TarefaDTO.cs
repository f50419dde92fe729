/*
 * Carries one Tarefa row, filled by TarefaDAO.MapearTarefa and also used as the task filter in
 * reports.
 */
using System;

namespace Torrinia.DTO
{
    public class TarefaDTO
    {
        public int CodTarefa { get; set; }
        public string DescricaoTarefa { get; set; }
        public int CodCli { get; set; }
        //0 aberta, 1 finalizada; -1 nos filtros do relatório indica qualquer status
        public int FlagFinalizadaTarefa { get; set; }
        /// <summary>
        /// DateTime.MinValue is what MapearTarefa gives for a NULL in these three dates, and it is
        /// what ConverterParaFormatoDataBanco turns into NULL.
        /// </summary>
        public DateTime DtHrCadTarefa { get; set; }
        public DateTime DtHrCheckIn { get; set; }
        public DateTime DtHrCheckOut { get; set; }
        public string DescricaoServico { get; set; }
        public int CodFunc { get; set; }
        public string Observacoes { get; set; }
        public int CodEmpr { get; set; }
        public int StatusTarefa { get; set; }
        public int CodTarefaMotivo { get; set; }
    }
}
