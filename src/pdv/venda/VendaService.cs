/*
 * Binds the shared entity service base to the "venda" name and adds nothing else.
 */
using BranoRia.calrivio.common;

namespace BranoRia.pdv.venda
{
    class VendaService : EntityService
    {
        public VendaService()
            :base("venda")
        {

        }
    }
}
