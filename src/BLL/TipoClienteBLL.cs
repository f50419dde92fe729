/*
 * Builds parameter lists for client types and passes them to TipoClienteDAO to insert, list,
 * delete and update them. In the listing and delete methods, keys equal to 0 are left out of the
 * list.
 */
using System.Collections.Generic;
using Torrinia.DataBase.DTO;
using Torrinia.DAO;
using Torrinia.Utilitarios;
using Torrinia.DTO;

namespace Torrinia.BLL
{
    public class TipoClienteBLL
    {
        /// <summary>
        /// All four columns are sent; the registration date goes through
        /// UtilsBd.ConverterParaFormatoDataBanco first.
        /// </summary>
        public void InserirTipoCliente(TipoClienteDTO tipoClienteDTO, ConfiguracaoDTO configuracaoDTO)
        {
            List<ParamDTO> listParamDTO = new List<ParamDTO>();
            UtilsBd utilsBD = new UtilsBd();

            listParamDTO.Add(new ParamDTO() { NomeParametro = "@NomeTipoCliente", ValorParametro = tipoClienteDTO.NomeTipoCliente });
            listParamDTO.Add(new ParamDTO() { NomeParametro = "@FlagAtivoTipoCliente", ValorParametro = tipoClienteDTO.FlagAtivoTipoCliente });
            listParamDTO.Add(new ParamDTO() { NomeParametro = "@DtHrCadTipoCliente", ValorParametro = utilsBD.ConverterParaFormatoDataBanco(tipoClienteDTO.DtHrCadTipoCliente) });
            listParamDTO.Add(new ParamDTO() { NomeParametro = "@CodEmpr", ValorParametro = tipoClienteDTO.CodEmpr });
            new TipoClienteDAO().InserirTipoCliente(listParamDTO, configuracaoDTO);


        }

        /// <summary>
        /// The company filter is read from configuracaoDTO.CodEmpr, while the type filter comes
        /// from tipoClienteDTO, which must not be null. Each filter that is added also sets its Has
        /// flag.
        /// </summary>
        public List<TipoClienteDTO> RetornarTodosTiposClientes(TipoClienteDTO tipoClienteDTO, ConfiguracaoDTO configuracaoDTO)
        {
            List<ParamDTO> listParamDTO = new List<ParamDTO>();

            if (configuracaoDTO.CodEmpr != 0)
            {
                configuracaoDTO.HasCodEmpr = true;
                listParamDTO.Add(new ParamDTO() { NomeParametro = "@CodEmpr", ValorParametro = configuracaoDTO.CodEmpr });
            }

            if (tipoClienteDTO.CodTipoCliente != 0)
            {
                configuracaoDTO.HasCodTipoCliente = true;
                listParamDTO.Add(new ParamDTO() { NomeParametro = "@CodTipoCliente", ValorParametro = tipoClienteDTO.CodTipoCliente });
            }

            return new TipoClienteDAO().SelecionarTodosTiposClientes(listParamDTO, configuracaoDTO);
        }      

        /// <summary>
        /// Removes through TipoClienteDAO.DeletarTipoCliente. Non-zero company and type codes are
        /// added, no Has flags are set, and with both codes at 0 the list is empty.
        /// </summary>
        public void DeletarCargo(TipoClienteDTO tipoClienteDTO, ConfiguracaoDTO configuracaoDTO)
        {
            List<ParamDTO> listParamDTO = new List<ParamDTO>();

            if (tipoClienteDTO.CodEmpr != 0)
            {
                listParamDTO.Add(new ParamDTO() { NomeParametro = "@CodEmpr", ValorParametro = tipoClienteDTO.CodEmpr });
            }

            if (tipoClienteDTO.CodTipoCliente != 0)
            {
                listParamDTO.Add(new ParamDTO() { NomeParametro = "@CodTipoCliente", ValorParametro = tipoClienteDTO.CodTipoCliente });
            }

            new TipoClienteDAO().DeletarTipoCliente(listParamDTO, configuracaoDTO);

        }

        /// <summary>
        /// Updates through AlterarTipoCliente, sending the name and active flag keyed by
        /// CodTipoCliente; no company or date is sent.
        /// </summary>
        public void AtualizarCargo(TipoClienteDTO tipoClienteDTO, ConfiguracaoDTO configuracaoDTO)
        {
            List<ParamDTO> listParamDTO = new List<ParamDTO>();


            listParamDTO.Add(new ParamDTO() { NomeParametro = "@NomeTipoCliente", ValorParametro = tipoClienteDTO.NomeTipoCliente });
            listParamDTO.Add(new ParamDTO() { NomeParametro = "@FlagAtivoTipoCliente", ValorParametro = tipoClienteDTO.FlagAtivoTipoCliente });
            listParamDTO.Add(new ParamDTO() { NomeParametro = "@CodTipoCliente", ValorParametro = tipoClienteDTO.CodTipoCliente });
            new TipoClienteDAO().AlterarTipoCliente(listParamDTO, configuracaoDTO);
        }
    }
}
