/*
 * Holds a sale product; Required attributes mark the fields validation must find set, and ToString
 * shows the description and then the unit.
 */
using System.ComponentModel.DataAnnotations;

namespace BranoRia.pdv.produto
{
    class Produto
    {
        public string id { get; set; }
        [Required]
        public string codigo { get; set; }
        public string ean { get; set; }
        [Required]
        public string ncm { get; set; }
        [Required]
        public string descricao { get; set; }
        [Required]
        public string unidade { get; set; }
        [Required]
        public decimal valor_unitario { get; set; }

        /// <summary>
        /// A null part concatenates as an empty string, which leaves a leading or trailing space.
        /// </summary>
        public override string ToString()
        {
            return this.descricao + " " + this.unidade;
        }
    }
}
