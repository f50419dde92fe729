/*
 * Holds a client code, used as the client filter in reports.
 */
namespace Torrinia.DTO
{
    public class ClienteDTO
    {
        public int CodCli { get; set; }
    }
}
