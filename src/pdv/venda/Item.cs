/*
 * Maps one line of a sale to the database, linking it to its Venda and Produto through the
 * venda_id and produto_id keys.
 */
using BranoRia.pdv.produto;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace BranoRia.pdv.venda
{
    class Item
    {
        [Key]
        public int id { get; set; }

        [Required]
        [ForeignKey("venda_id")]
        public virtual Venda venda { get; set; }
        public int venda_id { get; set; }

        [Required]
        [ForeignKey("produto_id")]
        public virtual Produto produto { get; set; }
        public string produto_id { get; set; }

        /// <summary>
        /// Position of the line within its sale, set by Venda.AddItem to the item count plus one.
        /// </summary>
        [Required]
        public int numero { get; set; }

        [Required]
        public decimal quantidade { get; set; }

        [Required]
        public decimal valor_unitario { get; set; }

        /// <summary>
        /// Computed on read and not stored, so quantidade 2.5 at valor_unitario 4.00 gives 10.00.
        /// </summary>
        [NotMapped]
        public decimal valor_total
        {
            get
            {
                return this.quantidade * this.valor_unitario;
            }
        }

    }
}
