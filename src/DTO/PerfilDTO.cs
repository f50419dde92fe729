/*
 * Holds a profile code, reached through UsuarioDTO.Perfil.
 */
namespace Torrinia.DTO
{
    public class PerfilDTO
    {
        public int CodPerfil { get; set; }
    }
}
