namespace Torrinia.DataBase.DTO
{
    /// <summary>
    /// Model de um parâmetro passado aos comandos do banco de dados
    /// </summary>
    public class ParamDTO
    {
        public string NomeParametro { get; set; }
        public object ValorParametro { get; set; }
    }
}
