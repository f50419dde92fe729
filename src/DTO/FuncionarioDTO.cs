/*
 * Holds an employee's code and company, plus the user that nests the profile.
 */
namespace Torrinia.DTO
{
    public class FuncionarioDTO
    {
        public int CodFunc { get; set; }
        public int CodEmpr { get; set; }
        public UsuarioDTO Usuario { get; set; } = new UsuarioDTO();
    }
}
