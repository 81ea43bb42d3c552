/*
 * Business-layer facade for modalities: list, single lookup, description lookup, insert returning
 * the dispatcher's int, and update, each through a fresh DispatcherModalidade.
 * ConsultarModalidadesCombo builds on the list query to produce a list with a leading placeholder
 * entry.
 */
namespace TELVOVIO.BPOBack.BLL
{
    using TELVOVIO.BPOBack.DAL;
    using TELVOVIO.BPOBack.DML;

    public class BoModalidade
    {
        public Modalidades ConsultarModalidadeLista()
        {
            DispatcherModalidade dispatcherModalidade = new DispatcherModalidade();

            return dispatcherModalidade.ConsultarModalidadeLista();
        }

        public Modalidade ConsultarModalidade(int pCodigoModalidade)
        {
            DispatcherModalidade dispatcherModalidade = new DispatcherModalidade();

            return dispatcherModalidade.ConsultarModalidade(pCodigoModalidade);
        }

        public string ConsultarDescricaoModalidade(int pCodigoModalidade)
        {
            DispatcherModalidade dispatcherModalidade = new DispatcherModalidade();

            return dispatcherModalidade.ConsultarDescricaoModalidade(pCodigoModalidade);
        }

        public int IncluirModalidade(Modalidade pModalidade)
        {
            DispatcherModalidade dispatcherModalidade = new DispatcherModalidade();
            return dispatcherModalidade.IncluirModalidade(pModalidade);
        }

        public void AlterarModalidade(Modalidade pModalidade)
        {
            DispatcherModalidade dispatcherModalidade = new DispatcherModalidade();
            dispatcherModalidade.AlterarModalidade(pModalidade);
        }

        /// <summary>
        /// Re-queries the list on each call and prepends a placeholder, so a list of 3 modalities
        /// comes back with 4 entries, placeholder first.
        /// </summary>
        public Modalidades ConsultarModalidadesCombo()
        {
            Modalidades modalidades = ConsultarModalidadeLista();
            // A null result becomes an empty list so the placeholder can still be inserted; the
            // combo then holds only that single entry.
            if (modalidades == null)
                modalidades = new Modalidades();

            // Code 0 marks the placeholder, so a selected code of 0 can be read as no modality
            // chosen.
            modalidades.Insert(0, new Modalidade { CodigoModalidade = 0, DescricaoModalidade = "Selecione uma Modalidade" });
            return modalidades;
        }
    }
}
