/*
 * Holds one TarefaMotivo row: id, description, company code (from column CodEmpr) and active flag.
 */
namespace Torrinia.DTO
{
    public class TarefaMotivoDTO
    {
        public int CodTarefaMotivo { get; set; }
        public string Descricao { get; set; }
        public int CodEmp { get; set; }
        public bool Ativo { get; set; }
    }
}
