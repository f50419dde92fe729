/*
 * Holds a user's profile, created with the user so Perfil starts non-null.
 */
namespace Torrinia.DTO
{
    public class UsuarioDTO
    {
        public PerfilDTO Perfil { get; set; } = new PerfilDTO();
    }
}
