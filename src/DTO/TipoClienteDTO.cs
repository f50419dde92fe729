/*
 * Holds one TipoCliente row. DtHrCadTipoCliente is DateTime.MinValue when the column is NULL.
 */
using System;

namespace Torrinia.DTO
{
    public class TipoClienteDTO
    {
        public int CodTipoCliente { get; set; }
        public string NomeTipoCliente { get; set; }
        public bool FlagAtivoTipoCliente { get; set; }
        public DateTime DtHrCadTipoCliente { get; set; }
        public int CodEmpr { get; set; }
    }
}
