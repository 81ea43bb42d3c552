/*
 * Manages modalities through a new DispatcherModalidade per call and builds the list used for a
 * selection combo.
 */
using IXTEREN.Back.DAL;
using IXTEREN.Back.DML;

namespace IXTEREN.Back.BLL
{
    public class BoModalidade
    {
        /// <summary>
        /// Consulta Lista Modalidade
        /// </summary>
        public Modalidades ConsultarModalidadeLista()
        {
            DispatcherModalidade lDispatcherModalidade = new DispatcherModalidade();
            return lDispatcherModalidade.ConsultarModalidadeLista();
        }

        /// <summary>
        /// Consulta Modalidade
        /// </summary>
        public Modalidade ConsultarModalidade(int pCodigoModalidade)
        {
            DispatcherModalidade lDispatcherModalidade = new DispatcherModalidade();
            return lDispatcherModalidade.ConsultarModalidade(pCodigoModalidade);
        }

        public string ConsultarDescricaoModalidade(int pCodigoModalidade)
        {
            DispatcherModalidade lDispatcherModalidade = new DispatcherModalidade();
            return lDispatcherModalidade.ConsultarDescricaoModalidade(pCodigoModalidade);
        }

        /// <summary>
        /// Inclui Modalidade
        /// </summary>
        public int IncluirModalidade(Modalidade pModalidade)
        {
            DispatcherModalidade lDispatcherModalidade = new DispatcherModalidade();
            // Insert returns an int from the dispatcher, unlike AlterarModalidade, which returns
            // nothing.
            return lDispatcherModalidade.IncluirModalidade(pModalidade);
        }


        /// <summary>
        /// Alterar Modalidade
        /// </summary>
        public void AlterarModalidade(Modalidade pModalidade)
        {
            DispatcherModalidade lDispatcherModalidade = new DispatcherModalidade();
            lDispatcherModalidade.AlterarModalidade(pModalidade);
        }


        /// <summary>
        /// ConsultarModalidadesCombo
        /// </summary>
        public Modalidades ConsultarModalidadesCombo()
        {
            // Builds the combo list from ConsultarModalidadeLista and turns a null result into an
            // empty list, so the placeholder can still be inserted.
            Modalidades lRetorno = ConsultarModalidadeLista();   

            if (lRetorno == null)
                lRetorno = new Modalidades();          

            // A placeholder with code 0 goes to index 0, ahead of the real entries. With three
            // modalities returned, the result has four items and the first is the prompt; with
            // none, it holds only the prompt.
            lRetorno.Insert(0, new Modalidade
            {
                CodigoModalidade = 0,  
                DescricaoModalidade = "Selecione uma Modalidade"                
            });

            return lRetorno;
        }
    }
}
